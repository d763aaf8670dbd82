namespace ExchangeRulesAdministrator.AdvancedOptions
{
    partial class DlgSuppressingOptions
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_wndButtonAddCriteria = new System.Windows.Forms.Button();
            this.m_wndButtonEditCriteria = new System.Windows.Forms.Button();
            this.m_wndButtonRemoveCriteria = new System.Windows.Forms.Button();
            this.m_wndButtonOk = new System.Windows.Forms.Button();
            this.m_wndButtonCacnel = new System.Windows.Forms.Button();
            this.m_wndListCriteria = new System.Windows.Forms.ListView();
            System.Windows.Forms.ColumnHeader Clm_wndButtonAddCriteria;
            System.Windows.Forms.ColumnHeader Phrase;
            System.Windows.Forms.ColumnHeader SearchIn;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.PictureBox pictureBox1;
            System.Windows.Forms.PictureBox pictureBox3;
            this.m_wndButtonHelp = new System.Windows.Forms.Button();
            this.m_wndTooltipButtonHelp = new System.Windows.Forms.ToolTip(this.components);
            Clm_wndButtonAddCriteria = new System.Windows.Forms.ColumnHeader();
            Phrase = new System.Windows.Forms.ColumnHeader();
            SearchIn = new System.Windows.Forms.ColumnHeader();
            label2 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            label2.BackColor = System.Drawing.Color.White;
            label2.Location = new System.Drawing.Point(12, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(410, 34);
            label2.TabIndex = 28;
            label2.Text = "The application saves diagnostic data in log files. These can be used when the ap" +
                "plication malfunctions.";
            // 
            // label5
            // 
            label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label5.Location = new System.Drawing.Point(-3, 66);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(507, 2);
            label5.TabIndex = 30;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 90);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(120, 13);
            label1.TabIndex = 1;
            label1.Text = "Con&tent Filter Criteries:";
            // 
            // label3
            // 
            label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label3.Location = new System.Drawing.Point(12, 299);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(474, 2);
            label3.TabIndex = 32;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.White;
            pictureBox1.Location = new System.Drawing.Point(-3, -3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(507, 70);
            pictureBox1.TabIndex = 26;
            pictureBox1.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.BackColor = System.Drawing.Color.White;
            pictureBox3.Image = global::ExchangeRulesAdministrator.Properties.Resources.disclaimer_suppress_ico;
            pictureBox3.Location = new System.Drawing.Point(428, 9);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(50, 50);
            pictureBox3.TabIndex = 33;
            pictureBox3.TabStop = false;
            // 
            // Clm_wndButtonAddCriteria
            // 
            Clm_wndButtonAddCriteria.Text = "Phrase";
            Clm_wndButtonAddCriteria.Width = 126;
            // 
            // Phrase
            // 
            Phrase.Text = "Search In";
            Phrase.Width = 140;
            // 
            // SearchIn
            // 
            SearchIn.Text = "Remove Phrase";
            SearchIn.Width = 92;
            // 
            // m_wndButtonAddCriteria
            // 
            this.m_wndButtonAddCriteria.Location = new System.Drawing.Point(411, 106);
            this.m_wndButtonAddCriteria.Name = "m_wndButtonAddCriteria";
            this.m_wndButtonAddCriteria.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonAddCriteria.TabIndex = 3;
            this.m_wndButtonAddCriteria.Text = "&Add...";
            this.m_wndButtonAddCriteria.UseVisualStyleBackColor = true;
            this.m_wndButtonAddCriteria.Click += new System.EventHandler(this.m_wndButtonAddCriteria_Click);
            // 
            // m_wndButtonEditCriteria
            // 
            this.m_wndButtonEditCriteria.Location = new System.Drawing.Point(411, 135);
            this.m_wndButtonEditCriteria.Name = "m_wndButtonEditCriteria";
            this.m_wndButtonEditCriteria.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonEditCriteria.TabIndex = 4;
            this.m_wndButtonEditCriteria.Text = "&Edit...";
            this.m_wndButtonEditCriteria.UseVisualStyleBackColor = true;
            this.m_wndButtonEditCriteria.Click += new System.EventHandler(this.m_wndButtonEditCriteria_Click);
            // 
            // m_wndButtonRemoveCriteria
            // 
            this.m_wndButtonRemoveCriteria.Location = new System.Drawing.Point(411, 164);
            this.m_wndButtonRemoveCriteria.Name = "m_wndButtonRemoveCriteria";
            this.m_wndButtonRemoveCriteria.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonRemoveCriteria.TabIndex = 5;
            this.m_wndButtonRemoveCriteria.Text = "&Remove";
            this.m_wndButtonRemoveCriteria.UseVisualStyleBackColor = true;
            this.m_wndButtonRemoveCriteria.Click += new System.EventHandler(this.m_wndButtonRemoveCriteria_Click);
            // 
            // m_wndButtonOk
            // 
            this.m_wndButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndButtonOk.Location = new System.Drawing.Point(330, 312);
            this.m_wndButtonOk.Name = "m_wndButtonOk";
            this.m_wndButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonOk.TabIndex = 6;
            this.m_wndButtonOk.Text = "OK";
            this.m_wndButtonOk.UseVisualStyleBackColor = true;
            // 
            // m_wndButtonCacnel
            // 
            this.m_wndButtonCacnel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCacnel.Location = new System.Drawing.Point(411, 312);
            this.m_wndButtonCacnel.Name = "m_wndButtonCacnel";
            this.m_wndButtonCacnel.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonCacnel.TabIndex = 7;
            this.m_wndButtonCacnel.Text = "Cancel";
            this.m_wndButtonCacnel.UseVisualStyleBackColor = true;
            // 
            // m_wndListCriteria
            // 
            this.m_wndListCriteria.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            Clm_wndButtonAddCriteria,
            Phrase,
            SearchIn});
            this.m_wndListCriteria.FullRowSelect = true;
            this.m_wndListCriteria.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_wndListCriteria.HideSelection = false;
            this.m_wndListCriteria.Location = new System.Drawing.Point(12, 106);
            this.m_wndListCriteria.MultiSelect = false;
            this.m_wndListCriteria.Name = "m_wndListCriteria";
            this.m_wndListCriteria.Size = new System.Drawing.Size(386, 177);
            this.m_wndListCriteria.TabIndex = 2;
            this.m_wndListCriteria.UseCompatibleStateImageBehavior = false;
            this.m_wndListCriteria.View = System.Windows.Forms.View.Details;
            this.m_wndListCriteria.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_wndListCriteria_MouseDoubleClick);
            this.m_wndListCriteria.SelectedIndexChanged += new System.EventHandler(this.UpdateControlsState);
            // 
            // m_wndButtonHelp
            // 
            this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
            this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButtonHelp.Image = global::ExchangeRulesAdministrator.Properties.Resources.HelpIcon_16x16;
            this.m_wndButtonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndButtonHelp.Location = new System.Drawing.Point(12, 312);
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.Size = new System.Drawing.Size(54, 28);
            this.m_wndButtonHelp.TabIndex = 34;
            this.m_wndButtonHelp.Text = "Help";
            this.m_wndButtonHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndButtonHelp.UseVisualStyleBackColor = true;
            this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.m_wndButtonHelp_MouseLeave);
            this.m_wndButtonHelp.Click += new System.EventHandler(this.m_wndButtonHelp_Click);
            this.m_wndButtonHelp.MouseEnter += new System.EventHandler(this.m_wndButtonHelp_MouseEnter);
            // 
            // DlgSuppressingOptions
            // 
            this.AcceptButton = this.m_wndButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_wndButtonCacnel;
            this.ClientSize = new System.Drawing.Size(498, 347);
            this.Controls.Add(this.m_wndButtonHelp);
            this.Controls.Add(pictureBox3);
            this.Controls.Add(label3);
            this.Controls.Add(label1);
            this.Controls.Add(label5);
            this.Controls.Add(label2);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.m_wndListCriteria);
            this.Controls.Add(this.m_wndButtonCacnel);
            this.Controls.Add(this.m_wndButtonOk);
            this.Controls.Add(this.m_wndButtonRemoveCriteria);
            this.Controls.Add(this.m_wndButtonEditCriteria);
            this.Controls.Add(this.m_wndButtonAddCriteria);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSuppressingOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suppressing Disclaimers";
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_wndButtonAddCriteria;
        private System.Windows.Forms.Button m_wndButtonEditCriteria;
        private System.Windows.Forms.Button m_wndButtonRemoveCriteria;
        private System.Windows.Forms.Button m_wndButtonOk;
        private System.Windows.Forms.Button m_wndButtonCacnel;
        private System.Windows.Forms.ListView m_wndListCriteria;
        private System.Windows.Forms.Button m_wndButtonHelp;
        private System.Windows.Forms.ToolTip m_wndTooltipButtonHelp;
    }
}
