/*
 * Shows the signatures inside a sample message in a non-modal window, with one read-only viewer
 * per format. Each time the window becomes visible, or Refresh is clicked, FillPreview reads the
 * current templates from the data provider, runs them through the preview generators, keeps the
 * results in the Preview properties and displays them. When the user closes the window it is
 * hidden instead and HideEvent is raised, so the same instance can be shown again; other close
 * reasons close it. The RTF and plain-text tabs, and the work to fill them, are skipped when the
 * config disables those formats.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalreRia.Common;
using JalreRia.HTML;

namespace JalreRia.Preview
{
    /// <summary>
    /// Shows the signatures as they appear in a sample message, one tab per format the editor
    /// offers. Refresh reads the editors again; closing only hides the window.
    /// </summary>
    public class CDlgSignaturesPreview : Form
    {
        private readonly IDisclaimerDataProvider m_provider;
        private readonly IEditorStartupConfig m_config;
        private readonly TabControl m_wndTabs = new TabControl();
        /// <summary>
        /// All three pages are always created, but only enabled ones are added, which is why the
        /// Switch methods check membership first.
        /// </summary>
        private readonly TabPage m_wndTabHtml = new TabPage(CDynamicTexts.IDS_HTML_TAB_CAPTION);
        private readonly TabPage m_wndTabRtf = new TabPage(CDynamicTexts.IDS_RTF_TAB_CAPTION);
        private readonly TabPage m_wndTabText = new TabPage(CDynamicTexts.IDS_PLAIN_TEXT_TAB_CAPTION);
        private readonly CControlHtmlViewer m_wndHtml = new CControlHtmlViewer();
        private readonly RichTextBox m_wndRtf = new RichTextBox();
        private readonly TextBox m_wndText = new TextBox();

        public event EventHandler HideEvent;
        /// <summary>
        /// Raised before FillPreview runs, so a handler can update the provider first and the
        /// preview then reads the new values.
        /// </summary>
        public event EventHandler RefreshClicked;

        public CDlgSignaturesPreview(IDisclaimerDataProvider provider, IEditorStartupConfig config)
        {
            m_provider = provider;
            m_config = config;
            Text = "Preview - " + CDynamicTexts.Instance.ProductName;
            ShowInTaskbar = false;
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;

            m_wndHtml.Dock = DockStyle.Fill;
            m_wndHtml.Initialize();
            m_wndRtf.Dock = DockStyle.Fill;
            m_wndRtf.ReadOnly = true;
            m_wndText.Dock = DockStyle.Fill;
            m_wndText.Multiline = true;
            m_wndText.ReadOnly = true;
            m_wndText.ScrollBars = ScrollBars.Both;
            m_wndText.Font = new Font("Courier New", 10F);
            m_wndTabHtml.Controls.Add(m_wndHtml);
            m_wndTabRtf.Controls.Add(m_wndRtf);
            m_wndTabText.Controls.Add(m_wndText);
            m_wndTabs.Dock = DockStyle.Fill;
            // The HTML page is always present and always comes first.
            m_wndTabs.TabPages.Add(m_wndTabHtml);
            if (m_config.RTFEnabled) m_wndTabs.TabPages.Add(m_wndTabRtf);
            if (m_config.PlainTextEnabled) m_wndTabs.TabPages.Add(m_wndTabText);

            Button refresh = new Button { Text = "Refresh", Dock = DockStyle.Bottom };
            refresh.Click += delegate
            {
                if (RefreshClicked != null) RefreshClicked(this, EventArgs.Empty);
                FillPreview();
            };
            Controls.Add(m_wndTabs);
            Controls.Add(refresh);
            // Fills only when the window is shown, not when hidden, so each reshow rebuilds the
            // preview from current data.
            VisibleChanged += delegate { if (Visible) FillPreview(); };
        }

        public void SwitchToHtmlTab()
        {
            m_wndTabs.SelectedTab = m_wndTabHtml;
        }

        public void SwitchToRtfTab()
        {
            // Does nothing when RTF is disabled, because its page was never added to the tab
            // control.
            if (m_wndTabs.TabPages.Contains(m_wndTabRtf)) m_wndTabs.SelectedTab = m_wndTabRtf;
        }

        public void SwitchToPlainTextTab()
        {
            if (m_wndTabs.TabPages.Contains(m_wndTabText)) m_wndTabs.SelectedTab = m_wndTabText;
        }

        /// <summary>
        /// The sample message with the signatures of each format.
        /// </summary>
        public string HtmlPreview { get; private set; }
        /// <summary>
        /// Set only by FillPreview; when RTF is disabled it is never assigned and stays null.
        /// </summary>
        public string RtfPreview { get; private set; }
        /// <summary>
        /// Set only by FillPreview; when plain text is disabled it is never assigned and stays
        /// null.
        /// </summary>
        public string TextPreview { get; private set; }

        private void FillPreview()
        {
            string strProduct = m_config.CommonConfig.ProductName;
            CPreviewDocumentGeneratorHtml html = new CPreviewDocumentGeneratorHtml(new CAgentLogFileFake(), strProduct);
            // HTML is the only format that takes all four parts.
            html.PutTemplateTop(m_provider.HtmlDisclaimerTop);
            html.PutTemplateBottom(m_provider.HtmlDisclaimerBottom);
            html.PutTemplateLeft(m_provider.HtmlDisclaimerLeft);
            html.PutTemplateRight(m_provider.HtmlDisclaimerRight);
            HtmlPreview = html.Proceed();
            m_wndHtml.SetHtmlContent(HtmlPreview, m_provider.HtmlBaseUrl);

            if (m_config.RTFEnabled)
            {
                // RTF takes only the top and bottom parts.
                CPreviewDocumentGeneratorRtf rtf = new CPreviewDocumentGeneratorRtf(new CAgentLogFileFake());
                rtf.PutTemplateTop(m_provider.RtfDisclaimerTop);
                rtf.PutTemplateBottom(m_provider.RtfDisclaimerBottom);
                RtfPreview = rtf.Proceed();
                m_wndRtf.Rtf = RtfPreview;
            }
            if (m_config.PlainTextEnabled)
            {
                CPreviewDocumentGeneratorPureText text = new CPreviewDocumentGeneratorPureText(new CAgentLogFileFake());
                text.PutTemplateTop(m_provider.TextDisclaimerTop);
                text.PutTemplateBottom(m_provider.TextDisclaimerBottom);
                TextPreview = text.Proceed();
                // First collapses CRLF to LF so existing pairs don't become CR CR LF, then turns
                // each LF into CRLF, which the multiline TextBox needs to break lines: "a\nb\r\nc"
                // becomes "a\r\nb\r\nc".
                m_wndText.Text = TextPreview.Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// Closing by the user hides the window and tells the editor.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into hiding; other reasons, such as application
            // exit, pass to the base so the form can actually close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                if (HideEvent != null) HideEvent(this, EventArgs.Empty);
                return;
            }
            base.OnFormClosing(e);
        }
    }
}
