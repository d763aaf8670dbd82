namespace SentItemsUpdater.UI
{
    partial class ManualStep
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualStep));
            this.tbScript = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripScript = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelScript = new System.Windows.Forms.Panel();
            this.panelScriptTop = new System.Windows.Forms.Panel();
            this.panelScriptTopRight = new System.Windows.Forms.Panel();
            this.btShowScript = new System.Windows.Forms.Button();
            this.btCopyClipboard = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lTitleStatus = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelGradien = new GradientPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pTitleLeft = new System.Windows.Forms.Panel();
            this.lTitle = new System.Windows.Forms.Label();
            this.contextMenuStripScript.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelScript.SuspendLayout();
            this.panelScriptTop.SuspendLayout();
            this.panelScriptTopRight.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.panelGradien.SuspendLayout();
            this.pTitleLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbScript
            // 
            this.tbScript.BackColor = System.Drawing.Color.Gainsboro;
            this.tbScript.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbScript.ContextMenuStrip = this.contextMenuStripScript;
            this.tbScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbScript.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbScript.Location = new System.Drawing.Point(0, 0);
            this.tbScript.Name = "tbScript";
            this.tbScript.ReadOnly = true;
            this.tbScript.Size = new System.Drawing.Size(750, 173);
            this.tbScript.TabIndex = 1;
            this.tbScript.Text = "";
            // 
            // contextMenuStripScript
            // 
            this.contextMenuStripScript.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.contextMenuStripScript.Name = "contextMenuStrip1";
            this.contextMenuStripScript.Size = new System.Drawing.Size(111, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.White;
            this.panelBottom.Controls.Add(this.panelScript);
            this.panelBottom.Controls.Add(this.panelScriptTop);
            this.panelBottom.Controls.Add(this.panel2);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(20, 26);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 10);
            this.panelBottom.Size = new System.Drawing.Size(760, 234);
            this.panelBottom.TabIndex = 3;
            // 
            // panelScript
            // 
            this.panelScript.Controls.Add(this.tbScript);
            this.panelScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScript.Location = new System.Drawing.Point(5, 50);
            this.panelScript.Name = "panelScript";
            this.panelScript.Size = new System.Drawing.Size(750, 173);
            this.panelScript.TabIndex = 4;
            // 
            // panelScriptTop
            // 
            this.panelScriptTop.Controls.Add(this.panelScriptTopRight);
            this.panelScriptTop.Controls.Add(this.panel1);
            this.panelScriptTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScriptTop.Location = new System.Drawing.Point(5, 0);
            this.panelScriptTop.Name = "panelScriptTop";
            this.panelScriptTop.Size = new System.Drawing.Size(750, 50);
            this.panelScriptTop.TabIndex = 3;
            // 
            // panelScriptTopRight
            // 
            this.panelScriptTopRight.Controls.Add(this.btShowScript);
            this.panelScriptTopRight.Controls.Add(this.btCopyClipboard);
            this.panelScriptTopRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelScriptTopRight.Location = new System.Drawing.Point(550, 0);
            this.panelScriptTopRight.Name = "panelScriptTopRight";
            this.panelScriptTopRight.Size = new System.Drawing.Size(200, 50);
            this.panelScriptTopRight.TabIndex = 3;
            // 
            // btShowScript
            // 
            this.btShowScript.BackColor = System.Drawing.Color.Transparent;
            this.btShowScript.FlatAppearance.BorderSize = 0;
            this.btShowScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btShowScript.ForeColor = System.Drawing.Color.White;
            this.btShowScript.Image = global::SentItemsUpdater.UI.Properties.Resources.down_22x22;
            this.btShowScript.Location = new System.Drawing.Point(171, 21);
            this.btShowScript.Name = "btShowScript";
            this.btShowScript.Size = new System.Drawing.Size(26, 26);
            this.btShowScript.TabIndex = 1;
            this.btShowScript.UseVisualStyleBackColor = false;
            this.btShowScript.Click += new System.EventHandler(this.btShowScript_Click);
            // 
            // btCopyClipboard
            // 
            this.btCopyClipboard.FlatAppearance.BorderSize = 0;
            this.btCopyClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCopyClipboard.Image = global::SentItemsUpdater.UI.Properties.Resources.copy;
            this.btCopyClipboard.Location = new System.Drawing.Point(133, 21);
            this.btCopyClipboard.Name = "btCopyClipboard";
            this.btCopyClipboard.Size = new System.Drawing.Size(26, 26);
            this.btCopyClipboard.TabIndex = 33;
            this.btCopyClipboard.UseVisualStyleBackColor = true;
            this.btCopyClipboard.Click += new System.EventHandler(this.btCopyClipboard_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lTitleStatus);
            this.panel1.Controls.Add(this.pbStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(544, 50);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Execute the following PowerShell script:";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lTitleStatus
            // 
            this.lTitleStatus.AutoSize = true;
            this.lTitleStatus.Location = new System.Drawing.Point(28, 7);
            this.lTitleStatus.Name = "lTitleStatus";
            this.lTitleStatus.Size = new System.Drawing.Size(35, 13);
            this.lTitleStatus.TabIndex = 2;
            this.lTitleStatus.Text = "label1";
            // 
            // pbStatus
            // 
            this.pbStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbStatus.Image = global::SentItemsUpdater.UI.Properties.Resources.ok_26x26;
            this.pbStatus.Location = new System.Drawing.Point(0, 0);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(26, 50);
            this.pbStatus.TabIndex = 1;
            this.pbStatus.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.DarkGray;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(5, 223);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(750, 1);
            this.panel2.TabIndex = 2;
            // 
            // panelGradien
            // 
            this.panelGradien.BackColor = System.Drawing.Color.White;
            this.panelGradien.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelGradien.BackgroundImage")));
            this.panelGradien.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelGradien.Controls.Add(this.panel3);
            this.panelGradien.Controls.Add(this.pTitleLeft);
            this.panelGradien.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGradien.Location = new System.Drawing.Point(20, 0);
            this.panelGradien.Margin = new System.Windows.Forms.Padding(0);
            this.panelGradien.Name = "panelGradien";
            this.panelGradien.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.panelGradien.PageEndColor = System.Drawing.Color.Empty;
            this.panelGradien.PageStartColor = System.Drawing.Color.FromArgb(206, 206, 206);
            this.panelGradien.Size = new System.Drawing.Size(760, 26);
            this.panelGradien.TabIndex = 4;
            this.panelGradien.DoubleClick += new System.EventHandler(this.panelGradien_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(545, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 26);
            this.panel3.TabIndex = 35;
            this.panel3.DoubleClick += new System.EventHandler(this.panel3_DoubleClick);
            // 
            // pTitleLeft
            // 
            this.pTitleLeft.BackColor = System.Drawing.Color.Transparent;
            this.pTitleLeft.Controls.Add(this.lTitle);
            this.pTitleLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pTitleLeft.Location = new System.Drawing.Point(0, 0);
            this.pTitleLeft.Name = "pTitleLeft";
            this.pTitleLeft.Size = new System.Drawing.Size(539, 26);
            this.pTitleLeft.TabIndex = 34;
            this.pTitleLeft.DoubleClick += new System.EventHandler(this.pTitleLeft_DoubleClick);
            // 
            // lTitle
            // 
            this.lTitle.AutoSize = true;
            this.lTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lTitle.Location = new System.Drawing.Point(3, 7);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(40, 13);
            this.lTitle.TabIndex = 2;
            this.lTitle.Text = "[Title]";
            // 
            // ManualStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelGradien);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 15, 3);
            this.Name = "ManualStep";
            this.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.Size = new System.Drawing.Size(800, 260);
            this.Load += new System.EventHandler(this.ManualStep_Load);
            this.contextMenuStripScript.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelScript.ResumeLayout(false);
            this.panelScriptTop.ResumeLayout(false);
            this.panelScriptTopRight.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.panelGradien.ResumeLayout(false);
            this.pTitleLeft.ResumeLayout(false);
            this.pTitleLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RichTextBox tbScript;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btCopyClipboard;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pTitleLeft;
        private System.Windows.Forms.PictureBox pbStatus;
        private System.Windows.Forms.Label lTitle;
        private GradientPanel panelGradien;
        private System.Windows.Forms.Panel panelScriptTop;
        private System.Windows.Forms.Panel panelScriptTopRight;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelScript;
        private System.Windows.Forms.Label lTitleStatus;
        private System.Windows.Forms.Button btShowScript;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripScript;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
    }
}
