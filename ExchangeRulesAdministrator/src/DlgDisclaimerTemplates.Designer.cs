namespace ExchangeRulesAdministrator
{
	partial class DlgDisclaimerTemplates 
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
            System.Windows.Forms.Label label3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDisclaimerTemplates));
            System.Windows.Forms.PictureBox pictureBox1;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.PictureBox pictureBox2;
            this.m_wndPanelHeader = new System.Windows.Forms.Panel();
            this.m_wndPureTextTemplatePath = new System.Windows.Forms.TextBox();
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.m_wndHtmlTemplatePath = new System.Windows.Forms.TextBox();
            this.m_wndFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_wndEdit = new System.Windows.Forms.Button();
            this.m_wndButtonHtmlOpen = new System.Windows.Forms.Button();
            this.m_wndButtonPreview = new System.Windows.Forms.Button();
            this.m_wndButtonPureTextOpen = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            this.m_wndPanelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Dock = System.Windows.Forms.DockStyle.Left;
            label3.Location = new System.Drawing.Point(0, 0);
            label3.Name = "label3";
            label3.Padding = new System.Windows.Forms.Padding(20, 15, 0, 0);
            label3.Size = new System.Drawing.Size(514, 95);
            label3.TabIndex = 0;
            label3.Text = resources.GetString("label3.Text");
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            pictureBox1.BackColor = System.Drawing.Color.Transparent;
            pictureBox1.Image = global::ExchangeRulesAdministrator.Properties.Resources.disclaimer_templates;
            pictureBox1.Location = new System.Drawing.Point(520, 24);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(48, 48);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 276);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(256, 13);
            label1.TabIndex = 1;
            label1.Text = "Path to the template in the plain &text and RTF format:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(20, 321);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(199, 13);
            label2.TabIndex = 4;
            label2.Text = "Path to the template in the &HTML format:";
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(126, 120);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(392, 44);
            label4.TabIndex = 9;
            label4.Text = "Use the built-in editor to define the appearance of the disclaimer templates in t" +
    "he plain text format and in HTML (the HTML disclaimer will also be used for RTF " +
    "messages).";
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(126, 165);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(331, 13);
            label5.TabIndex = 10;
            label5.Text = "See how the disclaimer will appear when added to mail messages.";
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(53, 230);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(461, 34);
            label7.TabIndex = 12;
            label7.Text = "Templates can contain variables, which will be replaced by the their Active Direc" +
    "tory values, representing the sender.";
            // 
            // pictureBox2
            // 
            pictureBox2.BackColor = System.Drawing.Color.Transparent;
            pictureBox2.Image = global::ExchangeRulesAdministrator.Properties.Resources.infoicon1;
            pictureBox2.InitialImage = null;
            pictureBox2.Location = new System.Drawing.Point(23, 230);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(24, 24);
            pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox2.TabIndex = 13;
            pictureBox2.TabStop = false;
            // 
            // m_wndPanelHeader
            // 
            this.m_wndPanelHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_wndPanelHeader.Controls.Add(label3);
            this.m_wndPanelHeader.Controls.Add(pictureBox1);
            this.m_wndPanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.m_wndPanelHeader.Name = "m_wndPanelHeader";
            this.m_wndPanelHeader.Size = new System.Drawing.Size(590, 95);
            this.m_wndPanelHeader.TabIndex = 4;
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
            this.m_images.Images.Add(Properties.Resources.FileOpen);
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
            this.m_wndEdit.Click += new System.EventHandler(this.OnButton_EditClick);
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
            this.m_wndButtonHtmlOpen.Click += new System.EventHandler(this.OnButton_HtmlClick);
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
            this.m_wndButtonPreview.Click += new System.EventHandler(this.OnButton_PreviewClick);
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
            this.m_wndButtonPureTextOpen.Click += new System.EventHandler(this.OnButton_PlainTextClick);
            // 
            // DlgDisclaimerTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(pictureBox2);
            this.Controls.Add(label7);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.m_wndHtmlTemplatePath);
            this.Controls.Add(this.m_wndEdit);
            this.Controls.Add(this.m_wndButtonHtmlOpen);
            this.Controls.Add(this.m_wndButtonPreview);
            this.Controls.Add(this.m_wndButtonPureTextOpen);
            this.Controls.Add(this.m_wndPureTextTemplatePath);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.m_wndPanelHeader);
            this.Name = "DlgDisclaimerTemplates";
            this.Size = new System.Drawing.Size(590, 403);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            this.m_wndPanelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Panel m_wndPanelHeader;
		private System.Windows.Forms.TextBox m_wndPureTextTemplatePath;
		private System.Windows.Forms.Button m_wndButtonPreview;
		private System.Windows.Forms.Button m_wndButtonPureTextOpen;
		private System.Windows.Forms.Button m_wndEdit;
		private System.Windows.Forms.Button m_wndButtonHtmlOpen;
		private System.Windows.Forms.TextBox m_wndHtmlTemplatePath;
		private System.Windows.Forms.OpenFileDialog m_wndFileDialog;
		private System.Windows.Forms.ImageList m_images;
	}
}
