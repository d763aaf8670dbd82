using C2Common;
using C2Common.Multimethods;
using JalreRia.Common;
using JalreRia.Common.Commands;
using FluentUI;

namespace JalreRia.StatusPanel
{
	/// <summary>
	/// This is status panel on the bottom of editor window
	/// </summary>
	public class CStatusPanel : System.Windows.Forms.UserControl
	{
		private C2CommandsDispatcher m_commandsDispatcher;
		/// <summary>
		/// Dispatcher dedicated to editor
		/// </summary>
		public C2CommandsDispatcher CommandsDispatcher
		{
			get { return m_commandsDispatcher; }
			set { m_commandsDispatcher = value; }
		}

		private CMethodsContainer<ICmd> m_processingMethods = new CMethodsContainer<ICmd>();

		#region Constructor etc
		public CStatusPanel()
		{
			// Initializing dispatchers
			m_commandsDispatcher = global::Common.CCommandDispatchers.Instance.Editor;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The private CCmdNew overload is the only handler registered here, so that command is
			// the only one this panel acts on.
			m_processingMethods.Add(new CMethodPtr<CCmdNew, ICmd>(ProcessCommand));
		}

		#endregion

		/// <summary>
		/// Initialization
		/// </summary>
		public void InitializePanel(
			IRibbonExt ribbonExt, 
			IEditorStartupConfig editorConfig,
			RibbonRenderer renderer)
		{
			// The strip receives the current dispatcher before InitializeStrip runs. Replacing
			// CommandsDispatcher later does not change the strip's copy.
			m_wndStatusStrip.CommandsDispatcher = m_commandsDispatcher;
			m_wndStatusStrip.InitializeStrip(renderer);

			// Call InitializePanel once. Every call adds another subscription, and each
			// subscription forwards the same selected tag again.
			m_wndStatusStrip.OnHtmlTagSelected += new JalreRia.StatusPanel.CControlHtmlTagStrip2.ActionOnHtmlTag(StatusStrip_OnHtmlTagSelected);
		}

		/// <summary>
		/// When new html tag was selected
		/// </summary>
		void StatusStrip_OnHtmlTagSelected(ISelectedObjectDesc selectedObject)
		{
			// The selected tag goes out through the editor dispatcher, so the properties panel
			// learns about it as a command, not by a direct call.
			m_commandsDispatcher.SendCommand(this, new CCmdStateSetPropertiesPanelObject(selectedObject));
		}

		/// <summary>
		/// Processing commands
		/// </summary>
		public void ProcessCommand(object sender, ICmd command)
		{
			m_processingMethods.Invoke(command);
		}

		private void ProcessCommand(CCmdNew cmd)
		{
			// clearing the status bar e.g. to have enpty on printing
			m_wndStatusStrip.Items.Clear();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_wndStatusStrip = new JalreRia.StatusPanel.CControlHtmlTagStrip2();
			this.SuspendLayout();
			// 
			// m_wndStatusStrip
			// 
            this.m_wndStatusStrip.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.m_wndStatusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wndStatusStrip.Location = new System.Drawing.Point(0, 0);
			this.m_wndStatusStrip.Name = "m_wndStatusStrip";
			this.m_wndStatusStrip.Size = new System.Drawing.Size(774, 40);
			this.m_wndStatusStrip.SizingGrip = false;
			this.m_wndStatusStrip.TabIndex = 0;
			// 
			// CStatusPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_wndStatusStrip);
			this.Name = "CStatusPanel";
			this.Size = new System.Drawing.Size(774, 40);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private CControlHtmlTagStrip2 m_wndStatusStrip;
	}
}
