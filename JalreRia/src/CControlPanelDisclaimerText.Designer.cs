namespace JalreRia
{
    partial class CControlPanelDisclaimerText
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CControlPanelDisclaimerText));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_wndControlPanelTextTop = new CControlPanelText();
            this.m_wndInfoPanelTop = new System.Windows.Forms.Panel();
            this.m_wndTopPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.m_wndControlPanelTextBottom = new CControlPanelText();
            this.m_wndInfoPanelBottom = new System.Windows.Forms.Panel();
            this.m_wndBottomPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.m_wndLabelTitleTop = new System.Windows.Forms.Label();
            this.m_wndLabelTitleBottom = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_wndInfoPanelTop.SuspendLayout();
            this.m_wndInfoPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_wndControlPanelTextTop);
            this.splitContainer1.Panel1.Controls.Add(this.m_wndInfoPanelTop);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_wndControlPanelTextBottom);
            this.splitContainer1.Panel2.Controls.Add(this.m_wndInfoPanelBottom);
            this.splitContainer1.Size = new System.Drawing.Size(928, 551);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 2;
            // 
            // m_wndControlPanelTextTop
            // 
            this.m_wndControlPanelTextTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wndControlPanelTextTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndControlPanelTextTop.IsDirty = false;
            this.m_wndControlPanelTextTop.Location = new System.Drawing.Point(0, 22);
            this.m_wndControlPanelTextTop.Name = "m_wndControlPanelTextTop";
            this.m_wndControlPanelTextTop.PlainText = "";
            this.m_wndControlPanelTextTop.RTF = resources.GetString("m_wndControlPanelTextTop.RTF");
            this.m_wndControlPanelTextTop.Size = new System.Drawing.Size(928, 211);
            this.m_wndControlPanelTextTop.TabIndex = 3;
            // 
            // m_wndInfoPanelTop
            // 
            this.m_wndInfoPanelTop.BackColor = System.Drawing.Color.Gray;
            this.m_wndInfoPanelTop.Controls.Add(this.m_wndLabelTitleTop);
            this.m_wndInfoPanelTop.Controls.Add(this.m_wndTopPanelCloseButton);
            this.m_wndInfoPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndInfoPanelTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndInfoPanelTop.Location = new System.Drawing.Point(0, 0);
            this.m_wndInfoPanelTop.Name = "m_wndInfoPanelTop";
            this.m_wndInfoPanelTop.Size = new System.Drawing.Size(928, 22);
            this.m_wndInfoPanelTop.TabIndex = 2;
            this.m_wndInfoPanelTop.Text = "Top signature";
            // 
            // m_wndTopPanelCloseButton
            // 
            this.m_wndTopPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndTopPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndTopPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndTopPanelCloseButton.Image = global::JalreRia.Properties.Resources.CloseButton_16x16;
            this.m_wndTopPanelCloseButton.Location = new System.Drawing.Point(907, 1);
            this.m_wndTopPanelCloseButton.Name = "m_wndTopPanelCloseButton";
            this.m_wndTopPanelCloseButton.Size = new System.Drawing.Size(20, 20);
            this.m_wndTopPanelCloseButton.TabIndex = 0;
            this.m_wndTopPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndTopPanelCloseButton.Click += new System.EventHandler(this.m_wndTopPanelCloseButton_Click);
            // 
            // m_wndControlPanelTextBottom
            // 
            this.m_wndControlPanelTextBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wndControlPanelTextBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndControlPanelTextBottom.IsDirty = false;
            this.m_wndControlPanelTextBottom.Location = new System.Drawing.Point(0, 22);
            this.m_wndControlPanelTextBottom.Name = "m_wndControlPanelTextBottom";
            this.m_wndControlPanelTextBottom.PlainText = "";
            this.m_wndControlPanelTextBottom.RTF = resources.GetString("m_wndControlPanelTextBottom.RTF");
            this.m_wndControlPanelTextBottom.Size = new System.Drawing.Size(928, 292);
            this.m_wndControlPanelTextBottom.TabIndex = 3;
            // 
            // m_wndInfoPanelBottom
            // 
            this.m_wndInfoPanelBottom.BackColor = System.Drawing.Color.Gray;
            this.m_wndInfoPanelBottom.Controls.Add(this.m_wndLabelTitleBottom);
            this.m_wndInfoPanelBottom.Controls.Add(this.m_wndBottomPanelCloseButton);
            this.m_wndInfoPanelBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndInfoPanelBottom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndInfoPanelBottom.Location = new System.Drawing.Point(0, 0);
            this.m_wndInfoPanelBottom.Name = "m_wndInfoPanelBottom";
            this.m_wndInfoPanelBottom.Size = new System.Drawing.Size(928, 22);
            this.m_wndInfoPanelBottom.TabIndex = 2;
            this.m_wndInfoPanelBottom.Text = "Bottom signature";
            // 
            // m_wndBottomPanelCloseButton
            // 
            this.m_wndBottomPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndBottomPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndBottomPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndBottomPanelCloseButton.Image = global::JalreRia.Properties.Resources.CloseButton_16x16;
            this.m_wndBottomPanelCloseButton.Location = new System.Drawing.Point(907, 1);
            this.m_wndBottomPanelCloseButton.Name = "m_wndBottomPanelCloseButton";
            this.m_wndBottomPanelCloseButton.Size = new System.Drawing.Size(20, 20);
            this.m_wndBottomPanelCloseButton.TabIndex = 0;
            this.m_wndBottomPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndBottomPanelCloseButton.Click += new System.EventHandler(this.m_wndBottomPanelCloseButton_Click);
            // 
            // m_wndLabelTitleTop
            // 
            this.m_wndLabelTitleTop.AutoSize = true;
            this.m_wndLabelTitleTop.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleTop.Location = new System.Drawing.Point(3, 5);
            this.m_wndLabelTitleTop.Name = "label1";
            this.m_wndLabelTitleTop.Size = new System.Drawing.Size(73, 13);
            this.m_wndLabelTitleTop.TabIndex = 1;
            this.m_wndLabelTitleTop.Text = "Top signature";
            // 
            // m_wndLabelTitleBottom
            // 
            this.m_wndLabelTitleBottom.AutoSize = true;
            this.m_wndLabelTitleBottom.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleBottom.Location = new System.Drawing.Point(3, 5);
            this.m_wndLabelTitleBottom.Name = "label2";
            this.m_wndLabelTitleBottom.Size = new System.Drawing.Size(89, 13);
            this.m_wndLabelTitleBottom.TabIndex = 1;
            this.m_wndLabelTitleBottom.Text = "Bottom signature";
            // 
            // CControlPanelDisclaimerText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CControlPanelDisclaimerText";
            this.Size = new System.Drawing.Size(928, 551);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.m_wndInfoPanelTop.ResumeLayout(false);
            this.m_wndInfoPanelTop.PerformLayout();
            this.m_wndInfoPanelBottom.ResumeLayout(false);
            this.m_wndInfoPanelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private CControlPanelText m_wndControlPanelTextTop;
        private System.Windows.Forms.Panel m_wndInfoPanelTop;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndTopPanelCloseButton;
        private CControlPanelText m_wndControlPanelTextBottom;
        private System.Windows.Forms.Panel m_wndInfoPanelBottom;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndBottomPanelCloseButton;
        private System.Windows.Forms.Label m_wndLabelTitleTop;
        private System.Windows.Forms.Label m_wndLabelTitleBottom;
    }
}
