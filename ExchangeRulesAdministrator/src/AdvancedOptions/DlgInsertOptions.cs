/*
 * Modal dialog for choosing where a disclaimer goes in replies and forwards, and whether to skip
 * it when the message already contains one. The constructor sets the radio buttons and checkbox
 * from the caller's values. OK and Cancel close the form through their DialogResult settings. The
 * caller reads InsertOption and DoNotInsertIfExists after ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.AdvancedOptions
{
    public class DlgInsertOptions : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox m_wndCheckDoNotInsertIfExists;
        private System.Windows.Forms.RadioButton m_wndRadioInsertAtVeryEnd;
        private System.Windows.Forms.RadioButton m_wndRadioInsertUnderResponse;
        private System.Windows.Forms.Button m_wndButtonOk;
        private System.Windows.Forms.Button m_wndButtonCancel;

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
            this.m_wndCheckDoNotInsertIfExists = new System.Windows.Forms.CheckBox();
            this.m_wndRadioInsertAtVeryEnd = new System.Windows.Forms.RadioButton();
            this.m_wndRadioInsertUnderResponse = new System.Windows.Forms.RadioButton();
            this.m_wndButtonOk = new System.Windows.Forms.Button();
            this.m_wndButtonCancel = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            label1.BackColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(10, 10);
            label1.Name = "label2";
            label1.Size = new System.Drawing.Size(335, 34);
            label1.TabIndex = 0;
            label1.Text = "Decide where you want the disclaimer to be inserted while replying to and forward" +
    "ing messages.";
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox1.BackColor = System.Drawing.Color.White;
            pictureBox1.Location = new System.Drawing.Point(-1, -3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(361, 57);
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            // 
            // label5
            // 
            label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label5.Location = new System.Drawing.Point(0, 53);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(360, 2);
            label5.TabIndex = 1;
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label3.Location = new System.Drawing.Point(13, 178);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(332, 2);
            label3.TabIndex = 5;
            // 
            // m_wndCheckDoNotInsertIfExists
            // 
            this.m_wndCheckDoNotInsertIfExists.AutoSize = true;
            this.m_wndCheckDoNotInsertIfExists.Location = new System.Drawing.Point(30, 132);
            this.m_wndCheckDoNotInsertIfExists.Name = "m_wndCheckDoNotInsertIfExists";
            this.m_wndCheckDoNotInsertIfExists.Size = new System.Drawing.Size(310, 17);
            this.m_wndCheckDoNotInsertIfExists.TabIndex = 4;
            this.m_wndCheckDoNotInsertIfExists.Text = "Do &not insert &disclaimer if it is already found in the message";
            this.m_wndCheckDoNotInsertIfExists.UseVisualStyleBackColor = true;
            // 
            // m_wndRadioInsertAtVeryEnd
            // 
            this.m_wndRadioInsertAtVeryEnd.AutoSize = true;
            this.m_wndRadioInsertAtVeryEnd.Location = new System.Drawing.Point(30, 102);
            this.m_wndRadioInsertAtVeryEnd.Name = "m_wndRadioInsertAtVeryEnd";
            this.m_wndRadioInsertAtVeryEnd.Size = new System.Drawing.Size(274, 17);
            this.m_wndRadioInsertAtVeryEnd.TabIndex = 3;
            this.m_wndRadioInsertAtVeryEnd.TabStop = true;
            this.m_wndRadioInsertAtVeryEnd.Text = "Insert disclaimer at the very &bottom of the message";
            this.m_wndRadioInsertAtVeryEnd.UseVisualStyleBackColor = true;
            // 
            // m_wndRadioInsertUnderResponse
            // 
            this.m_wndRadioInsertUnderResponse.AutoSize = true;
            this.m_wndRadioInsertUnderResponse.Location = new System.Drawing.Point(30, 79);
            this.m_wndRadioInsertUnderResponse.Name = "m_wndRadioInsertUnderResponse";
            this.m_wndRadioInsertUnderResponse.Size = new System.Drawing.Size(261, 17);
            this.m_wndRadioInsertUnderResponse.TabIndex = 2;
            this.m_wndRadioInsertUnderResponse.TabStop = true;
            this.m_wndRadioInsertUnderResponse.Text = "Insert disclaimer &directly under the response text";
            this.m_wndRadioInsertUnderResponse.UseVisualStyleBackColor = true;
            // 
            // m_wndButtonOk
            // 
            this.m_wndButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndButtonOk.Location = new System.Drawing.Point(189, 189);
            this.m_wndButtonOk.Name = "m_wndButtonOk";
            this.m_wndButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonOk.TabIndex = 6;
            this.m_wndButtonOk.Text = "OK";
            this.m_wndButtonOk.UseVisualStyleBackColor = true;
            // 
            // m_wndButtonCancel
            // 
            this.m_wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCancel.Location = new System.Drawing.Point(270, 189);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonCancel.TabIndex = 7;
            this.m_wndButtonCancel.Text = "Cancel";
            this.m_wndButtonCancel.UseVisualStyleBackColor = true;
            // 
            // DlgInsertOptions
            // 
            this.AcceptButton = this.m_wndButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(357, 224);
            this.Controls.Add(label3);
            this.Controls.Add(label5);
            this.Controls.Add(this.m_wndButtonCancel);
            this.Controls.Add(this.m_wndButtonOk);
            this.Controls.Add(this.m_wndCheckDoNotInsertIfExists);
            this.Controls.Add(this.m_wndRadioInsertAtVeryEnd);
            this.Controls.Add(this.m_wndRadioInsertUnderResponse);
            this.Controls.Add(label1);
            this.Controls.Add(pictureBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInsertOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replying and Forwarding";
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DlgInsertOptions(EnumInsertOption insertOption, bool doNotInsterIfExists)
        {
            InitializeComponent();

            // A value matching neither constant leaves both radio buttons unchecked.
            m_wndRadioInsertAtVeryEnd.Checked = (insertOption == EnumInsertOption.kInsertAtTheVeryEnd);
            m_wndRadioInsertUnderResponse.Checked = (insertOption == EnumInsertOption.kInsertUnderResponse);
            m_wndCheckDoNotInsertIfExists.Checked = doNotInsterIfExists;
        }

        public EnumInsertOption InsertOption
        {
            // Only the under-response button is tested, so with both buttons unchecked this
            // returns kInsertAtTheVeryEnd.
            get { return (m_wndRadioInsertUnderResponse.Checked ? EnumInsertOption.kInsertUnderResponse : EnumInsertOption.kInsertAtTheVeryEnd); }
        }
        
        public bool DoNotInsertIfExists
        {
            get { return m_wndCheckDoNotInsertIfExists.Checked; }
        }
    }
}
