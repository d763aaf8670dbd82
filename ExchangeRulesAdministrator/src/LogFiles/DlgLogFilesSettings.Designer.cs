namespace ExchangeRulesAdministrator.LogFiles
{
	partial class DlgLogFilesSettings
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
			System.Windows.Forms.Label label2;
			System.Windows.Forms.PictureBox picturebox_Save;
			System.Windows.Forms.PictureBox picturebox_LogLevel;
			System.Windows.Forms.PictureBox picturebox_Support;
			System.Windows.Forms.PictureBox pictureBox2;
			System.Windows.Forms.PictureBox pictureBox1;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.Label label8;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label label12;
			System.Windows.Forms.Label label13;
			System.Windows.Forms.Label label14;
			System.Windows.Forms.Label hLine1;
			System.Windows.Forms.Label label11;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLogFilesSettings));
			this.m_wndButtonBrowseLogs = new System.Windows.Forms.Button();
			this.m_wndTextLogsPath = new System.Windows.Forms.TextBox();
			this.m_wndComboLogLevel = new System.Windows.Forms.ComboBox();
			this.wndCancelButton = new System.Windows.Forms.Button();
			this.wndOkButton = new System.Windows.Forms.Button();
			this.m_wndButtonSendLogs = new System.Windows.Forms.Button();
			this.m_wndNumericDeleteLogs = new System.Windows.Forms.NumericUpDown();
			this.m_wndButtonHelp = new System.Windows.Forms.Button();
			this.m_wndTooltipButtonHelp = new System.Windows.Forms.ToolTip(this.components);
			label2 = new System.Windows.Forms.Label();
			picturebox_Save = new System.Windows.Forms.PictureBox();
			picturebox_LogLevel = new System.Windows.Forms.PictureBox();
			picturebox_Support = new System.Windows.Forms.PictureBox();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			label1 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label12 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			label14 = new System.Windows.Forms.Label();
			hLine1 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(picturebox_Save)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(picturebox_LogLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(picturebox_Support)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndNumericDeleteLogs)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			label2.BackColor = System.Drawing.Color.White;
			label2.Location = new System.Drawing.Point(-3, -1);
			label2.Name = "label2";
			label2.Padding = new System.Windows.Forms.Padding(10);
			label2.Size = new System.Drawing.Size(377, 48);
			label2.TabIndex = 17;
			label2.Text = "The application saves diagnostic data in log files. These can be used when the ap" +
    "plication malfunctions.";
			// 
			// picturebox_Save
			// 
			picturebox_Save.BackColor = System.Drawing.SystemColors.Control;
			picturebox_Save.Image = global::ExchangeRulesAdministrator.Properties.Resources.Folder_48x48;
			picturebox_Save.Location = new System.Drawing.Point(18, 109);
			picturebox_Save.Name = "wndFolderPictureBox";
			picturebox_Save.Size = new System.Drawing.Size(48, 48);
			picturebox_Save.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			picturebox_Save.TabIndex = 26;
			picturebox_Save.TabStop = false;
			// 
			// picturebox_LogLevel
			// 
			picturebox_LogLevel.Image = global::ExchangeRulesAdministrator.Properties.Resources.LogLevel_48x48;
			picturebox_LogLevel.Location = new System.Drawing.Point(18, 217);
			picturebox_LogLevel.Name = "wndLevelPictureBox";
			picturebox_LogLevel.Size = new System.Drawing.Size(48, 48);
			picturebox_LogLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			picturebox_LogLevel.TabIndex = 16;
			picturebox_LogLevel.TabStop = false;
			// 
			// picturebox_Support
			// 
			picturebox_Support.Image = global::ExchangeRulesAdministrator.Properties.Resources.Support_48x48;
			picturebox_Support.Location = new System.Drawing.Point(18, 329);
			picturebox_Support.Name = "wndSupportPictureBox";
			picturebox_Support.Size = new System.Drawing.Size(48, 48);
			picturebox_Support.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			picturebox_Support.TabIndex = 23;
			picturebox_Support.TabStop = false;
			// 
			// pictureBox2
			// 
			pictureBox2.BackColor = System.Drawing.Color.White;
			pictureBox2.Image = global::ExchangeRulesAdministrator.Properties.Resources.Notepad_48x48;
			pictureBox2.Location = new System.Drawing.Point(380, 7);
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size(50, 50);
			pictureBox2.TabIndex = 7;
			pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			pictureBox1.BackColor = System.Drawing.Color.White;
			pictureBox1.Location = new System.Drawing.Point(-1, -1);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(448, 69);
			pictureBox1.TabIndex = 1;
			pictureBox1.TabStop = false;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(10, 82);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(46, 13);
			label1.TabIndex = 19;
			label1.Text = "Log files";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(81, 109);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(180, 13);
			label3.TabIndex = 21;
			label3.Text = "Save log files in the following folder:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(81, 155);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(70, 13);
			label4.TabIndex = 1;
			label4.Text = "&Keep the last";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(209, 155);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(162, 13);
			label5.TabIndex = 3;
			label5.Text = "log files for diagnostic purposes.";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(10, 192);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(69, 13);
			label6.TabIndex = 4;
			label6.Text = "Logging level";
			// 
			// label7
			// 
			label7.Location = new System.Drawing.Point(81, 217);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(360, 35);
			label7.TabIndex = 6;
			label7.Text = "If you are encountering problems while using the application, please set the logg" +
    "ing level to ‘Detailed’.";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(81, 259);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(73, 13);
			label8.TabIndex = 7;
			label8.Text = "Logging level:";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(10, 299);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(91, 13);
			label9.TabIndex = 9;
			label9.Text = "Technical support";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(81, 336);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(219, 13);
			label10.TabIndex = 11;
			label10.Text = "Send log files to CalneLia Technical Support";
			// 
			// label12
			// 
			label12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label12.Location = new System.Drawing.Point(84, 197);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(346, 2);
			label12.TabIndex = 5;
			// 
			// label13
			// 
			label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label13.Location = new System.Drawing.Point(62, 87);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(368, 2);
			label13.TabIndex = 20;
			// 
			// label14
			// 
			label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label14.Location = new System.Drawing.Point(107, 304);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(323, 2);
			label14.TabIndex = 10;
			// 
			// hLine1
			// 
			hLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			hLine1.Location = new System.Drawing.Point(12, 389);
			hLine1.Name = "hLine1";
			hLine1.Size = new System.Drawing.Size(418, 2);
			hLine1.TabIndex = 13;
			// 
			// label11
			// 
			label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label11.Location = new System.Drawing.Point(0, 66);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(448, 2);
			label11.TabIndex = 18;
			// 
			// m_wndButtonBrowseLogs
			// 
			this.m_wndButtonBrowseLogs.Location = new System.Drawing.Point(355, 125);
			this.m_wndButtonBrowseLogs.Name = "m_wndButtonBrowseLogs";
			this.m_wndButtonBrowseLogs.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonBrowseLogs.TabIndex = 0;
			this.m_wndButtonBrowseLogs.Text = "Open...";
			this.m_wndButtonBrowseLogs.UseVisualStyleBackColor = true;
			this.m_wndButtonBrowseLogs.Click += new System.EventHandler(this.m_wndButtonBrowse_Click);
			// 
			// m_wndTextLogsPath
			// 
			this.m_wndTextLogsPath.Location = new System.Drawing.Point(84, 126);
			this.m_wndTextLogsPath.Name = "m_wndTextLogsPath";
			this.m_wndTextLogsPath.ReadOnly = true;
			this.m_wndTextLogsPath.Size = new System.Drawing.Size(265, 21);
			this.m_wndTextLogsPath.TabIndex = 22;
			// 
			// m_wndComboLogLevel
			// 
			this.m_wndComboLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_wndComboLogLevel.FormattingEnabled = true;
			this.m_wndComboLogLevel.Items.AddRange(new object[] {
            "Standard",
            "Detailed"});
			this.m_wndComboLogLevel.Location = new System.Drawing.Point(160, 255);
			this.m_wndComboLogLevel.Name = "m_wndComboLogLevel";
			this.m_wndComboLogLevel.Size = new System.Drawing.Size(195, 21);
			this.m_wndComboLogLevel.TabIndex = 8;
			// 
			// wndCancelButton
			// 
			this.wndCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.wndCancelButton.Location = new System.Drawing.Point(355, 399);
			this.wndCancelButton.Name = "wndCancelButton";
			this.wndCancelButton.Size = new System.Drawing.Size(75, 23);
			this.wndCancelButton.TabIndex = 16;
			this.wndCancelButton.Text = "Cancel";
			this.wndCancelButton.UseVisualStyleBackColor = true;
			// 
			// wndOkButton
			// 
			this.wndOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.wndOkButton.Location = new System.Drawing.Point(274, 399);
			this.wndOkButton.Name = "wndOkButton";
			this.wndOkButton.Size = new System.Drawing.Size(75, 23);
			this.wndOkButton.TabIndex = 15;
			this.wndOkButton.Text = "OK";
			this.wndOkButton.UseVisualStyleBackColor = true;
			this.wndOkButton.Click += new System.EventHandler(this.m_wndButtonOK_Click);
			// 
			// m_wndButtonSendLogs
			// 
			this.m_wndButtonSendLogs.Location = new System.Drawing.Point(355, 331);
			this.m_wndButtonSendLogs.Name = "m_wndButtonSendLogs";
			this.m_wndButtonSendLogs.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonSendLogs.TabIndex = 12;
			this.m_wndButtonSendLogs.Text = "Send...";
			this.m_wndButtonSendLogs.UseVisualStyleBackColor = true;
			this.m_wndButtonSendLogs.Click += new System.EventHandler(this.m_wndButtonSendLogs_Click);
			// 
			// m_wndNumericDeleteLogs
			// 
			this.m_wndNumericDeleteLogs.Location = new System.Drawing.Point(156, 151);
			this.m_wndNumericDeleteLogs.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.m_wndNumericDeleteLogs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_wndNumericDeleteLogs.Name = "m_wndNumericDeleteLogs";
			this.m_wndNumericDeleteLogs.Size = new System.Drawing.Size(45, 21);
			this.m_wndNumericDeleteLogs.TabIndex = 2;
			this.m_wndNumericDeleteLogs.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// m_wndButtonHelp
			// 
			this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
			this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_wndButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("m_wndButtonHelp.Image")));
			this.m_wndButtonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_wndButtonHelp.Location = new System.Drawing.Point(12, 396);
			this.m_wndButtonHelp.Name = "m_wndButtonHelp";
			this.m_wndButtonHelp.Size = new System.Drawing.Size(54, 28);
			this.m_wndButtonHelp.TabIndex = 14;
			this.m_wndButtonHelp.Text = "Help";
			this.m_wndButtonHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_wndButtonHelp.UseVisualStyleBackColor = true;
			this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.m_wndButtonHelp_MouseLeave);
			this.m_wndButtonHelp.Click += new System.EventHandler(this.m_wndButtonHelp_Click);
			this.m_wndButtonHelp.MouseEnter += new System.EventHandler(this.m_wndButtonHelp_MouseEnter);
			// 
			// DlgLogFilesSettings
			// 
			this.AcceptButton = this.wndOkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.wndCancelButton;
			this.ClientSize = new System.Drawing.Size(442, 434);
			this.Controls.Add(this.m_wndButtonHelp);
			this.Controls.Add(this.m_wndNumericDeleteLogs);
			this.Controls.Add(label14);
			this.Controls.Add(label13);
			this.Controls.Add(label12);
			this.Controls.Add(label11);
			this.Controls.Add(hLine1);
			this.Controls.Add(picturebox_Save);
			this.Controls.Add(this.m_wndButtonSendLogs);
			this.Controls.Add(label10);
			this.Controls.Add(picturebox_Support);
			this.Controls.Add(this.wndOkButton);
			this.Controls.Add(this.wndCancelButton);
			this.Controls.Add(label9);
			this.Controls.Add(label8);
			this.Controls.Add(this.m_wndComboLogLevel);
			this.Controls.Add(label7);
			this.Controls.Add(picturebox_LogLevel);
			this.Controls.Add(label6);
			this.Controls.Add(label5);
			this.Controls.Add(label4);
			this.Controls.Add(this.m_wndTextLogsPath);
			this.Controls.Add(label3);
			this.Controls.Add(label1);
			this.Controls.Add(pictureBox2);
			this.Controls.Add(label2);
			this.Controls.Add(pictureBox1);
			this.Controls.Add(this.m_wndButtonBrowseLogs);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgLogFilesSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Log Files Settings";
			this.TransparencyKey = System.Drawing.Color.Lime;
			this.Load += new System.EventHandler(this.This_Load);
			((System.ComponentModel.ISupportInitialize)(picturebox_Save)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picturebox_LogLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picturebox_Support)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndNumericDeleteLogs)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button m_wndButtonBrowseLogs;
		private System.Windows.Forms.TextBox m_wndTextLogsPath;
		private System.Windows.Forms.ComboBox m_wndComboLogLevel;
		private System.Windows.Forms.Button wndCancelButton;
		private System.Windows.Forms.Button wndOkButton;
		private System.Windows.Forms.Button m_wndButtonSendLogs;
		private System.Windows.Forms.NumericUpDown m_wndNumericDeleteLogs;
		private System.Windows.Forms.Button m_wndButtonHelp;
		private System.Windows.Forms.ToolTip m_wndTooltipButtonHelp;
	}
}
