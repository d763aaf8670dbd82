namespace ExchangeRulesAdministrator
{
    partial class CDlgDisclaimerTemplates
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgDisclaimerTemplates));
            this.m_wndPanelHeader = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_wndPureTextTemplatePath = new System.Windows.Forms.TextBox();
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.m_wndHtmlTemplatePath = new System.Windows.Forms.TextBox();
            this.m_wndFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.m_wndEdit = new System.Windows.Forms.Button();
            this.m_wndButtonHtmlOpen = new System.Windows.Forms.Button();
            this.m_wndButtonPreview = new System.Windows.Forms.Button();
            this.m_wndButtonPureTextOpen = new System.Windows.Forms.Button();
            this.m_wndPanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_wndPanelHeader
            // 
            this.m_wndPanelHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_wndPanelHeader.Controls.Add(this.label3);
            this.m_wndPanelHeader.Controls.Add(this.pictureBox1);
            this.m_wndPanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.m_wndPanelHeader.Name = "m_wndPanelHeader";
            this.m_wndPanelHeader.Size = new System.Drawing.Size(590, 95);
            this.m_wndPanelHeader.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(20, 15, 0, 0);
            this.label3.Size = new System.Drawing.Size(514, 95);
            this.label3.TabIndex = 0;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::ExchangeRulesAdministrator.Properties.Resources.disclaimer_templates;
            this.pictureBox1.Location = new System.Drawing.Point(520, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 276);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Path to the template in the plain &text format:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 321);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(244, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Path to the template in the &HTML and RTF format:";
            // 
            // m_wndPureTextTemplatePath
            // 
            this.m_wndPureTextTemplatePath.BackColor = System.Drawing.SystemColors.Window;
            this.m_wndPureTextTemplatePath.Location = new System.Drawing.Point(23, 293);
            this.m_wndPureTextTemplatePath.Name = "m_wndPureTextTemplatePath";
            this.m_wndPureTextTemplatePath.ReadOnly = true;
            this.m_wndPureTextTemplatePath.Size = new System.Drawing.Size(466, 20);
            this.m_wndPureTextTemplatePath.TabIndex = 2;
            // 
            // m_images
            // 
            this.m_images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_images.ImageStream")));
            this.m_images.TransparentColor = System.Drawing.Color.Lime;
            this.m_images.Images.SetKeyName(0, "FileOpen.bmp");
            // 
            // m_wndHtmlTemplatePath
            // 
            this.m_wndHtmlTemplatePath.BackColor = System.Drawing.SystemColors.Window;
            this.m_wndHtmlTemplatePath.Location = new System.Drawing.Point(23, 336);
            this.m_wndHtmlTemplatePath.Name = "m_wndHtmlTemplatePath";
            this.m_wndHtmlTemplatePath.ReadOnly = true;
            this.m_wndHtmlTemplatePath.Size = new System.Drawing.Size(466, 20);
            this.m_wndHtmlTemplatePath.TabIndex = 5;
            // 
            // m_wndFileDialog
            // 
            this.m_wndFileDialog.CheckFileExists = false;
            this.m_wndFileDialog.CheckPathExists = false;
            this.m_wndFileDialog.Title = "Select disclaimer template";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(126, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(392, 44);
            this.label4.TabIndex = 9;
            this.label4.Text = "Use the built-in editor to define the appearance of the disclaimer templates in the plain text format and in HTML (the HTML disclaimer will also be used for RTF messages).";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(126, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(331, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "See how the disclaimer will appear when added to mail messages.";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(53, 230);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(461, 34);
            this.label7.TabIndex = 12;
            this.label7.Text = "Templates can contain variables, which will be replaced by the their Active Directory values, representing the sender.";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::ExchangeRulesAdministrator.Properties.Resources.infoicon1;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new System.Drawing.Point(23, 230);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // m_wndEdit
            // 
            this.m_wndEdit.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor_small;
            this.m_wndEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndEdit.Location = new System.Drawing.Point(23, 120);
            this.m_wndEdit.Name = "m_wndEdit";
            this.m_wndEdit.Size = new System.Drawing.Size(90, 23);
            this.m_wndEdit.TabIndex = 7;
            this.m_wndEdit.Text = "&Edit...";
            this.m_wndEdit.UseVisualStyleBackColor = false;
            this.m_wndEdit.Click += new System.EventHandler(this.OnButtonEdit);
            // 
            // m_wndButtonHtmlOpen
            // 
            this.m_wndButtonHtmlOpen.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonHtmlOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndButtonHtmlOpen.ImageIndex = 0;
            this.m_wndButtonHtmlOpen.ImageList = this.m_images;
            this.m_wndButtonHtmlOpen.Location = new System.Drawing.Point(495, 335);
            this.m_wndButtonHtmlOpen.Name = "m_wndButtonHtmlOpen";
            this.m_wndButtonHtmlOpen.Size = new System.Drawing.Size(26, 20);
            this.m_wndButtonHtmlOpen.TabIndex = 6;
            this.m_wndButtonHtmlOpen.UseVisualStyleBackColor = false;
            this.m_wndButtonHtmlOpen.Click += new System.EventHandler(this.OnButtonHtmlOpen);
            // 
            // m_wndButtonPreview
            // 
            this.m_wndButtonPreview.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonPreview.Enabled = false;
            this.m_wndButtonPreview.Image = global::ExchangeRulesAdministrator.Properties.Resources.previewicon;
            this.m_wndButtonPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndButtonPreview.Location = new System.Drawing.Point(23, 160);
            this.m_wndButtonPreview.Name = "m_wndButtonPreview";
            this.m_wndButtonPreview.Size = new System.Drawing.Size(90, 23);
            this.m_wndButtonPreview.TabIndex = 8;
            this.m_wndButtonPreview.Text = "Pre&view...";
            this.m_wndButtonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_wndButtonPreview.UseVisualStyleBackColor = false;
            this.m_wndButtonPreview.Click += new System.EventHandler(this.m_wndButtonPreview_Click);
            // 
            // m_wndButtonPureTextOpen
            // 
            this.m_wndButtonPureTextOpen.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonPureTextOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndButtonPureTextOpen.ImageIndex = 0;
            this.m_wndButtonPureTextOpen.ImageList = this.m_images;
            this.m_wndButtonPureTextOpen.Location = new System.Drawing.Point(495, 292);
            this.m_wndButtonPureTextOpen.Name = "m_wndButtonPureTextOpen";
            this.m_wndButtonPureTextOpen.Size = new System.Drawing.Size(26, 20);
            this.m_wndButtonPureTextOpen.TabIndex = 3;
            this.m_wndButtonPureTextOpen.UseVisualStyleBackColor = false;
            this.m_wndButtonPureTextOpen.Click += new System.EventHandler(this.OnButtonPureTextOpen);
            // 
            // CDlgDisclaimerTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_wndHtmlTemplatePath);
            this.Controls.Add(this.m_wndEdit);
            this.Controls.Add(this.m_wndButtonHtmlOpen);
            this.Controls.Add(this.m_wndButtonPreview);
            this.Controls.Add(this.m_wndButtonPureTextOpen);
            this.Controls.Add(this.m_wndPureTextTemplatePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_wndPanelHeader);
            this.Name = "CDlgDisclaimerTemplates";
            this.Size = new System.Drawing.Size(590, 403);
            this.m_wndPanelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel m_wndPanelHeader;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_wndPureTextTemplatePath;
        private System.Windows.Forms.Button m_wndButtonPreview;
        private System.Windows.Forms.Button m_wndButtonPureTextOpen;
        private System.Windows.Forms.Button m_wndEdit;
        private System.Windows.Forms.Button m_wndButtonHtmlOpen;
        private System.Windows.Forms.TextBox m_wndHtmlTemplatePath;
        private System.Windows.Forms.OpenFileDialog m_wndFileDialog;
        private System.Windows.Forms.ImageList m_images;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox2;
    }
}
