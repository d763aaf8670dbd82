namespace ExchangeRulesAdministrator
{
    partial class DlgUserFilterAdProperty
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.ColumnHeader columnHeader1;
            System.Windows.Forms.ColumnHeader columnHeader2;
            System.Windows.Forms.ColumnHeader columnHeader3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgUserFilterAdProperty));
            this.m_wndButtonRemove = new System.Windows.Forms.Button();
            this.m_wndButtonAdd = new System.Windows.Forms.Button();
            this.m_wndButtonOK = new System.Windows.Forms.Button();
            this.m_wndButtonCancel = new System.Windows.Forms.Button();
            this.m_wndComboProperties = new System.Windows.Forms.ComboBox();
            this.m_wndComboCondition = new System.Windows.Forms.ComboBox();
            this.m_wndListFields = new System.Windows.Forms.ListView();
            this.m_wndRadioAllConditions = new System.Windows.Forms.RadioButton();
            this.m_wndRadioOneCondition = new System.Windows.Forms.RadioButton();
            this.m_wndTextBoxValue = new System.Windows.Forms.TextBox();
            this.m_wndButtonHelp = new System.Windows.Forms.Button();
            this.m_wndLinkFilterWillNotWork = new System.Windows.Forms.LinkLabel();
            this.m_wndButtonHelpTooltip = new System.Windows.Forms.ToolTip(this.components);
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 198);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(82, 13);
            label1.TabIndex = 5;
            label1.Text = "Use the filter if:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(111, 13);
            label2.TabIndex = 12;
            label2.Text = "Active Directory field:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(142, 9);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 13);
            label3.TabIndex = 14;
            label3.Text = "Condition:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(240, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(37, 13);
            label4.TabIndex = 0;
            label4.Text = "Value:";
            // 
            // label5
            // 
            label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label5.Location = new System.Drawing.Point(12, 270);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(469, 2);
            label5.TabIndex = 9;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "AD field";
            columnHeader1.Width = 121;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Condition";
            columnHeader2.Width = 106;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Value";
            columnHeader3.Width = 220;
            // 
            // m_wndButtonRemove
            // 
            this.m_wndButtonRemove.Location = new System.Drawing.Point(401, 193);
            this.m_wndButtonRemove.Name = "m_wndButtonRemove";
            this.m_wndButtonRemove.Size = new System.Drawing.Size(80, 23);
            this.m_wndButtonRemove.TabIndex = 6;
            this.m_wndButtonRemove.Text = "Remove";
            this.m_wndButtonRemove.UseVisualStyleBackColor = true;
            this.m_wndButtonRemove.Click += new System.EventHandler(this.m_wndButtonRemove_OnClick);
            // 
            // m_wndButtonAdd
            // 
            this.m_wndButtonAdd.Location = new System.Drawing.Point(401, 52);
            this.m_wndButtonAdd.Name = "m_wndButtonAdd";
            this.m_wndButtonAdd.Size = new System.Drawing.Size(80, 23);
            this.m_wndButtonAdd.TabIndex = 4;
            this.m_wndButtonAdd.Text = "Add to list";
            this.m_wndButtonAdd.UseVisualStyleBackColor = true;
            this.m_wndButtonAdd.Click += new System.EventHandler(this.m_wndButtonAdd_OnClick);
            // 
            // m_wndButtonOK
            // 
            this.m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndButtonOK.Location = new System.Drawing.Point(327, 282);
            this.m_wndButtonOK.Name = "m_wndButtonOK";
            this.m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonOK.TabIndex = 10;
            this.m_wndButtonOK.Text = "OK";
            this.m_wndButtonOK.UseVisualStyleBackColor = true;
            this.m_wndButtonOK.Click += new System.EventHandler(this.m_wndButtonOK_OnClick);
            // 
            // m_wndButtonCancel
            // 
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCancel.Location = new System.Drawing.Point(408, 282);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonCancel.TabIndex = 11;
            this.m_wndButtonCancel.Text = "Cancel";
            this.m_wndButtonCancel.UseVisualStyleBackColor = true;
            // 
            // m_wndComboProperties
            // 
            this.m_wndComboProperties.DropDownHeight = 200;
            this.m_wndComboProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndComboProperties.FormattingEnabled = true;
            this.m_wndComboProperties.IntegralHeight = false;
            this.m_wndComboProperties.Location = new System.Drawing.Point(12, 25);
            this.m_wndComboProperties.Name = "m_wndComboProperties";
            this.m_wndComboProperties.Size = new System.Drawing.Size(121, 21);
            this.m_wndComboProperties.Sorted = true;
            this.m_wndComboProperties.TabIndex = 1;
            // 
            // m_wndComboCondition
            // 
            this.m_wndComboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndComboCondition.FormattingEnabled = true;
            this.m_wndComboCondition.Items.AddRange(new object[] {
            "contains",
            "equals"});
            this.m_wndComboCondition.Location = new System.Drawing.Point(141, 25);
            this.m_wndComboCondition.Name = "m_wndComboCondition";
            this.m_wndComboCondition.Size = new System.Drawing.Size(96, 21);
            this.m_wndComboCondition.TabIndex = 2;
            // 
            // m_wndListFields
            // 
            this.m_wndListFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3});
            this.m_wndListFields.FullRowSelect = true;
            this.m_wndListFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_wndListFields.HideSelection = false;
            this.m_wndListFields.Location = new System.Drawing.Point(12, 89);
            this.m_wndListFields.MultiSelect = false;
            this.m_wndListFields.Name = "m_wndListFields";
            this.m_wndListFields.Size = new System.Drawing.Size(471, 98);
            this.m_wndListFields.TabIndex = 5;
            this.m_wndListFields.UseCompatibleStateImageBehavior = false;
            this.m_wndListFields.View = System.Windows.Forms.View.Details;
            this.m_wndListFields.SelectedIndexChanged += new System.EventHandler(this.UpdateControlsState);
            this.m_wndListFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_wndListFields_KeyDown);
            // 
            // m_wndRadioAllConditions
            // 
            this.m_wndRadioAllConditions.AutoSize = true;
            this.m_wndRadioAllConditions.Location = new System.Drawing.Point(17, 232);
            this.m_wndRadioAllConditions.Name = "m_wndRadioAllConditions";
            this.m_wndRadioAllConditions.Size = new System.Drawing.Size(126, 17);
            this.m_wndRadioAllConditions.TabIndex = 8;
            this.m_wndRadioAllConditions.Text = "all &conditions are met";
            this.m_wndRadioAllConditions.UseVisualStyleBackColor = true;
            this.m_wndRadioAllConditions.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
            // 
            // m_wndRadioOneCondition
            // 
            this.m_wndRadioOneCondition.AutoSize = true;
            this.m_wndRadioOneCondition.Location = new System.Drawing.Point(17, 214);
            this.m_wndRadioOneCondition.Name = "m_wndRadioOneCondition";
            this.m_wndRadioOneCondition.Size = new System.Drawing.Size(190, 17);
            this.m_wndRadioOneCondition.TabIndex = 7;
            this.m_wndRadioOneCondition.Text = "o&ne of the conditions above is met";
            this.m_wndRadioOneCondition.UseVisualStyleBackColor = true;
            this.m_wndRadioOneCondition.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
            // 
            // m_wndTextBoxValue
            // 
            this.m_wndTextBoxValue.Location = new System.Drawing.Point(243, 25);
            this.m_wndTextBoxValue.Name = "m_wndTextBoxValue";
            this.m_wndTextBoxValue.Size = new System.Drawing.Size(240, 21);
            this.m_wndTextBoxValue.TabIndex = 3;
            this.m_wndTextBoxValue.TextChanged += new System.EventHandler(this.UpdateControlsState);
            // 
            // m_wndButtonHelp
            // 
            this.m_wndButtonHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
            this.m_wndButtonHelp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButtonHelp.Image = global::ExchangeRulesAdministrator.Properties.Resources.HelpIcon_16x16;
            this.m_wndButtonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndButtonHelp.Location = new System.Drawing.Point(12, 282);
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.Size = new System.Drawing.Size(54, 28);
            this.m_wndButtonHelp.TabIndex = 9;
            this.m_wndButtonHelp.Text = "Help";
            this.m_wndButtonHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndButtonHelp.UseVisualStyleBackColor = true;
            this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.m_wndButtonHelp_MouseLeave);
            this.m_wndButtonHelp.Click += new System.EventHandler(this.m_wndButtonHelp_Click);
            this.m_wndButtonHelp.MouseEnter += new System.EventHandler(this.m_wndButtonHelp_MouseEnter);
            // 
            // m_wndLinkFilterWillNotWork
            // 
            this.m_wndLinkFilterWillNotWork.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.m_wndLinkFilterWillNotWork.Image = global::ExchangeRulesAdministrator.Properties.Resources.WarningIcon_16x16;
            this.m_wndLinkFilterWillNotWork.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_wndLinkFilterWillNotWork.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.m_wndLinkFilterWillNotWork.LinkColor = System.Drawing.Color.Blue;
            this.m_wndLinkFilterWillNotWork.Location = new System.Drawing.Point(29, 251);
            this.m_wndLinkFilterWillNotWork.Name = "m_wndLinkFilterWillNotWork";
            this.m_wndLinkFilterWillNotWork.Size = new System.Drawing.Size(190, 16);
            this.m_wndLinkFilterWillNotWork.TabIndex = 8;
            this.m_wndLinkFilterWillNotWork.TabStop = true;
            this.m_wndLinkFilterWillNotWork.Text = "The filter will not work. See why...";
            this.m_wndLinkFilterWillNotWork.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndLinkFilterWillNotWork.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.m_wndLinkFilterWillNotWork.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_wndLinkFilterWillNotWork_OnLinkClicked);
            // 
            // DlgUserFilterAdProperty
            // 
            this.AcceptButton = this.m_wndButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(493, 317);
            this.Controls.Add(this.m_wndButtonHelp);
            this.Controls.Add(this.m_wndLinkFilterWillNotWork);
            this.Controls.Add(this.m_wndRadioAllConditions);
            this.Controls.Add(label5);
            this.Controls.Add(this.m_wndRadioOneCondition);
            this.Controls.Add(this.m_wndButtonAdd);
            this.Controls.Add(this.m_wndTextBoxValue);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.m_wndButtonRemove);
            this.Controls.Add(this.m_wndListFields);
            this.Controls.Add(this.m_wndComboCondition);
            this.Controls.Add(this.m_wndComboProperties);
            this.Controls.Add(this.m_wndButtonCancel);
            this.Controls.Add(this.m_wndButtonOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUserFilterAdProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Active Directory field filter";
            this.Load += new System.EventHandler(this.This_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button m_wndButtonOK;
        private System.Windows.Forms.Button m_wndButtonCancel;
        private System.Windows.Forms.ComboBox m_wndComboProperties;
        private System.Windows.Forms.ComboBox m_wndComboCondition;
        private System.Windows.Forms.ListView m_wndListFields;
        private System.Windows.Forms.RadioButton m_wndRadioAllConditions;
        private System.Windows.Forms.RadioButton m_wndRadioOneCondition;
        private System.Windows.Forms.TextBox m_wndTextBoxValue;
        private System.Windows.Forms.Button m_wndButtonRemove;
        private System.Windows.Forms.Button m_wndButtonAdd;
        private System.Windows.Forms.LinkLabel m_wndLinkFilterWillNotWork;
        private System.Windows.Forms.Button m_wndButtonHelp;
        private System.Windows.Forms.ToolTip m_wndButtonHelpTooltip;
    }
}
