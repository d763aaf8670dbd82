/*
 * Previews a rule's HTML and plain text templates on two tabs; a missing file leaves its tab
 * empty.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// Shows a rule's two templates: the HTML one as a page, the plain text one as text.
    /// </summary>
    public class DlgDisclaimerPreview : Form
    {
        private WebBrowser m_wndHtml;
        private TextBox m_wndText;

        public DlgDisclaimerPreview(string strHtmlPath, string strTextPath)
        {
            InitializeComponent();
            // The HTML file is given to the browser as an absolute path. The plain text is read
            // whole into the read-only box.
            if (File.Exists(strHtmlPath))
                m_wndHtml.Navigate(Path.GetFullPath(strHtmlPath));
            if (File.Exists(strTextPath))
                m_wndText.Text = File.ReadAllText(strTextPath);
        }

        private void InitializeComponent()
        {
            TabControl tabs = new TabControl();
            TabPage tabHtml = new TabPage("HTML");
            TabPage tabText = new TabPage("Plain text");
            Button buttonClose = new Button();
            m_wndHtml = new WebBrowser();
            m_wndText = new TextBox();
            SuspendLayout();
            m_wndHtml.Dock = DockStyle.Fill;
            tabHtml.Controls.Add(m_wndHtml);
            m_wndText.Dock = DockStyle.Fill;
            m_wndText.Multiline = true;
            m_wndText.ReadOnly = true;
            m_wndText.BackColor = Color.White;
            m_wndText.ScrollBars = ScrollBars.Both;
            tabText.Controls.Add(m_wndText);
            tabs.TabPages.AddRange(new TabPage[] { tabHtml, tabText });
            tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(584, 380);
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.Location = new Point(517, 396);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            ClientSize = new Size(600, 428);
            Controls.AddRange(new Control[] { tabs, buttonClose });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Disclaimer Preview";
            ResumeLayout(false);
        }
    }
}
