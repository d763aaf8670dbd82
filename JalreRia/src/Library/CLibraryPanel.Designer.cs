namespace JalreRia.Library
{
    partial class CLibraryPanel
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
            this.m_wndLibraryControl = new CControlPanelLibrary();
            this.SuspendLayout();
            // 
            // m_wndLibraryControl
            // 
            this.m_wndLibraryControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndLibraryControl.Location = new System.Drawing.Point(0, 0);
            this.m_wndLibraryControl.Name = "m_wndLibraryControl";
            this.m_wndLibraryControl.Size = new System.Drawing.Size(643, 208);
            this.m_wndLibraryControl.TabIndex = 0;
            // 
            // CLibraryPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_wndLibraryControl);
            this.Name = "CLibraryPanel";
            this.Size = new System.Drawing.Size(643, 208);
            this.ResumeLayout(false);
        }

        #endregion

        private CControlPanelLibrary m_wndLibraryControl;
    }
}
