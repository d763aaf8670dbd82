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

        public CControlHtmlViewer()
        {
            m_wndView.Dock = DockStyle.Fill;
            m_wndView.ReadOnly = true;
            m_wndView.BorderStyle = BorderStyle.None;
            m_wndView.BackColor = Color.White;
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
            CHtmlRender render = new CHtmlRender(strHtml);
            m_wndView.Rtf = render.Rtf;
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
