using System.Drawing;
using System.Windows.Forms;
using JalreRia.Common;

namespace JalreRia.HTML
{
    /// <summary>
    /// Shows an HTML document read-only, laid out as the design view lays it out.
    /// </summary>
    public class CControlHtmlViewer : UserControl
    {
        private readonly RichTextBox m_wndView = new RichTextBox();
        private string m_strRtfToRestore;

        public CControlHtmlViewer()
        {
            m_wndView.Dock = DockStyle.Fill;
            m_wndView.ReadOnly = true;
            m_wndView.BorderStyle = BorderStyle.None;
            m_wndView.BackColor = Color.White;
            m_wndView.VisibleChanged += delegate { if (m_wndView.Visible && m_strRtfToRestore != null) SetRtf(m_strRtfToRestore); };
            Controls.Add(m_wndView);
        }

        public void Initialize()
        {
            m_wndView.Font = new Font("Arial", 10F);
        }

        /// <summary>
        /// The path says where the document's relative images lie.
        /// </summary>
        public void SetHtmlContent(string strHtml, string strBasePath)
        {
            BasePath = strBasePath;
            SetRtf(new CHtmlRender(strHtml).Rtf);
        }

        /// <summary>
        /// Mono's rich-text box drops the formatting of RTF set while it is hidden, so that RTF
        /// is set again when the box is shown (as CControlRichEdit does).
        /// </summary>
        private void SetRtf(string strRtf)
        {
            m_wndView.Rtf = strRtf;
            m_strRtfToRestore = m_wndView.Visible ? null : strRtf;
        }

        public string BasePath { get; private set; }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string ShownText
        {
            get { return m_wndView.Text; }
        }
    }
}
