namespace JalreRia.PropertiesPanel
{
    partial class CPropertiesPanel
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
            this.m_wndPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_wndTopPanel = new System.Windows.Forms.Panel();
            this.m_wndLabelProperties = new System.Windows.Forms.Label();
            this.m_wndButton = new CPropertiesPanelToggleButton();
            this.m_wndTopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_wndPropertyGrid
            // 
            this.m_wndPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPropertyGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndPropertyGrid.Location = new System.Drawing.Point(0, 25);
            this.m_wndPropertyGrid.Name = "m_wndPropertyGrid";
            this.m_wndPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.m_wndPropertyGrid.Size = new System.Drawing.Size(330, 364);
            this.m_wndPropertyGrid.TabIndex = 0;
            this.m_wndPropertyGrid.ToolbarVisible = false;
            // 
            // m_wndTopPanel
            // 
            this.m_wndTopPanel.BackColor = System.Drawing.Color.Gray;
            this.m_wndTopPanel.Controls.Add(this.m_wndLabelProperties);
            this.m_wndTopPanel.Controls.Add(this.m_wndButton);
            this.m_wndTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndTopPanel.Location = new System.Drawing.Point(0, 0);
            this.m_wndTopPanel.Name = "m_wndTopPanel";
            this.m_wndTopPanel.Size = new System.Drawing.Size(330, 25);
            this.m_wndTopPanel.TabIndex = 1;
            this.m_wndTopPanel.Paint += new System.Windows.Forms.PaintEventHandler(OnTopPanel_Paint);
            // 
            // m_wndLabelProperties
            // 
            this.m_wndLabelProperties.AutoSize = true;
            this.m_wndLabelProperties.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_wndLabelProperties.ForeColor = System.Drawing.Color.White;
            this.m_wndLabelProperties.Location = new System.Drawing.Point(3, 6);
            this.m_wndLabelProperties.Name = "m_wndLabelProperties";
            this.m_wndLabelProperties.Size = new System.Drawing.Size(60, 15);
            this.m_wndLabelProperties.TabIndex = 1;
            this.m_wndLabelProperties.Text = "Properties";
            // 
            // m_wndButton
            // 
            this.m_wndButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_wndButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.m_wndButton.FlatAppearance.BorderSize = 0;
            this.m_wndButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButton.Location = new System.Drawing.Point(304, 1);
            this.m_wndButton.Name = "m_wndButton";
            this.m_wndButton.Size = new System.Drawing.Size(23, 23);
            this.m_wndButton.TabIndex = 0;
            this.m_wndButton.TabStop = false;
            this.m_wndButton.UseVisualStyleBackColor = true;
            this.m_wndButton.Click += new System.EventHandler(OnButton_Click);
            // 
            // CPropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.Controls.Add(this.m_wndPropertyGrid);
            this.Controls.Add(this.m_wndTopPanel);
            this.Name = "CPropertiesPanel";
            this.Size = new System.Drawing.Size(330, 389);
            this.m_wndTopPanel.ResumeLayout(false);
            this.m_wndTopPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.PropertyGrid m_wndPropertyGrid;
        private System.Windows.Forms.Panel m_wndTopPanel;
        private CPropertiesPanelToggleButton m_wndButton;
        private System.Windows.Forms.Label m_wndLabelProperties;
    }
}
