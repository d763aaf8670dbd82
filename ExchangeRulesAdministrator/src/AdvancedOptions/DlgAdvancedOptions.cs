/*
 * Embedded page for a disclaimer rule's advanced options: how the disclaimer is placed in replies
 * and forwards, phrases that suppress it, and whether later rules still run. SetData copies the
 * rule's values into fields and controls, the page's own controls and the two modal dialogs edit
 * them, and GetData writes them back to the same kind of rule. SetData has to run before the page
 * loads, because the Load handler and UpdateControlsState read Filters. UpdateControlsState
 * refreshes the enabled state, the phrase count and the insert-options text together.
 */
using System.Drawing;
using System.Windows.Forms;
using ExchangeRulesLib;
using ExchangeRulesSupport;

namespace ExchangeRulesAdministrator.AdvancedOptions
{
    public class DlgAdvancedOptions : UserControl, IEmbeddedDialog<CRuleDescDisclaimer>
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_wndPanelHeader;
        private System.Windows.Forms.Button m_wndButtonInsertOptions;
        private System.Windows.Forms.Button m_wndButtonConfigSuppressor;
        private System.Windows.Forms.CheckBox m_wndCheckUseSuppressor;
        private System.Windows.Forms.Label m_wndLabelPhrasesCount;
        private System.Windows.Forms.Label m_wndLabelInsertOptions;
        private System.Windows.Forms.Label m_wndLabelDefinePhrases;
        private System.Windows.Forms.Label m_wndLabelNumber;
        private System.Windows.Forms.CheckBox m_wndCheckBoxContinueProcessingAfterMe;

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
            this.m_wndLabelDefinePhrases = new System.Windows.Forms.Label();
            this.m_wndLabelNumber = new System.Windows.Forms.Label();
            this.m_wndPanelHeader = new System.Windows.Forms.Panel();
            this.m_wndButtonInsertOptions = new System.Windows.Forms.Button();
            this.m_wndButtonConfigSuppressor = new System.Windows.Forms.Button();
            this.m_wndCheckUseSuppressor = new System.Windows.Forms.CheckBox();
            this.m_wndLabelPhrasesCount = new System.Windows.Forms.Label();
            this.m_wndLabelInsertOptions = new System.Windows.Forms.Label();
            this.m_wndCheckBoxContinueProcessingAfterMe = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.PictureBox pictureBox3 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox2 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            this.m_wndPanelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Dock = System.Windows.Forms.DockStyle.Left;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Name = "label1";
            label1.Padding = new System.Windows.Forms.Padding(20, 15, 0, 0);
            label1.Size = new System.Drawing.Size(514, 95);
            label1.TabIndex = 0;
            label1.Text = "Define the advanced options for adding disclaimers to messages.";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = global::ExchangeRulesAdministrator.Properties.Resources.disclaimer_suppress_ico;
            pictureBox3.Location = new System.Drawing.Point(23, 252);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(50, 50);
            pictureBox3.TabIndex = 15;
            pictureBox3.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = global::ExchangeRulesAdministrator.Properties.Resources.edit_and_forward_options;
            pictureBox1.InitialImage = global::ExchangeRulesAdministrator.Properties.Resources.edit_and_forward_options;
            pictureBox1.Location = new System.Drawing.Point(24, 139);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(49, 50);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Image = global::ExchangeRulesAdministrator.Properties.Resources.edit_and_forward_options;
            pictureBox2.InitialImage = global::ExchangeRulesAdministrator.Properties.Resources.edit_and_forward_options;
            pictureBox2.Location = new System.Drawing.Point(520, 24);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(49, 50);
            pictureBox2.TabIndex = 15;
            pictureBox2.TabStop = false;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(92, 139);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(341, 35);
            label2.TabIndex = 16;
            label2.Text = "Decide where the disclaimer will be inserted while replying to and forwarding me" +
    "ssages.";
            // 
            // label4
            // 
            label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label4.Location = new System.Drawing.Point(21, 115);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(177, 13);
            label4.TabIndex = 19;
            label4.Text = "Replying and forwarding";
            // 
            // label5
            // 
            label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label5.Location = new System.Drawing.Point(21, 226);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(191, 16);
            label5.TabIndex = 20;
            label5.Text = "Suppressing disclaimers";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(92, 174);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(90, 13);
            label6.TabIndex = 21;
            label6.Text = "Selected options:";
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            label3.Location = new System.Drawing.Point(21, 339);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(191, 16);
            label3.TabIndex = 25;
            label3.Text = "Proceeding to next rules";
            // 
            // m_wndLabelDefinePhrases
            // 
            this.m_wndLabelDefinePhrases.Location = new System.Drawing.Point(92, 272);
            this.m_wndLabelDefinePhrases.Name = "m_wndLabelDefinePhrases";
            this.m_wndLabelDefinePhrases.Size = new System.Drawing.Size(341, 37);
            this.m_wndLabelDefinePhrases.TabIndex = 17;
            this.m_wndLabelDefinePhrases.Text = "Define phrases suppressing disclaimers. If the phrase is found in the message in" +
    " a defined location, the disclaimer will not be added.";
            // 
            // m_wndLabelNumber
            // 
            this.m_wndLabelNumber.AutoSize = true;
            this.m_wndLabelNumber.Location = new System.Drawing.Point(92, 309);
            this.m_wndLabelNumber.Name = "m_wndLabelNumber";
            this.m_wndLabelNumber.Size = new System.Drawing.Size(186, 13);
            this.m_wndLabelNumber.TabIndex = 22;
            this.m_wndLabelNumber.Text = "The total number of defined phrases:";
            // 
            // m_wndPanelHeader
            // 
            this.m_wndPanelHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_wndPanelHeader.Controls.Add(pictureBox2);
            this.m_wndPanelHeader.Controls.Add(label1);
            this.m_wndPanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_wndPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.m_wndPanelHeader.Name = "m_wndPanelHeader";
            this.m_wndPanelHeader.Size = new System.Drawing.Size(590, 95);
            this.m_wndPanelHeader.TabIndex = 11;
            // 
            // m_wndButtonInsertOptions
            // 
            this.m_wndButtonInsertOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_wndButtonInsertOptions.Location = new System.Drawing.Point(439, 139);
            this.m_wndButtonInsertOptions.Name = "m_wndButtonInsertOptions";
            this.m_wndButtonInsertOptions.Size = new System.Drawing.Size(80, 23);
            this.m_wndButtonInsertOptions.TabIndex = 1;
            this.m_wndButtonInsertOptions.Text = "&Configure...";
            this.m_wndButtonInsertOptions.UseVisualStyleBackColor = true;
            this.m_wndButtonInsertOptions.Click += new System.EventHandler(this.m_wndButtonInsertOptions_Click);
            // 
            // m_wndButtonConfigSuppressor
            // 
            this.m_wndButtonConfigSuppressor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_wndButtonConfigSuppressor.Location = new System.Drawing.Point(439, 252);
            this.m_wndButtonConfigSuppressor.Name = "m_wndButtonConfigSuppressor";
            this.m_wndButtonConfigSuppressor.Size = new System.Drawing.Size(80, 23);
            this.m_wndButtonConfigSuppressor.TabIndex = 3;
            this.m_wndButtonConfigSuppressor.Text = "Co&nfigure...";
            this.m_wndButtonConfigSuppressor.UseVisualStyleBackColor = true;
            this.m_wndButtonConfigSuppressor.Click += new System.EventHandler(this.m_wndButtonConfigSuppressor_Click);
            // 
            // m_wndCheckUseSuppressor
            // 
            this.m_wndCheckUseSuppressor.AutoSize = true;
            this.m_wndCheckUseSuppressor.Location = new System.Drawing.Point(95, 252);
            this.m_wndCheckUseSuppressor.Name = "m_wndCheckUseSuppressor";
            this.m_wndCheckUseSuppressor.Size = new System.Drawing.Size(180, 17);
            this.m_wndCheckUseSuppressor.TabIndex = 2;
            this.m_wndCheckUseSuppressor.Text = "&Activate suppressing disclaimers";
            this.m_wndCheckUseSuppressor.UseVisualStyleBackColor = true;
            this.m_wndCheckUseSuppressor.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
            // 
            // m_wndLabelPhrasesCount
            // 
            this.m_wndLabelPhrasesCount.AutoSize = true;
            this.m_wndLabelPhrasesCount.Location = new System.Drawing.Point(294, 309);
            this.m_wndLabelPhrasesCount.Name = "m_wndLabelPhrasesCount";
            this.m_wndLabelPhrasesCount.Size = new System.Drawing.Size(17, 13);
            this.m_wndLabelPhrasesCount.TabIndex = 23;
            this.m_wndLabelPhrasesCount.Text = "??";
            // 
            // m_wndLabelInsertOptions
            // 
            this.m_wndLabelInsertOptions.Location = new System.Drawing.Point(92, 187);
            this.m_wndLabelInsertOptions.Name = "m_wndLabelInsertOptions";
            this.m_wndLabelInsertOptions.Size = new System.Drawing.Size(341, 29);
            this.m_wndLabelInsertOptions.TabIndex = 24;
            this.m_wndLabelInsertOptions.Text = "XXXXXX\r\nXXXXXX";
            // 
            // m_wndCheckBoxContinueProcessingAfterMe
            // 
            this.m_wndCheckBoxContinueProcessingAfterMe.AutoSize = true;
            this.m_wndCheckBoxContinueProcessingAfterMe.Location = new System.Drawing.Point(95, 363);
            this.m_wndCheckBoxContinueProcessingAfterMe.Name = "m_wndCheckBoxContinueProcessingAfterMe";
            this.m_wndCheckBoxContinueProcessingAfterMe.Size = new System.Drawing.Size(326, 17);
            this.m_wndCheckBoxContinueProcessingAfterMe.TabIndex = 26;
            this.m_wndCheckBoxContinueProcessingAfterMe.Text = "Stop processing more rules if the current rule has been applied";
            this.m_wndCheckBoxContinueProcessingAfterMe.UseVisualStyleBackColor = true;
            // 
            // DlgAdvancedOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_wndCheckBoxContinueProcessingAfterMe);
            this.Controls.Add(label3);
            this.Controls.Add(this.m_wndLabelInsertOptions);
            this.Controls.Add(this.m_wndLabelPhrasesCount);
            this.Controls.Add(this.m_wndLabelNumber);
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.m_wndCheckUseSuppressor);
            this.Controls.Add(this.m_wndLabelDefinePhrases);
            this.Controls.Add(label2);
            this.Controls.Add(pictureBox3);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.m_wndButtonConfigSuppressor);
            this.Controls.Add(this.m_wndButtonInsertOptions);
            this.Controls.Add(this.m_wndPanelHeader);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "DlgAdvancedOptions";
            this.Size = new System.Drawing.Size(590, 403);
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            this.m_wndPanelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Suppressing-phrase collection taken from the rule in SetData; replaced by the collection
        /// from DlgSuppressingOptions only when that dialog closes with OK.
        /// </summary>
        public ContentFilterCollection Filters { get; private set; }

        public DlgAdvancedOptions()
        {
            InitializeComponent();
        }

        #region IEmbeddedDialog<CRuleDescDisclaimer> Members

        /// <summary>
        /// rulesContainer is not used here. The checkbox is inverted because its caption asks to
        /// stop processing, so ContinueProcessingAfterMe = true leaves it unchecked.
        /// </summary>
        public void SetData(CRuleDescDisclaimer rule, CRuleDescContainer rulesContainer)
        {
            m_insertOption = rule.DisclaimerInsertOptions;
            m_doNotInsertIfExists = rule.DontAddIfExists;
            
            Filters = rule.ContentFilter;
            m_wndCheckUseSuppressor.Checked = rule.ContentFilter.Enabled;
            m_wndCheckBoxContinueProcessingAfterMe.Checked = !rule.ContinueProcessingAfterMe;
        }

        public void GetData(CRuleDescDisclaimer rule)
        {
            rule.DisclaimerInsertOptions = m_insertOption;
            rule.DontAddIfExists = m_doNotInsertIfExists;
            // Inverted back, matching SetData.
            rule.ContinueProcessingAfterMe = !m_wndCheckBoxContinueProcessingAfterMe.Checked;

            // Enabled is written onto the collection itself before it is handed back to the rule.
            Filters.Enabled = m_wndCheckUseSuppressor.Checked;
            rule.ContentFilter = Filters;
        }

        public bool ValidateData(EnumEmbeddedDialogValidationType type)
        {
            // An empty phrase list cannot suppress anything, so the option is switched off. If the
            // box was checked, this fires CheckedChanged and refreshes the controls. The method
            // never rejects the data.
            if (Filters.Count == 0)
                m_wndCheckUseSuppressor.Checked = false;

            return true;
        }

        public void OnSetFocus()
        {
        }

        #endregion

        private void This_Load(object sender, System.EventArgs e)
        {
            // Also replaces the "XXXXXX" and "??" placeholder texts through UpdateControlsState.
            m_wndCheckUseSuppressor.Checked = Filters.Enabled;

            UpdateControlsState(null, null);
        }

        private void m_wndButtonInsertOptions_Click(object sender, System.EventArgs e)
        {
            DlgInsertOptions dlg = new DlgInsertOptions(m_insertOption, m_doNotInsertIfExists);

            // Cancel leaves both stored values unchanged.
            if (DialogResult.OK != dlg.ShowDialog(this))
                return;

            m_doNotInsertIfExists = dlg.DoNotInsertIfExists;
            m_insertOption = dlg.InsertOption;

            UpdateInsertOptionsLabelText();
        }

        private void m_wndButtonConfigSuppressor_Click(object sender, System.EventArgs e)
        {
            DlgSuppressingOptions dlg = new DlgSuppressingOptions(Filters);
            if (DialogResult.OK != dlg.ShowDialog(this))
                return;

            // Example: if every phrase is removed, Count is 0 and the checkbox is cleared. Setting
            // Checked to false when it is already false raises no CheckedChanged, so the explicit
            // call below is what updates the count label.
            Filters = dlg.Filters;           
            
            if (Filters.Count == 0)
                m_wndCheckUseSuppressor.Checked = false;

            UpdateControlsState(null, null);
        }

        /// <summary>
        /// Also the CheckedChanged handler; this method and the two direct callers pass null
        /// arguments, which are never read.
        /// </summary>
        private void UpdateControlsState(object sender, System.EventArgs e)
        {
            bool enbl = m_wndCheckUseSuppressor.Checked;

            m_wndButtonConfigSuppressor.Enabled = enbl;
            m_wndLabelDefinePhrases.Enabled = enbl;
            m_wndLabelNumber.Enabled = enbl;
            m_wndLabelPhrasesCount.Enabled = enbl;

            m_wndLabelPhrasesCount.Text = Filters.Count.ToString();

            UpdateInsertOptionsLabelText();
        }

        /// <summary>
        /// Working copies edited by DlgInsertOptions; they reach the rule only through GetData.
        /// </summary>
        private EnumInsertOption m_insertOption;
        private bool m_doNotInsertIfExists;

        private void UpdateInsertOptionsLabelText()
        {
            string s = "";
            // Any value other than kInsertUnderResponse produces the bottom-of-message text.
            if (m_insertOption == EnumInsertOption.kInsertUnderResponse)
            {
                if (m_doNotInsertIfExists)
                    s = "Insert disclaimer directly under the response text unless the message already contains the disclaimer.";
                else
                    s = "Insert disclaimer directly under the response text.";
            }
            else
            {
                if (m_doNotInsertIfExists)
                    s = "Insert the disclaimer at the bottom of the message unless the message already contains the disclaimer.";
                else
                    s = "Insert the disclaimer at the bottom of the message.";
            }

            m_wndLabelInsertOptions.Text = s;
        }
    }
}
