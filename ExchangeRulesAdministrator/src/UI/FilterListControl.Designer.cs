namespace ExchangeRulesAdministrator.UI
{
    partial class FilterListControl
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
            this.components = new System.ComponentModel.Container();
            this.m_wndList = new System.Windows.Forms.ListView();
            this.m_wndButtonAdd = new System.Windows.Forms.Button();
            this.m_wndButtonRemove = new System.Windows.Forms.Button();
            this.m_wndButtonEdit = new System.Windows.Forms.Button();
            this.m_menuPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            System.Windows.Forms.ColumnHeader columnHeaderOptions = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // columnHeaderOptions
            // 
            columnHeaderOptions.Text = "";
            columnHeaderOptions.Width = 385;
            // 
            // m_wndList
            // 
            this.m_wndList.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeaderOptions});
            this.m_wndList.FullRowSelect = true;
            this.m_wndList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_wndList.HideSelection = false;
            this.m_wndList.Location = new System.Drawing.Point(3, 3);
            this.m_wndList.MultiSelect = false;
            this.m_wndList.Name = "m_wndList";
            this.m_wndList.Size = new System.Drawing.Size(405, 80);
            this.m_wndList.TabIndex = 0;
            this.m_wndList.UseCompatibleStateImageBehavior = false;
            this.m_wndList.View = System.Windows.Forms.View.Details;
            this.m_wndList.SelectedIndexChanged += new System.EventHandler(this.UpdateControlsState);
            this.m_wndList.DoubleClick += new System.EventHandler(this.m_wndButtonEdit_OnClick);
            // 
            // m_wndButtonAdd
            // 
            this.m_wndButtonAdd.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_wndButtonAdd.Image = global::ExchangeRulesAdministrator.Properties.Resources.BlackArrowRight;
            this.m_wndButtonAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndButtonAdd.Location = new System.Drawing.Point(414, 3);
            this.m_wndButtonAdd.Name = "m_wndButtonAdd";
            this.m_wndButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonAdd.TabIndex = 1;
            this.m_wndButtonAdd.Text = "Add  ";
            this.m_wndButtonAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndButtonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.m_wndButtonAdd.UseVisualStyleBackColor = true;
            this.m_wndButtonAdd.Click += new System.EventHandler(this.m_wndButtonAdd_OnClick);
            // 
            // m_wndButtonRemove
            // 
            this.m_wndButtonRemove.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_wndButtonRemove.Location = new System.Drawing.Point(414, 32);
            this.m_wndButtonRemove.Name = "m_wndButtonRemove";
            this.m_wndButtonRemove.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonRemove.TabIndex = 2;
            this.m_wndButtonRemove.Text = "Remove";
            this.m_wndButtonRemove.UseVisualStyleBackColor = true;
            this.m_wndButtonRemove.Click += new System.EventHandler(this.m_wndButtonRemove_OnClick);
            // 
            // m_wndButtonEdit
            // 
            this.m_wndButtonEdit.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_wndButtonEdit.Location = new System.Drawing.Point(414, 60);
            this.m_wndButtonEdit.Name = "m_wndButtonEdit";
            this.m_wndButtonEdit.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonEdit.TabIndex = 3;
            this.m_wndButtonEdit.Text = "Edit...";
            this.m_wndButtonEdit.UseVisualStyleBackColor = true;
            this.m_wndButtonEdit.Click += new System.EventHandler(this.m_wndButtonEdit_OnClick);
            // 
            // m_menuPopup
            // 
            this.m_menuPopup.Name = "m_menuPopup";
            this.m_menuPopup.Size = new System.Drawing.Size(61, 4);
            this.m_menuPopup.Click += new System.EventHandler(this.m_wndMenuAddFilter_OnClick);
            // 
            // FilterListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_wndButtonEdit);
            this.Controls.Add(this.m_wndButtonRemove);
            this.Controls.Add(this.m_wndButtonAdd);
            this.Controls.Add(this.m_wndList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.Name = "FilterListControl";
            this.Size = new System.Drawing.Size(492, 86);
            this.Load += new System.EventHandler(this.This_OnLoad);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView m_wndList;
        private System.Windows.Forms.Button m_wndButtonRemove;
        private System.Windows.Forms.Button m_wndButtonEdit;
        private System.Windows.Forms.ContextMenuStrip m_menuPopup;
        private System.Windows.Forms.Button m_wndButtonAdd;
    }
}
