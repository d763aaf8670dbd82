/*
 * Hosts an HTML editor made of two views that fill the same area: a design view created in the
 * constructor, and a source view created only when it is first needed. PreviewMode switches which
 * view is visible and then copies the content across. Switching to Source syncs the source view
 * from the design view, and switching back reloads the design view from the source text. Placement
 * is kept in a field and pushed to each view that exists, including a view created later.
 * Commands, dirty state and clearing go to one or both views, and the design view's
 * document-completed event is raised again with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalreRia.HTML;
using JalreRia.HTML.Commands;
using C2Common;
using Common;
using JalreRia.Common;

namespace JalreRia
{
	public class CControlPanelHtml : UserControl, IDirtyIndicatorClient
	{
		private HtmlDisclaimerView m_previewMode;
		private CControlHtmlDesignView m_wndHtmlDesign;
		private CControlHtmlSourceView m_wndHtmlSource;
		/// <summary>
		/// Held here so that a view created later can copy it in EnsureDesignViewExists or
		/// EnsureSourceViewExists.
		/// </summary>
		private SignaturePart m_placement;

		public CControlPanelHtml()
		{
			this.Disposed += This_Disposed;

			InitializeComponent();

			m_previewMode = HtmlDisclaimerView.Design;

			// The design view must exist before the Initialize call and the event subscriptions
			// below use it.
			EnsureDesignViewExists();

			m_wndHtmlDesign.Initialize();
			m_wndHtmlDesign.DocumentCompleted += m_wndHtmlEdit_DocumentCompleted;
			// The Load handler turns on MSHTML design mode, which makes the design view's document
			// editable.
			this.Load += This_Load;
			m_wndHtmlDesign.RichTextPaste += OnRichTextPaste;
		}

		public SignaturePart Placement
		{
			get
			{
				return m_placement;
			}
			// Only views that already exist get the value now; a view created later reads
			// m_placement when it is built.
			set
			{
				m_placement = value;
				if (m_wndHtmlDesign != null)
				{
					m_wndHtmlDesign.Placement = value;
				}
				if (m_wndHtmlSource != null)
				{
					m_wndHtmlSource.Placement = value;
				}
			}
		}

		public string HtmlBaseUrl
		{
			get
			{
				if (m_wndHtmlDesign == null)
				{
					return "";
				}
				return m_wndHtmlDesign.BaseUrl;
			}
		}

		/// <summary>
		/// Idempotent: it builds the view only once, docks it to fill the control, adds it to
		/// Controls and then copies the current placement.
		/// </summary>
		protected void EnsureDesignViewExists()
		{
			if (m_wndHtmlDesign != null)
			{
				return;
			}
			m_wndHtmlDesign = new CControlHtmlDesignView();
			SuspendLayout();
			m_wndHtmlDesign.Dock = DockStyle.Fill;
			m_wndHtmlDesign.Location = new Point(0, 0);
			m_wndHtmlDesign.Name = "m_wndHtmlEdit";
			m_wndHtmlDesign.Visible = true;
			this.Controls.Add(m_wndHtmlDesign);
			ResumeLayout(false);

			m_wndHtmlDesign.Placement = m_placement;
		}


		/// <summary>
		/// Idempotent like EnsureDesignViewExists, but the view starts hidden, so adding it does
		/// not cover the design view until PreviewMode shows it.
		/// </summary>
		protected void EnsureSourceViewExists()
		{
			if (m_wndHtmlSource != null)
			{
				return;
			}
			m_wndHtmlSource = new CControlHtmlSourceView();
			SuspendLayout();
			m_wndHtmlSource.Dock = DockStyle.Fill;
			m_wndHtmlSource.Location = new Point(0, 0);
			m_wndHtmlSource.Name = "m_wndHtmlSource";
			m_wndHtmlSource.Size = new System.Drawing.Size(150, 150);
			m_wndHtmlSource.TabIndex = 1;
			m_wndHtmlSource.Text = "";
			m_wndHtmlSource.Visible = false;
			this.Controls.Add(m_wndHtmlSource);
			ResumeLayout(false);

			m_wndHtmlSource.Placement = m_placement;
		}

		/// <summary>
		/// Drops all outside subscribers and unhooks from the design view so the design view no
		/// longer refers back to this control.
		/// </summary>
		private void This_Disposed(object sender, EventArgs e)
		{
			HtmlDocumentCompleted = null;
			m_wndHtmlDesign.DocumentCompleted -= this.m_wndHtmlEdit_DocumentCompleted;
		}

		public event DocumentCompleted HtmlDocumentCompleted;
		public delegate void DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e);

		/// <summary>
		/// Forwards the design view's event with this control as sender, so subscribers never see
		/// the inner view.
		/// </summary>
		private void m_wndHtmlEdit_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if (HtmlDocumentCompleted != null)
			{
				HtmlDocumentCompleted(this, e);
			}
		}

		public HtmlDisclaimerView PreviewMode
		{
			get
			{
				return m_previewMode;
			}

			set
			{
				// Setting the current mode again does nothing, so no content is copied.
				if (m_previewMode == value)
				{
					return;
				}

				m_previewMode = value;
				switch (m_previewMode)
				{
					case HtmlDisclaimerView.Design:
						m_wndHtmlDesign.Visible = true;
						if (m_wndHtmlSource != null)
						{
							m_wndHtmlSource.Visible = false;
						}
						break;
					case HtmlDisclaimerView.Source:
						// The first switch to Source is where the source view is usually created.
						EnsureSourceViewExists();
						if (m_wndHtmlSource != null)
						{
							m_wndHtmlSource.Visible = true;
						}
						m_wndHtmlDesign.Visible = false;
						break;
				}
				// Runs after m_previewMode is updated, because SwapContent picks the copy
				// direction from the new mode.
				SwapContent();
			}
		}

		/// <summary>
		/// Copies content into the view that has just become visible. Source mode syncs the source
		/// view from the design view; Design mode replaces the design HTML with the source text.
		/// The source view is ensured first because both branches use it.
		/// </summary>
		private void SwapContent()
		{
			EnsureSourceViewExists();

			if (m_previewMode == HtmlDisclaimerView.Source)
			{
				m_wndHtmlSource.Sync(m_wndHtmlDesign);
			}
			else
			{
				m_wndHtmlDesign.Html = m_wndHtmlSource.GetText();
			}
		}

		/// <summary>
		/// Pushes the source text into the design view whatever the current mode is, creating the
		/// source view first if it is absent.
		/// </summary>
		public void SyncDesignWithSource()
		{
			EnsureSourceViewExists();
			m_wndHtmlDesign.Html = m_wndHtmlSource.GetText();
		}

		public string HTML
		{
			get
			{
				return m_wndHtmlDesign.Html;
			}
			set
			{
				m_wndHtmlDesign.Html = value;
			}
		}

		public string BaseUrl
		{
			get
			{
				return m_wndHtmlDesign.BaseUrl;
			}
			set
			{
				m_wndHtmlDesign.BaseUrl = value;
			}
		}

		public string Source
		{
			get
			{
				// Empty until the source view has been created.
				if (m_wndHtmlSource == null)
				{
					return "";
				}
				return m_wndHtmlSource.GetText();
			}
		}

		public bool BorderVisible
		{
			set
			{
				if (value)
				{
					this.BorderStyle = BorderStyle.FixedSingle;
				}
				else
				{
					this.BorderStyle = BorderStyle.None;
				}
			}
		}

		private void This_Load(object sender, EventArgs e)
		{
			// The DOM document is reached through MSHTML's IHTMLDocument2 so its designMode can be
			// set.
			mshtml.IHTMLDocument2 doc	= m_wndHtmlDesign.Document.DomDocument as mshtml.IHTMLDocument2;

			doc.designMode				= "On";
		}

		/// <summary>
		/// Routes the command to the visible view. In Design mode a reload command is handled here
		/// as a round trip through the source view. Source-mode commands are dropped while the
		/// source view does not exist.
		/// </summary>
		public void ProcessCommand(object sender, ICmd command)
		{
			switch (m_previewMode)
			{
				case HtmlDisclaimerView.Design:
					if (command is CCmdReloadHtmlDesingView)
					{
						EnsureSourceViewExists();
						//make sure the html source is in sync with the actual content
						m_wndHtmlSource.Sync(m_wndHtmlDesign);

						//then put the source html to the preview to make sure it's up-to-date at the same time
						m_wndHtmlDesign.Html = m_wndHtmlSource.GetText();
					}
					else
					{
						m_wndHtmlDesign.ProcessCommand(sender, command);
					}
					break;
				case HtmlDisclaimerView.Source:
					if (m_wndHtmlSource != null)
					{
						m_wndHtmlSource.ProcessCommand(sender, command);
					}
					break;
			}
		}

		public bool IsDirty
		{
			get
			{
				// Dirty if either view reports changes; the source view counts only once it has
				// been created.
				if (m_wndHtmlDesign.DirtyIndicator.IsDirty)
				{
					return true;
				}
				if (m_wndHtmlSource != null && m_wndHtmlSource.DirtyIndicator.IsDirty)
				{
					return true;
				}
				return false;
			}
			set
			{
				// Sets both views at once, so clearing the flag after a save resets each view.
				m_wndHtmlDesign.DirtyIndicator.IsDirty = value;
				if (m_wndHtmlSource != null)
				{
					m_wndHtmlSource.DirtyIndicator.IsDirty = value;
				}
			}
		}

		public void Clear()
		{
			m_wndHtmlDesign.Clear();

			if (m_wndHtmlSource != null)
			{
				m_wndHtmlSource.ClearText();
			}
		}

		/// <summary>
		/// Asks the user before a rich-text paste into the design view; answering No sets Cancel so
		/// the paste does not happen, and Yes lets it go ahead.
		/// </summary>
		private void OnRichTextPaste(object sender, CancelEventArgs e)
		{
			DialogResult dr = MessageBox.Show(Properties.Resources.IDS_PASTE_RICH_TEXT, Properties.Resources.ProductName, MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
			if (DialogResult.No == dr)
			{
				e.Cancel = true;
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CControlPanelHtml
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CControlPanelHtml";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
