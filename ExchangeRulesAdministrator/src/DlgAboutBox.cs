/*
 * Shows the product name, the version of the running assembly and a link that opens the product
 * page.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// The product's name, the administrator's version and the program website.
    /// </summary>
    public class DlgAboutBox : Form
    {
        public DlgAboutBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label labelName = new Label();
            Label labelVersion = new Label();
            LinkLabel linkWebsite = new LinkLabel();
            Button buttonOK = new Button();
            SuspendLayout();
            labelName.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            labelName.Location = new Point(12, 15);
            labelName.Size = new Size(320, 20);
            labelName.Text = CProductConfig.ProductName + " " + CProductConfig.ProductNameSuffix;
            labelVersion.Location = new Point(12, 42);
            labelVersion.Size = new Size(320, 16);
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            linkWebsite.Location = new Point(12, 64);
            linkWebsite.Size = new Size(320, 16);
            linkWebsite.Text = CProductConfig.UrlProductPage;
            linkWebsite.LinkClicked += delegate { System.Diagnostics.Process.Start(CProductConfig.UrlProductPage); };
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(257, 96);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
            ClientSize = new Size(344, 131);
            Controls.AddRange(new Control[] { labelName, labelVersion, linkWebsite, buttonOK });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
        }
    }
}
