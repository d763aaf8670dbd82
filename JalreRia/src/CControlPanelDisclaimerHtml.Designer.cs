namespace JalreRia
{
    partial class CControlPanelDisclaimerHtml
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CControlPanelDisclaimerHtml));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_wmdControlPanelHtmlLeft = new JalreRia.CControlPanelHtml();
            this.m_wndLeftInfoPanel = new System.Windows.Forms.Panel();
            this.m_wndLabelTitleLeft = new System.Windows.Forms.Label();
            this.m_wndLeftPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.m_wmdControlPanelHtmlTop = new JalreRia.CControlPanelHtml();
            this.m_wndTopInfoPanel = new System.Windows.Forms.Panel();
            this.m_wndTopPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.m_wmdControlPanelHtmlBottom = new JalreRia.CControlPanelHtml();
            this.m_wndBottomInfoPanel = new System.Windows.Forms.Panel();
            this.m_wndBottomPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.m_wmdControlPanelHtmlRight = new JalreRia.CControlPanelHtml();
            this.m_wndRightInfoPanel = new System.Windows.Forms.Panel();
            this.m_wndRightPanelCloseButton = new JalreRia.PropertiesPanel.CPropertiesPanelToggleButton();
            this.m_wndLabelTitleTop = new System.Windows.Forms.Label();
            this.m_wndLabelTitleRight = new System.Windows.Forms.Label();
            this.m_wndLabelTitleBottom = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_wndLeftInfoPanel.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.m_wndTopInfoPanel.SuspendLayout();
            this.m_wndBottomInfoPanel.SuspendLayout();
            this.m_wndRightInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_wmdControlPanelHtmlLeft);
            this.splitContainer1.Panel1.Controls.Add(this.m_wndLeftInfoPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(723, 411);
            this.splitContainer1.SplitterDistance = 224;
            this.splitContainer1.TabIndex = 1;
            // 
            // m_wmdControlPanelHtmlLeft
            // 
            this.m_wmdControlPanelHtmlLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wmdControlPanelHtmlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wmdControlPanelHtmlLeft.HTML = resources.GetString("m_wmdControlPanelHtmlLeft.HTML");
            this.m_wmdControlPanelHtmlLeft.IsDirty = false;
            this.m_wmdControlPanelHtmlLeft.Location = new System.Drawing.Point(0, 22);
            this.m_wmdControlPanelHtmlLeft.Name = "m_wmdControlPanelHtmlLeft";
            this.m_wmdControlPanelHtmlLeft.PreviewMode = JalreRia.HtmlDisclaimerView.Design;
            this.m_wmdControlPanelHtmlLeft.Size = new System.Drawing.Size(224, 389);
            this.m_wmdControlPanelHtmlLeft.TabIndex = 3;
            // 
            // m_wndLeftInfoPanel
            // 
            this.m_wndLeftInfoPanel.BackColor = System.Drawing.Color.Gray;
            this.m_wndLeftInfoPanel.Controls.Add(this.m_wndLabelTitleLeft);
            this.m_wndLeftInfoPanel.Controls.Add(this.m_wndLeftPanelCloseButton);
            this.m_wndLeftInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndLeftInfoPanel.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.m_wndLeftInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_wndLeftInfoPanel.Name = "m_wndLeftInfoPanel";
            this.m_wndLeftInfoPanel.Size = new System.Drawing.Size(224, 22);
            this.m_wndLeftInfoPanel.TabIndex = 2;
            this.m_wndLeftInfoPanel.Text = "Left signature";
            // 
            // m_wndLabelTitleLeft
            // 
            this.m_wndLabelTitleLeft.AutoSize = true;
            this.m_wndLabelTitleLeft.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleLeft.Location = new System.Drawing.Point(3, 4);
            this.m_wndLabelTitleLeft.Name = "label1";
            this.m_wndLabelTitleLeft.Size = new System.Drawing.Size(74, 13);
            this.m_wndLabelTitleLeft.TabIndex = 1;
            this.m_wndLabelTitleLeft.Text = "Left signature";
            this.m_wndLabelTitleLeft.Font = System.Drawing.SystemFonts.MessageBoxFont;
            // 
            // m_wndLeftPanelCloseButton
            // 
            this.m_wndLeftPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndLeftPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndLeftPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndLeftPanelCloseButton.Image = global::JalreRia.Properties.Resources.CloseButton_16x16;
            this.m_wndLeftPanelCloseButton.Location = new System.Drawing.Point(206, 1);
            this.m_wndLeftPanelCloseButton.Name = "m_wndLeftPanelCloseButton";
            this.m_wndLeftPanelCloseButton.Size = new System.Drawing.Size(18, 20);
            this.m_wndLeftPanelCloseButton.TabIndex = 0;
            this.m_wndLeftPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndLeftPanelCloseButton.Click += new System.EventHandler(this.m_wndLeftSignatureCloseButton_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.m_wmdControlPanelHtmlRight);
            this.splitContainer2.Panel2.Controls.Add(this.m_wndRightInfoPanel);
            this.splitContainer2.Size = new System.Drawing.Size(495, 411);
            this.splitContainer2.SplitterDistance = 250;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.m_wmdControlPanelHtmlTop);
            this.splitContainer3.Panel1.Controls.Add(this.m_wndTopInfoPanel);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.m_wmdControlPanelHtmlBottom);
            this.splitContainer3.Panel2.Controls.Add(this.m_wndBottomInfoPanel);
            this.splitContainer3.Size = new System.Drawing.Size(250, 411);
            this.splitContainer3.SplitterDistance = 198;
            this.splitContainer3.TabIndex = 0;
            // 
            // m_wmdControlPanelHtmlTop
            // 
            this.m_wmdControlPanelHtmlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wmdControlPanelHtmlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wmdControlPanelHtmlTop.HTML = resources.GetString("m_wmdControlPanelHtmlTop.HTML");
            this.m_wmdControlPanelHtmlTop.IsDirty = false;
            this.m_wmdControlPanelHtmlTop.Location = new System.Drawing.Point(0, 22);
            this.m_wmdControlPanelHtmlTop.Name = "m_wmdControlPanelHtmlTop";
            this.m_wmdControlPanelHtmlTop.PreviewMode = JalreRia.HtmlDisclaimerView.Design;
            this.m_wmdControlPanelHtmlTop.Size = new System.Drawing.Size(250, 176);
            this.m_wmdControlPanelHtmlTop.TabIndex = 4;
            // 
            // m_wndTopInfoPanel
            // 
            this.m_wndTopInfoPanel.BackColor = System.Drawing.Color.Gray;
            this.m_wndTopInfoPanel.Controls.Add(this.m_wndLabelTitleTop);
            this.m_wndTopInfoPanel.Controls.Add(this.m_wndTopPanelCloseButton);
            this.m_wndTopInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndTopInfoPanel.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.m_wndTopInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_wndTopInfoPanel.Name = "m_wndTopInfoPanel";
            this.m_wndTopInfoPanel.Size = new System.Drawing.Size(250, 22);
            this.m_wndTopInfoPanel.TabIndex = 3;
            this.m_wndTopInfoPanel.Text = "Top signature";
            // 
            // m_wndTopPanelCloseButton
            // 
            this.m_wndTopPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndTopPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndTopPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndTopPanelCloseButton.Image = ((System.Drawing.Image)(resources.GetObject("m_wndTopPanelCloseButton.Image")));
            this.m_wndTopPanelCloseButton.Location = new System.Drawing.Point(232, 1);
            this.m_wndTopPanelCloseButton.Name = "m_wndTopPanelCloseButton";
            this.m_wndTopPanelCloseButton.Size = new System.Drawing.Size(18, 20);
            this.m_wndTopPanelCloseButton.TabIndex = 0;
            this.m_wndTopPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndTopPanelCloseButton.Click += new System.EventHandler(this.m_wndTopPanelCloseButton_Click);
            // 
            // m_wmdControlPanelHtmlBottom
            // 
            this.m_wmdControlPanelHtmlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.m_wmdControlPanelHtmlBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wmdControlPanelHtmlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wmdControlPanelHtmlBottom.HTML = resources.GetString("m_wmdControlPanelHtmlBottom.HTML");
            this.m_wmdControlPanelHtmlBottom.IsDirty = false;
            this.m_wmdControlPanelHtmlBottom.Location = new System.Drawing.Point(0, 22);
            this.m_wmdControlPanelHtmlBottom.Name = "m_wmdControlPanelHtmlBottom";
            this.m_wmdControlPanelHtmlBottom.PreviewMode = JalreRia.HtmlDisclaimerView.Design;
            this.m_wmdControlPanelHtmlBottom.Size = new System.Drawing.Size(250, 187);
            this.m_wmdControlPanelHtmlBottom.TabIndex = 4;
            // 
            // m_wndBottomInfoPanel
            // 
            this.m_wndBottomInfoPanel.BackColor = System.Drawing.Color.Gray;
            this.m_wndBottomInfoPanel.Controls.Add(this.m_wndLabelTitleBottom);
            this.m_wndBottomInfoPanel.Controls.Add(this.m_wndBottomPanelCloseButton);
            this.m_wndBottomInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndBottomInfoPanel.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.m_wndBottomInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_wndBottomInfoPanel.Name = "m_wndBottomInfoPanel";
            this.m_wndBottomInfoPanel.Size = new System.Drawing.Size(250, 22);
            this.m_wndBottomInfoPanel.TabIndex = 3;
            this.m_wndBottomInfoPanel.Text = "Bottom signature";
            // 
            // m_wndBottomPanelCloseButton
            // 
            this.m_wndBottomPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndBottomPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndBottomPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndBottomPanelCloseButton.Image = ((System.Drawing.Image)(resources.GetObject("m_wndBottomPanelCloseButton.Image")));
            this.m_wndBottomPanelCloseButton.Location = new System.Drawing.Point(232, 1);
            this.m_wndBottomPanelCloseButton.Name = "m_wndBottomPanelCloseButton";
            this.m_wndBottomPanelCloseButton.Size = new System.Drawing.Size(18, 20);
            this.m_wndBottomPanelCloseButton.TabIndex = 0;
            this.m_wndBottomPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndBottomPanelCloseButton.Click += new System.EventHandler(this.m_wndBottomPanelCloseButton_Click);
            // 
            // m_wmdControlPanelHtmlRight
            // 
            this.m_wmdControlPanelHtmlRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wmdControlPanelHtmlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wmdControlPanelHtmlRight.HTML = resources.GetString("m_wmdControlPanelHtmlRight.HTML");
            this.m_wmdControlPanelHtmlRight.IsDirty = false;
            this.m_wmdControlPanelHtmlRight.Location = new System.Drawing.Point(0, 22);
            this.m_wmdControlPanelHtmlRight.Name = "m_wmdControlPanelHtmlRight";
            this.m_wmdControlPanelHtmlRight.PreviewMode = JalreRia.HtmlDisclaimerView.Design;
            this.m_wmdControlPanelHtmlRight.Size = new System.Drawing.Size(241, 389);
            this.m_wmdControlPanelHtmlRight.TabIndex = 4;
            // 
            // m_wndRightInfoPanel
            // 
            this.m_wndRightInfoPanel.BackColor = System.Drawing.Color.Gray;
            this.m_wndRightInfoPanel.Controls.Add(this.m_wndLabelTitleRight);
            this.m_wndRightInfoPanel.Controls.Add(this.m_wndRightPanelCloseButton);
            this.m_wndRightInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndRightInfoPanel.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.m_wndRightInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_wndRightInfoPanel.Name = "m_wndRightInfoPanel";
            this.m_wndRightInfoPanel.Size = new System.Drawing.Size(241, 22);
            this.m_wndRightInfoPanel.TabIndex = 3;
            this.m_wndRightInfoPanel.Text = "Right signature";
            // 
            // m_wndRightPanelCloseButton
            // 
            this.m_wndRightPanelCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndRightPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndRightPanelCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndRightPanelCloseButton.Image = global::JalreRia.Properties.Resources.CloseButton_16x16;
            this.m_wndRightPanelCloseButton.Location = new System.Drawing.Point(223, 1);
            this.m_wndRightPanelCloseButton.Name = "m_wndRightPanelCloseButton";
            this.m_wndRightPanelCloseButton.Size = new System.Drawing.Size(18, 20);
            this.m_wndRightPanelCloseButton.TabIndex = 0;
            this.m_wndRightPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndRightPanelCloseButton.Click += new System.EventHandler(this.m_wndRightPanelCloseButton_Click);
            // 
            // m_wndLabelTitleTop
            // 
            this.m_wndLabelTitleTop.AutoSize = true;
            this.m_wndLabelTitleTop.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleTop.Location = new System.Drawing.Point(3, 4);
            this.m_wndLabelTitleTop.Name = "label2";
            this.m_wndLabelTitleTop.Size = new System.Drawing.Size(73, 13);
            this.m_wndLabelTitleTop.TabIndex = 1;
            this.m_wndLabelTitleTop.Text = "Top signature";
            this.m_wndLabelTitleTop.Font = System.Drawing.SystemFonts.MessageBoxFont;
            // 
            // m_wndLabelTitleRight
            // 
            this.m_wndLabelTitleRight.AutoSize = true;
            this.m_wndLabelTitleRight.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleRight.Location = new System.Drawing.Point(3, 4);
            this.m_wndLabelTitleRight.Name = "label3";
            this.m_wndLabelTitleRight.Size = new System.Drawing.Size(80, 13);
            this.m_wndLabelTitleRight.TabIndex = 1;
            this.m_wndLabelTitleRight.Text = "Right signature";
            this.m_wndLabelTitleRight.Font = System.Drawing.SystemFonts.MessageBoxFont;
            // 
            // m_wndLabelTitleBottom
            // 
            this.m_wndLabelTitleBottom.AutoSize = true;
            this.m_wndLabelTitleBottom.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelTitleBottom.Location = new System.Drawing.Point(3, 5);
            this.m_wndLabelTitleBottom.Name = "label4";
            this.m_wndLabelTitleBottom.Size = new System.Drawing.Size(89, 13);
            this.m_wndLabelTitleBottom.TabIndex = 1;
            this.m_wndLabelTitleBottom.Text = "Bottom signature";
            this.m_wndLabelTitleBottom.Font = System.Drawing.SystemFonts.MessageBoxFont;
            // 
            // CControlPanelDisclaimerHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CControlPanelDisclaimerHtml";
            this.Size = new System.Drawing.Size(723, 411);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.m_wndLeftInfoPanel.ResumeLayout(false);
            this.m_wndLeftInfoPanel.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.m_wndTopInfoPanel.ResumeLayout(false);
            this.m_wndTopInfoPanel.PerformLayout();
            this.m_wndBottomInfoPanel.ResumeLayout(false);
            this.m_wndBottomInfoPanel.PerformLayout();
            this.m_wndRightInfoPanel.ResumeLayout(false);
            this.m_wndRightInfoPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndLeftPanelCloseButton;
        private CControlPanelHtml m_wmdControlPanelHtmlLeft;
        private CControlPanelHtml m_wmdControlPanelHtmlRight;
        private System.Windows.Forms.Panel m_wndLeftInfoPanel;
        private System.Windows.Forms.Panel m_wndRightInfoPanel;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndRightPanelCloseButton;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Label m_wndLabelTitleLeft;
        private System.Windows.Forms.Label m_wndLabelTitleTop;
        private System.Windows.Forms.Label m_wndLabelTitleBottom;
        private System.Windows.Forms.Label m_wndLabelTitleRight;
        private CControlPanelHtml m_wmdControlPanelHtmlTop;
        private System.Windows.Forms.Panel m_wndTopInfoPanel;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndTopPanelCloseButton;
        private CControlPanelHtml m_wmdControlPanelHtmlBottom;
        private System.Windows.Forms.Panel m_wndBottomInfoPanel;
        private JalreRia.PropertiesPanel.CPropertiesPanelToggleButton m_wndBottomPanelCloseButton;
    }
}
