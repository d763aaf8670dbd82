/*
 * Hosts three disclaimer editor panels (HTML, RTF, plain text) that fill the same area, with
 * EditMode deciding which one is visible. Commands come into ProcessCommand, from the editor
 * dispatcher subscribed in InitializePanels or from callers directly. View and part-visibility
 * commands are handled here through a multimethod container, and every other command is forwarded
 * to the panel of the current mode. Dirty state, clearing and disclaimer text are combined from or
 * spread to all three panels. The Convert methods copy the visible top and bottom parts of one
 * panel into another through CConverter and mark the targets dirty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C2Common;
using C2Common.Multimethods;
using JalreRia.Common;
using JalreRia.Common.Commands;
using JalreRia.HTML.Commands;
using JalreRia.PredefinedRibbon;
using Common;
using TXTextControl;

namespace JalreRia
{
	/// <summary>
	/// This establishes Container arrangement - complete editor pane. 
	/// It has three panels, one for each format (Html, RTF, pure Text). 
	/// Only one is visible at a time. 
	/// It delegates single implementation methods to individual panel. 
	/// It also observes commands and switches between panels accoringly.
	/// It implements <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
	/// that extends <see cref="Common.ISignatureDataProvider"/>
	/// It implements <see cref="Common.IDirtyIndicatorClient"/> through forwarding
	/// calls to current panel.
	/// </summary>
	[System.ComponentModel.Designer(typeof(CControlPanelEditorsDesigner), typeof(System.ComponentModel.Design.IRootDesigner))]
	public class CControlPanelEditors : UserControl, global::Common.IDirtyIndicatorClient, JalreRia.Preview.IDisclaimerDataProvider
	{
		/// <summary>
		/// Picks the panel that receives forwarded commands; until EditMode is first set it holds
		/// the default value of DisclaimerFormat.
		/// </summary>
		DisclaimerFormat m_edytorMode; // active editor
		IEditorStartupConfig m_startupConfig;
		IRibbonExt m_ribbonExt;

		#region Constructor and destructor
		public CControlPanelEditors()
		{
			// The child panels are disposed explicitly when this control is disposed, in addition
			// to the designer cleanup in Dispose(bool).
			this.Disposed +=new EventHandler(This_Disposed);

			InitializeComponent();

			// Each registration maps a command type to one of the private ProcessCommand
			// overloads; commands of these four types are consumed here and never reach the active
			// panel.
			m_processingMethods.Add(new CMethodPtr<CCmdChangeViewToHtmlSource, ICmd>(ProcessCommand));
			m_processingMethods.Add(new CMethodPtr<CCmdChangeViewToHtmlDesign, ICmd>(ProcessCommand));
			m_processingMethods.Add(new CMethodPtr<CCmdSignaturePartView, ICmd>(ProcessCommand));
			m_processingMethods.Add(new CMethodPtr<CCmdSwitchToEditor, ICmd>(ProcessCommand));		
		}

		/// <summary>
		/// configuring panel
		/// </summary>
		public void InitializePanels(IRibbonExt ribbonExt,  IEditorStartupConfig startupConfig)
		{
			m_ribbonExt = ribbonExt;
			m_startupConfig = startupConfig;

			// Each call adds another subscription, so a second call to InitializePanels would make
			// every dispatched command run twice.
			global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += new C2Common.Action<object, ICmd>(this.ProcessCommand);
			// Runs after m_startupConfig is stored because it reads the startup format from it.
			InitEditorStartupType();
		}

		private void InitEditorStartupType()
		{
			// Html is the fallback, so any startup format other than Text or RTF opens the HTML
			// editor.
			CCmdSwitchToEditor.EditorType type = CCmdSwitchToEditor.EditorType.Html;
			switch (m_startupConfig.EditorStartupFormat)
			{
				case EnumMailFormat.Text:
					type = CCmdSwitchToEditor.EditorType.Text;
					break;
				case EnumMailFormat.RTF:
					type = CCmdSwitchToEditor.EditorType.Rtf;
					break;
				default:
					break;
			}

			// With one argument this binds to the private CCmdSwitchToEditor overload directly, so
			// it sets EditMode without going through the container.
			ProcessCommand(new CCmdSwitchToEditor(type));
		}

		#endregion

		#region ICommandsProcessor implementation
		private CMethodsContainer<ICmd> m_processingMethods = new CMethodsContainer<ICmd>();

		/// <summary>
		/// This class observes commands and switches between panels accoringly.
		/// </summary>
		public void ProcessCommand(object sender, ICmd command)
		{
			// Invoke returns true when a handler for the command's runtime type was registered in
			// the constructor; only unmatched commands fall through to the panels.
			if (m_processingMethods.Invoke(command))
			{
				// If processing method exists - quit
				return;
			}


			// Send command to or panel
			switch (m_edytorMode)
			{
				case DisclaimerFormat.Html:
					PanelHTML.ProcessCommand(sender, command);
					break;

				case DisclaimerFormat.Rtf:
					PanelRtf.ProcessCommand(sender, command);
					break;

				case DisclaimerFormat.Text:
					PanelText.ProcessCommand(sender, command);
					break;
			}
		}

		#endregion

		void This_Disposed(object sender, System.EventArgs e)
		{
			PanelHTML.Dispose();
			PanelRtf.Dispose();
			PanelText.Dispose();
		}

		#region Properties

		#region Panel enums
		/// <summary>
		/// Panel for HTML
		/// </summary>
		public CControlPanelDisclaimerHtml PanelHTML
		{
            get { return m_wndPanelEditHtml; }
		}

		/// <summary>
		/// Panel for RTF
		/// </summary>
		public CControlPanelDisclaimerRtf PanelRtf
		{
            get { return m_wndPanelEditRtf; }
		}

		/// <summary>
		/// Panel for pure text
		/// </summary>
		public CControlPanelDisclaimerText PanelText
		{
            get { return m_wndPanelEditText; }
		}

		#endregion

		/// <summary>
		/// Current panel
		/// </summary>
		public DisclaimerFormat EditMode
		{
			get { return m_edytorMode; }
			// Storing a value outside the three cases changes the mode but leaves the panels'
			// visibility as it was.
			set 
			{ 
				m_edytorMode = value;
				switch (m_edytorMode)
				{
					case  DisclaimerFormat.Html:
						m_wndPanelEditHtml.Visible = true;
						m_wndPanelEditRtf.Visible = false;
						m_wndPanelEditText.Visible = false;
						break;

					case DisclaimerFormat.Rtf:
						m_wndPanelEditHtml.Visible = false;
						m_wndPanelEditRtf.Visible = true;
						m_wndPanelEditText.Visible = false;
						break;

					case DisclaimerFormat.Text:
						m_wndPanelEditHtml.Visible = false;
						m_wndPanelEditRtf.Visible = false;
						m_wndPanelEditText.Visible = true;
						break;

					default:
						break;
				}
			}
		}
		#endregion

		private void ProcessCommand(JalreRia.HTML.Commands.CCmdChangeViewToHtmlSource cmd)
		{
			PanelHTML.PreviewMode = HtmlDisclaimerView.Source;
		}

		private void ProcessCommand(JalreRia.HTML.Commands.CCmdChangeViewToHtmlDesign cmd)
		{
            PanelHTML.PreviewMode = HtmlDisclaimerView.Design;
		}
		
		private void ProcessCommand(CCmdSignaturePartView cmd)
		{
			// Top and Bottom are set on all three panels so the layout stays the same after a
			// format switch, while Left and Right exist only on the HTML panel.
			switch (cmd.SignaturePart)
			{
                case SignaturePart.Top:
					PanelHTML.TopVisible = cmd.Visible;
					PanelRtf.TopVisible = cmd.Visible;
					PanelText.TopVisible = cmd.Visible;
					break;

                case SignaturePart.Bottom:
					PanelHTML.BottomVisible = cmd.Visible;
					PanelRtf.BottomVisible = cmd.Visible;
					PanelText.BottomVisible = cmd.Visible;
					break;

                case SignaturePart.Left:
					PanelHTML.LeftVisible = cmd.Visible;
					break;

                case SignaturePart.Right:
					PanelHTML.RightVisible = cmd.Visible;
					break;

				default:
					break;
			}
		}

		private void ProcessCommand(CCmdSwitchToEditor cmd)
		{
			switch (cmd.Type)
			{
				case CCmdSwitchToEditor.EditorType.Html:
					EditMode = DisclaimerFormat.Html;
					break;

				case CCmdSwitchToEditor.EditorType.Text:
					EditMode = DisclaimerFormat.Text;
					break;

				case CCmdSwitchToEditor.EditorType.Rtf:
					EditMode = DisclaimerFormat.Rtf;
					break;

				default:
					break;
			}
		}

		#region IDirtyIndicatorClient implementation
		/// <summary>
		/// Indicates the content change
		/// </summary>
		public bool IsDirty
		{
			// Reports dirty when any panel is dirty, not only the visible one.
			get { return m_wndPanelEditHtml.IsDirty || m_wndPanelEditRtf.IsDirty || m_wndPanelEditText.IsDirty; }
			set 
			{
				// The chained assignment gives all three panels the same flag, so setting false
				// clears changes made in hidden panels too.
				m_wndPanelEditHtml.IsDirty = m_wndPanelEditRtf.IsDirty = m_wndPanelEditText.IsDirty = value;
			}
		}

		#endregion

		public void Clear()
		{
			PanelHTML.Clear();
			PanelRtf.Clear();
			PanelText.Clear();
		}

		/// <summary>
		/// imports Html Content
		/// </summary>
		public void Import(DisclaimerFormat eEdytorMode, SignaturePart ePlaceActive, string data)
		{
			// The target panel is chosen by the argument, not by the current EditMode, so content
			// can be imported into a hidden panel.
			switch (eEdytorMode)
			{
				case DisclaimerFormat.Html:
					PanelHTML.Import(ePlaceActive, data);
					break;

				case DisclaimerFormat.Rtf:
					PanelRtf.Import(ePlaceActive, data);
					break;

				case DisclaimerFormat.Text:
					PanelText.Import(ePlaceActive, data);
					break;
			}
			// Set after the switch, so all three panels are marked dirty even when the format
			// matched no case.
			IsDirty = true;
		}

		public void ConvertFromHtmlToPlainText()
		{
			// Only parts visible in the source panel are converted; for example with the top part
			// hidden, the text panel's top keeps its earlier content and dirty flag.
			if (PanelHTML.PanelBottom.Visible)
			{
				string newRTF = CConverter.ConvertFromHtmlToTxControlFormat(PanelHTML.PanelBottom.HTML, StringStreamType.PlainText);
				PanelText.PanelBottom.RTF = newRTF;
				PanelText.PanelBottom.IsDirty = true;
			}
			if (PanelHTML.PanelTop.Visible)
			{
				string newRTF = CConverter.ConvertFromHtmlToTxControlFormat(PanelHTML.PanelTop.HTML, StringStreamType.PlainText);
				PanelText.PanelTop.RTF = newRTF;
				PanelText.PanelTop.IsDirty = true;
			}
		}

		public void ConvertFromHtmlToRTF()
		{
			if (PanelHTML.PanelBottom.Visible)
			{
                // Unlike the plain-text conversion, the RTF conversion passes the source part's
                // BaseUrl, which relative references in the HTML can resolve against.
                string newRTF = CConverter.ConvertFromHtmlToTxControlFormat(PanelHTML.PanelBottom.HTML, StringStreamType.RichTextFormat, PanelHTML.PanelBottom.BaseUrl);
				PanelRtf.PanelBottom.RTF = newRTF;
				PanelRtf.PanelBottom.IsDirty = true;
			}

			if (PanelHTML.PanelTop.Visible)
			{
                string newRTF = CConverter.ConvertFromHtmlToTxControlFormat(PanelHTML.PanelTop.HTML, StringStreamType.RichTextFormat, PanelHTML.PanelTop.BaseUrl);
				PanelRtf.PanelTop.RTF = newRTF;
				PanelRtf.PanelTop.IsDirty = true;
			}
		}

		public void ConvertFromRtfToHtml()
		{
			if (PanelRtf.PanelBottom.Visible)
			{
				string oldRtf = PanelRtf.PanelBottom.RTF;
                // The base URL is taken from the HTML target part, whose content this call
                // replaces.
                string newHtml = CConverter.ConvertFromTxControlToHtmlFormat(oldRtf, StringStreamType.RichTextFormat, PanelHTML.PanelBottom.BaseUrl);
				PanelHTML.PanelBottom.HTML = newHtml;
				PanelHTML.PanelBottom.IsDirty = true;
			}
			if (PanelRtf.PanelTop.Visible)
			{
				string oldRtf = PanelRtf.PanelTop.RTF;
                string newHtml = CConverter.ConvertFromTxControlToHtmlFormat(oldRtf, StringStreamType.RichTextFormat, PanelHTML.PanelTop.BaseUrl);
				PanelHTML.PanelTop.HTML = newHtml;
				PanelHTML.PanelTop.IsDirty = true;
			}
		}

		public void ConvertFromRtfToPureText()
		{
			if (PanelRtf.PanelBottom.Visible)
			{
				string oldRtf = PanelRtf.PanelBottom.RTF;
				string newRTF = CConverter.ConvertFromRtfToPureTextFormat(oldRtf);
				PanelText.PanelBottom.RTF = newRTF;
				PanelText.PanelBottom.IsDirty = true;
			}
			if (PanelRtf.PanelTop.Visible)
			{
				string oldRtf = PanelRtf.PanelTop.RTF;
				string newRTF = CConverter.ConvertFromRtfToPureTextFormat(oldRtf);
				PanelText.PanelTop.RTF = newRTF;
				PanelText.PanelTop.IsDirty = true;
			}
		}

		public void ConvertFromTextToHtml()
		{
			if (PanelText.PanelBottom.Visible)
			{
				string oldRtf = PanelText.PanelBottom.RTF;
                // The text panel's content is read as RichTextFormat, because it is stored in the
                // panel's RTF property.
                string newHtml = CConverter.ConvertFromTxControlToHtmlFormat(oldRtf, StringStreamType.RichTextFormat, PanelHTML.PanelBottom.BaseUrl);
				PanelHTML.PanelBottom.HTML = newHtml;
				PanelHTML.PanelBottom.IsDirty = true;
			}
			if (PanelText.PanelTop.Visible)
			{
				string oldRtf = PanelText.PanelTop.RTF;
                string newHtml = CConverter.ConvertFromTxControlToHtmlFormat(oldRtf, StringStreamType.RichTextFormat, PanelHTML.PanelTop.BaseUrl);
				PanelHTML.PanelTop.HTML = newHtml;
				PanelHTML.PanelTop.IsDirty = true;
			}
		}

		public void ConvertFromTextToRtf()
		{
			if (PanelText.PanelBottom.Visible)
			{
				string oldRtf = PanelText.PanelBottom.RTF;
				// Copied as is with no conversion, since both panels store their content in the
				// RTF property.
				PanelRtf.PanelBottom.RTF = oldRtf;
				PanelRtf.PanelBottom.IsDirty = true;
			}
			if (PanelText.PanelTop.Visible)
			{
				string oldRtf = PanelText.PanelTop.RTF;
				PanelRtf.PanelTop.RTF = oldRtf;
				PanelRtf.PanelTop.IsDirty = true;
			}
		}

		#region IDisclaimerDataProvider implementation
		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string HtmlDisclaimerTop
		{
			get { return PanelHTML.DisclaimerTop; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string HtmlDisclaimerBottom
		{
			get { return PanelHTML.DisclaimerBottom; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string HtmlDisclaimerLeft
		{
			get { return PanelHTML.DisclaimerLeft ; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string HtmlDisclaimerRight
		{
			get { return PanelHTML.DisclaimerRight; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string TextDisclaimerTop
		{
			// Plain-text disclaimers come from the panel's parser-ready text, not from its raw RTF
			// content.
			get { return PanelText.ParserReadyTopPlainText; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string TextDisclaimerBottom
		{
			get { return PanelText.ParserReadyBottomPlainText; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string RtfDisclaimerTop
		{
			get { return PanelRtf.DisclaimerTop; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string RtfDisclaimerBottom
		{
			get { return PanelRtf.DisclaimerBottom; }
		}

		/// <summary>
		/// <see cref="JalreRia.Preview.IDisclaimerDataProvider"/>
		/// </summary>
		public string HtmlBaseUrl
		{
			get
			{
				return PanelHTML.HtmlBaseUrl;
			}
		}


		#endregion

		
        /// <summary>
        /// Check whether any of template is empty and it should be partially filled
        /// </summary>
        public bool IsAnySignatureEmpty
		{
			get
			{
				bool rtf = PanelRtf.IsDirty;
				bool text = PanelText.IsDirty;
				bool html = PanelHTML.IsDirty;

				// The check applies only in the template editor and only when the bottom HTML
				// template has no text; otherwise the result is always false.
				if (m_ribbonExt is CRibbonExtTemplateEditor 
					&& m_startupConfig.TemplatesHtml.Bottom.TemplateText == null) // we are template editor
				{
					// True when at least one panel is not dirty; for example, HTML dirty with RTF
					// and text untouched gives true.
					if (!rtf || !text || !html)
					{
						return true;
					}
                }
				return false;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in InitializeComponent, so it stays null and only
			// base.Dispose does any work.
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
            this.m_wndPanelEditText = new JalreRia.CControlPanelDisclaimerText();
            this.m_wndPanelEditHtml = new JalreRia.CControlPanelDisclaimerHtml();
            this.m_wndPanelEditRtf = new JalreRia.CControlPanelDisclaimerRtf();
            this.SuspendLayout();
            // 
            // m_wndPanelEditHtml
            // 
            this.m_wndPanelEditHtml.Location = new System.Drawing.Point(262, 53);
            this.m_wndPanelEditHtml.Name = "m_wndPanelEditHtml";
            this.m_wndPanelEditHtml.Size = new System.Drawing.Size(150, 150);
            this.m_wndPanelEditHtml.TabIndex = 1;
            this.m_wndPanelEditHtml.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // m_wndPanelEditRtf
            // 
            this.m_wndPanelEditRtf.Location = new System.Drawing.Point(0, 91);
            this.m_wndPanelEditRtf.Name = "m_wndPanelEditRtf";
            this.m_wndPanelEditRtf.Size = new System.Drawing.Size(150, 150);
            this.m_wndPanelEditRtf.TabIndex = 2;
            this.m_wndPanelEditRtf.Visible = false;
            this.m_wndPanelEditRtf.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // m_wndPanelEditText
            // 
            this.m_wndPanelEditText.Location = new System.Drawing.Point(182, 166);
            this.m_wndPanelEditText.Name = "m_wndPanelEditText";
            this.m_wndPanelEditText.Size = new System.Drawing.Size(334, 245);
            this.m_wndPanelEditText.TabIndex = 0;
            this.m_wndPanelEditText.Visible = false;
            this.m_wndPanelEditText.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // CControlPanelEditors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_wndPanelEditText);
            this.Controls.Add(this.m_wndPanelEditHtml);
            this.Controls.Add(this.m_wndPanelEditRtf);
            this.Name = "CControlPanelEditors";
            this.Size = new System.Drawing.Size(682, 487);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Never assigned in the code shown, so the null check in Dispose always skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CControlPanelDisclaimerHtml m_wndPanelEditHtml;
        private CControlPanelDisclaimerRtf m_wndPanelEditRtf;
        private CControlPanelDisclaimerText m_wndPanelEditText;
	}
}
