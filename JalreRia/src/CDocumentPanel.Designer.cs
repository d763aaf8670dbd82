namespace JalreRia
{
    partial class CDocumentPanel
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_editorPanel = new JalreRia.CEditorPanel();
            this.m_libraryPanel = new JalreRia.Library.CLibraryPanel();
            this.SuspendLayout();
            // 
            // m_editorPanel
            // 
            this.m_editorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editorPanel.Location = new System.Drawing.Point(0, 0);
            this.m_editorPanel.Name = "m_editorPanel";
            this.m_editorPanel.Size = new System.Drawing.Size(640, 480);
            this.m_editorPanel.TabIndex = 0;
            // 
            // m_libraryPanel
            // 
            this.m_libraryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_libraryPanel.Location = new System.Drawing.Point(0, 0);
            this.m_libraryPanel.Name = "m_libraryPanel";
            this.m_libraryPanel.Size = new System.Drawing.Size(640, 480);
            this.m_libraryPanel.TabIndex = 0;
            // 
            // CDocumentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_editorPanel);
            this.Controls.Add(this.m_libraryPanel);
            this.Name = "CDocumentPanel";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private JalreRia.CEditorPanel m_editorPanel;
        private JalreRia.Library.CLibraryPanel m_libraryPanel;
    }
}
