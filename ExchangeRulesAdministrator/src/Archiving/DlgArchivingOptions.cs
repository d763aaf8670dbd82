/*
 * A dialog that edits a cloned copy of the archiving settings: whether messages are archived, the
 * target folder, deletion of messages older than a number of days, and the archive file name
 * format. On load, the two check boxes, the day count and the format are data-bound to the copy,
 * and the folder is shown separately. Check box changes re-run UpdateControlsState, format edits
 * refresh a read-only preview, and the Add menu appends placeholders to the format. OK writes the
 * folder and format into the copy, then adds an allow rule for a well-known account to the folder,
 * reporting any failure in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ExchangeRulesAdministrator.Properties;
using ExchangeRulesLib;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace ExchangeRulesAdministrator.Archiving
{
	public class DlgArchivingOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the tooltip and the Add context menu, which are created with this container and
		/// released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox wndWatermarkPicture;
		private System.Windows.Forms.Label wndHLine1;
		private System.Windows.Forms.CheckBox m_wndCheckBoxEnableArchive;
		private System.Windows.Forms.Label m_wndLabel3;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label m_wndLabel1;
		private System.Windows.Forms.TextBox m_wndTextBoxFolder;
		private System.Windows.Forms.Button m_wndButtonBrowse;
		private System.Windows.Forms.CheckBox m_wndCheckBoxDeleteMessages;
		private System.Windows.Forms.NumericUpDown m_wndNumericDelete;
		private System.Windows.Forms.Label m_wndLabel2;
		private System.Windows.Forms.Label m_wndLabel4;
		private System.Windows.Forms.Label m_wndLabel5;
		private System.Windows.Forms.TextBox m_wndTextBoxFileName;
		private System.Windows.Forms.Button m_wndButtonAdd;
		private System.Windows.Forms.Label m_wndLabel6;
		private System.Windows.Forms.Button m_wndButtonHelp;
		private System.Windows.Forms.Button m_wndButtonOK;
		private System.Windows.Forms.Button m_wndButtonCancel;
		private System.Windows.Forms.ToolTip m_wndButtonHelpTooltip;
		private System.Windows.Forms.TextBox m_wndTextBoxExample;
		private System.Windows.Forms.ContextMenuStrip m_menuAdd;
		private System.Windows.Forms.ToolStripMenuItem m_menuAddSender;
		private System.Windows.Forms.ToolStripMenuItem m_menuAddRecipients;
		private System.Windows.Forms.ToolStripMenuItem m_menuAddSubject;
		
		/// <summary>
		/// Only the components container is disposed here; the controls added to the form are
		/// released by the base call.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Sets the day counter's range to 0 through 365 with 30 as the start value, though the
		/// binding in This_Load replaces that value. The Add menu is never put in Controls and
		/// appears only from the Add button's handler.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Windows.Forms.Label wndDescription;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label label11;
			System.Windows.Forms.PictureBox pictureBox2;
			System.Windows.Forms.PictureBox wndWatermark;
			this.m_wndTextBoxExample = new System.Windows.Forms.TextBox();
			this.wndHLine1 = new System.Windows.Forms.Label();
			this.m_wndCheckBoxEnableArchive = new System.Windows.Forms.CheckBox();
			this.m_wndLabel3 = new System.Windows.Forms.Label();
			this.m_wndLabel1 = new System.Windows.Forms.Label();
			this.m_wndTextBoxFolder = new System.Windows.Forms.TextBox();
			this.m_wndButtonBrowse = new System.Windows.Forms.Button();
			this.m_wndCheckBoxDeleteMessages = new System.Windows.Forms.CheckBox();
			this.m_wndNumericDelete = new System.Windows.Forms.NumericUpDown();
			this.m_wndLabel2 = new System.Windows.Forms.Label();
			this.m_wndLabel4 = new System.Windows.Forms.Label();
			this.m_wndLabel5 = new System.Windows.Forms.Label();
			this.m_wndTextBoxFileName = new System.Windows.Forms.TextBox();
			this.m_wndLabel6 = new System.Windows.Forms.Label();
			this.m_wndButtonOK = new System.Windows.Forms.Button();
			this.m_wndButtonCancel = new System.Windows.Forms.Button();
			this.m_wndButtonHelpTooltip = new System.Windows.Forms.ToolTip(this.components);
			this.m_menuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuAddSender = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuAddRecipients = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuAddSubject = new System.Windows.Forms.ToolStripMenuItem();
			this.m_wndButtonHelp = new System.Windows.Forms.Button();
			this.m_wndButtonAdd = new System.Windows.Forms.Button();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.wndWatermarkPicture = new System.Windows.Forms.PictureBox();
			wndDescription = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			wndWatermark = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(wndWatermark)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndNumericDelete)).BeginInit();
			this.m_menuAdd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.wndWatermarkPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// wndDescription
			// 
			wndDescription.BackColor = System.Drawing.Color.White;
			wndDescription.Location = new System.Drawing.Point(13, 13);
			wndDescription.Name = "wndDescription";
			wndDescription.Size = new System.Drawing.Size(348, 43);
			wndDescription.TabIndex = 1;
			wndDescription.Text = "Each message sent via Exchange Server can be archived locally in EML or TNEF form" +
				"at. Choose whether you want to archive messages, as well as the location of archi" +
				"ve folder and file name format.";
			// 
			// label9
			// 
			label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label9.Location = new System.Drawing.Point(16, 397);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(412, 2);
			label9.TabIndex = 22;
			// 
			// label10
			// 
			label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label10.Location = new System.Drawing.Point(95, 145);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(332, 2);
			label10.TabIndex = 23;
			// 
			// label11
			// 
			label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label11.Location = new System.Drawing.Point(145, 265);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(283, 2);
			label11.TabIndex = 24;
			// 
			// pictureBox2
			// 
			pictureBox2.Image = global::ExchangeRulesAdministrator.Properties.Resources.Folder_48x48;
			pictureBox2.Location = new System.Drawing.Point(18, 168);
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size(47, 50);
			pictureBox2.TabIndex = 9;
			pictureBox2.TabStop = false;
			// 
			// wndWatermark
			// 
			wndWatermark.BackColor = System.Drawing.Color.White;
			wndWatermark.Dock = System.Windows.Forms.DockStyle.Top;
			wndWatermark.Location = new System.Drawing.Point(0, 0);
			wndWatermark.Name = "wndWatermark";
			wndWatermark.Size = new System.Drawing.Size(440, 70);
			wndWatermark.TabIndex = 0;
			wndWatermark.TabStop = false;
			// 
			// m_wndTextBoxExample
			// 
			this.m_wndTextBoxExample.Location = new System.Drawing.Point(91, 340);
			this.m_wndTextBoxExample.Name = "m_wndTextBoxExample";
			this.m_wndTextBoxExample.ReadOnly = true;
			this.m_wndTextBoxExample.Size = new System.Drawing.Size(336, 21);
			this.m_wndTextBoxExample.TabIndex = 25;
			// 
			// wndHLine1
			// 
			this.wndHLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.wndHLine1.Location = new System.Drawing.Point(0, 69);
			this.wndHLine1.Name = "wndHLine1";
			this.wndHLine1.Size = new System.Drawing.Size(442, 2);
			this.wndHLine1.TabIndex = 3;
			// 
			// m_wndCheckBoxEnableArchive
			// 
			this.m_wndCheckBoxEnableArchive.AutoSize = true;
			this.m_wndCheckBoxEnableArchive.Location = new System.Drawing.Point(16, 96);
			this.m_wndCheckBoxEnableArchive.Name = "m_wndCheckBoxEnableArchive";
			this.m_wndCheckBoxEnableArchive.Size = new System.Drawing.Size(112, 17);
			this.m_wndCheckBoxEnableArchive.TabIndex = 5;
			this.m_wndCheckBoxEnableArchive.Text = "Archive messages";
			this.m_wndCheckBoxEnableArchive.UseVisualStyleBackColor = true;
			this.m_wndCheckBoxEnableArchive.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
			// 
			// m_wndLabel3
			// 
			this.m_wndLabel3.AutoSize = true;
			this.m_wndLabel3.Location = new System.Drawing.Point(13, 140);
			this.m_wndLabel3.Name = "m_wndLabel3";
			this.m_wndLabel3.Size = new System.Drawing.Size(76, 13);
			this.m_wndLabel3.TabIndex = 8;
			this.m_wndLabel3.Text = "Archive Folder";
			// 
			// m_wndLabel1
			// 
			this.m_wndLabel1.AutoSize = true;
			this.m_wndLabel1.Location = new System.Drawing.Point(89, 168);
			this.m_wndLabel1.Name = "m_wndLabel1";
			this.m_wndLabel1.Size = new System.Drawing.Size(203, 13);
			this.m_wndLabel1.TabIndex = 11;
			this.m_wndLabel1.Text = "Archive messages in the followind folder:";
			// 
			// m_wndTextBoxFolder
			// 
			this.m_wndTextBoxFolder.Location = new System.Drawing.Point(91, 184);
			this.m_wndTextBoxFolder.Name = "m_wndTextBoxFolder";
			this.m_wndTextBoxFolder.ReadOnly = true;
			this.m_wndTextBoxFolder.Size = new System.Drawing.Size(304, 21);
			this.m_wndTextBoxFolder.TabIndex = 12;
			// 
			// m_wndButtonBrowse
			// 
			this.m_wndButtonBrowse.Location = new System.Drawing.Point(401, 183);
			this.m_wndButtonBrowse.Name = "m_wndButtonBrowse";
			this.m_wndButtonBrowse.Size = new System.Drawing.Size(27, 23);
			this.m_wndButtonBrowse.TabIndex = 13;
			this.m_wndButtonBrowse.Text = "...";
			this.m_wndButtonBrowse.UseVisualStyleBackColor = true;
			this.m_wndButtonBrowse.Click += new System.EventHandler(this.m_wndButtonBrowse_Click);
			// 
			// m_wndCheckBoxDeleteMessages
			// 
			this.m_wndCheckBoxDeleteMessages.AutoSize = true;
			this.m_wndCheckBoxDeleteMessages.Location = new System.Drawing.Point(91, 211);
			this.m_wndCheckBoxDeleteMessages.Name = "m_wndCheckBoxDeleteMessages";
			this.m_wndCheckBoxDeleteMessages.Size = new System.Drawing.Size(159, 17);
			this.m_wndCheckBoxDeleteMessages.TabIndex = 14;
			this.m_wndCheckBoxDeleteMessages.Text = "Delete messages older than";
			this.m_wndCheckBoxDeleteMessages.UseVisualStyleBackColor = true;
			this.m_wndCheckBoxDeleteMessages.CheckedChanged += new System.EventHandler(this.UpdateControlsState);
			// 
			// m_wndNumericDelete
			// 
			this.m_wndNumericDelete.Location = new System.Drawing.Point(257, 210);
			this.m_wndNumericDelete.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.m_wndNumericDelete.Name = "m_wndNumericDelete";
			this.m_wndNumericDelete.Size = new System.Drawing.Size(45, 21);
			this.m_wndNumericDelete.TabIndex = 15;
			this.m_wndNumericDelete.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// m_wndLabel2
			// 
			this.m_wndLabel2.AutoSize = true;
			this.m_wndLabel2.Location = new System.Drawing.Point(308, 212);
			this.m_wndLabel2.Name = "m_wndLabel2";
			this.m_wndLabel2.Size = new System.Drawing.Size(34, 13);
			this.m_wndLabel2.TabIndex = 16;
			this.m_wndLabel2.Text = "days.";
			// 
			// m_wndLabel4
			// 
			this.m_wndLabel4.AutoSize = true;
			this.m_wndLabel4.Location = new System.Drawing.Point(15, 260);
			this.m_wndLabel4.Name = "m_wndLabel4";
			this.m_wndLabel4.Size = new System.Drawing.Size(124, 13);
			this.m_wndLabel4.TabIndex = 17;
			this.m_wndLabel4.Text = "Archive file name format";
			// 
			// m_wndLabel5
			// 
			this.m_wndLabel5.AutoSize = true;
			this.m_wndLabel5.Location = new System.Drawing.Point(89, 284);
			this.m_wndLabel5.Name = "m_wndLabel5";
			this.m_wndLabel5.Size = new System.Drawing.Size(264, 13);
			this.m_wndLabel5.TabIndex = 18;
			this.m_wndLabel5.Text = "Save messages using file name format defined below:";
			// 
			// m_wndTextBoxFileName
			// 
			this.m_wndTextBoxFileName.Location = new System.Drawing.Point(91, 300);
			this.m_wndTextBoxFileName.Name = "m_wndTextBoxFileName";
			this.m_wndTextBoxFileName.Size = new System.Drawing.Size(250, 21);
			this.m_wndTextBoxFileName.TabIndex = 19;
			this.m_wndTextBoxFileName.TextChanged += new System.EventHandler(this.m_wndTextBoxFileName_TextChanged);
			// 
			// m_wndLabel6
			// 
			this.m_wndLabel6.AutoSize = true;
			this.m_wndLabel6.Location = new System.Drawing.Point(89, 324);
			this.m_wndLabel6.Name = "m_wndLabel6";
			this.m_wndLabel6.Size = new System.Drawing.Size(51, 13);
			this.m_wndLabel6.TabIndex = 21;
			this.m_wndLabel6.Text = "Example:";
			// 
			// m_wndButtonOK
			// 
			this.m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_wndButtonOK.Location = new System.Drawing.Point(272, 406);
			this.m_wndButtonOK.Name = "m_wndButtonOK";
			this.m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonOK.TabIndex = 27;
			this.m_wndButtonOK.Text = "OK";
			this.m_wndButtonOK.UseVisualStyleBackColor = true;
			this.m_wndButtonOK.Click += new System.EventHandler(this.m_wndButtonOK_Click);
			// 
			// m_wndButtonCancel
			// 
			this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_wndButtonCancel.Location = new System.Drawing.Point(353, 406);
			this.m_wndButtonCancel.Name = "m_wndButtonCancel";
			this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonCancel.TabIndex = 28;
			this.m_wndButtonCancel.Text = "Cancel";
			this.m_wndButtonCancel.UseVisualStyleBackColor = true;
			// 
			// m_menuAdd
			// 
			this.m_menuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuAddSender,
            this.m_menuAddRecipients,
            this.m_menuAddSubject});
			this.m_menuAdd.Name = "m_menuAdd";
			this.m_menuAdd.Size = new System.Drawing.Size(134, 70);
			// 
			// m_menuAddSender
			// 
			this.m_menuAddSender.Name = "m_menuAddSender";
			this.m_menuAddSender.Size = new System.Drawing.Size(133, 22);
			this.m_menuAddSender.Text = "[sender]";
			this.m_menuAddSender.Click += new System.EventHandler(this.m_menuAddSender_Click);
			// 
			// m_menuAddRecipients
			// 
			this.m_menuAddRecipients.Name = "m_menuAddRecipients";
			this.m_menuAddRecipients.Size = new System.Drawing.Size(133, 22);
			this.m_menuAddRecipients.Text = "[recipients]";
			this.m_menuAddRecipients.Click += new System.EventHandler(this.m_menuAddRecipients_Click);
			// 
			// m_menuAddSubject
			// 
			this.m_menuAddSubject.Name = "m_menuAddSubject";
			this.m_menuAddSubject.Size = new System.Drawing.Size(133, 22);
			this.m_menuAddSubject.Text = "[subject]";
			this.m_menuAddSubject.Click += new System.EventHandler(this.m_menuAddSubject_Click);
			// 
			// m_wndButtonHelp
			// 
			this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
			this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_wndButtonHelp.Image = global::ExchangeRulesAdministrator.Properties.Resources.HelpIcon_16x16;
			this.m_wndButtonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_wndButtonHelp.Location = new System.Drawing.Point(16, 404);
			this.m_wndButtonHelp.Name = "m_wndButtonHelp";
			this.m_wndButtonHelp.Size = new System.Drawing.Size(54, 28);
			this.m_wndButtonHelp.TabIndex = 26;
			this.m_wndButtonHelp.Text = "Help";
			this.m_wndButtonHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_wndButtonHelp.UseVisualStyleBackColor = true;
			this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.m_wndButtonHelp_MouseLeave);
			this.m_wndButtonHelp.Click += new System.EventHandler(this.m_wndButtonHelp_Click);
			this.m_wndButtonHelp.MouseEnter += new System.EventHandler(this.m_wndButtonHelp_MouseEnter);
			// 
			// m_wndButtonAdd
			// 
			this.m_wndButtonAdd.Image = global::ExchangeRulesAdministrator.Properties.Resources.BlackArrowRight;
			this.m_wndButtonAdd.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_wndButtonAdd.Location = new System.Drawing.Point(353, 299);
			this.m_wndButtonAdd.Name = "m_wndButtonAdd";
			this.m_wndButtonAdd.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonAdd.TabIndex = 20;
			this.m_wndButtonAdd.Text = "Add";
			this.m_wndButtonAdd.UseVisualStyleBackColor = true;
			this.m_wndButtonAdd.Click += new System.EventHandler(this.m_wndButtonAdd_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox3.Image = global::ExchangeRulesAdministrator.Properties.Resources.eml_tnef48x48;
			this.pictureBox3.Location = new System.Drawing.Point(18, 284);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(47, 50);
			this.pictureBox3.TabIndex = 10;
			this.pictureBox3.TabStop = false;
			// 
			// wndWatermarkPicture
			// 
			this.wndWatermarkPicture.BackColor = System.Drawing.Color.White;
			this.wndWatermarkPicture.Image = global::ExchangeRulesAdministrator.Properties.Resources.archive48x48_1;
			this.wndWatermarkPicture.Location = new System.Drawing.Point(380, 12);
			this.wndWatermarkPicture.Name = "wndWatermarkPicture";
			this.wndWatermarkPicture.Size = new System.Drawing.Size(48, 48);
			this.wndWatermarkPicture.TabIndex = 2;
			this.wndWatermarkPicture.TabStop = false;
			// 
			// DlgArchivingOptions
			// 
			this.AcceptButton = this.m_wndButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_wndButtonCancel;
			this.ClientSize = new System.Drawing.Size(440, 441);
			this.Controls.Add(this.m_wndButtonCancel);
			this.Controls.Add(this.m_wndButtonOK);
			this.Controls.Add(this.m_wndTextBoxExample);
			this.Controls.Add(this.m_wndButtonHelp);
			this.Controls.Add(label11);
			this.Controls.Add(label10);
			this.Controls.Add(label9);
			this.Controls.Add(this.m_wndLabel6);
			this.Controls.Add(this.m_wndButtonAdd);
			this.Controls.Add(this.m_wndTextBoxFileName);
			this.Controls.Add(this.m_wndLabel5);
			this.Controls.Add(this.m_wndLabel4);
			this.Controls.Add(this.m_wndLabel2);
			this.Controls.Add(this.m_wndNumericDelete);
			this.Controls.Add(this.m_wndCheckBoxDeleteMessages);
			this.Controls.Add(this.m_wndTextBoxFolder);
			this.Controls.Add(this.m_wndLabel1);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(pictureBox2);
			this.Controls.Add(this.m_wndLabel3);
			this.Controls.Add(this.m_wndButtonBrowse);
			this.Controls.Add(this.m_wndCheckBoxEnableArchive);
			this.Controls.Add(this.wndHLine1);
			this.Controls.Add(this.wndWatermarkPicture);
			this.Controls.Add(wndDescription);
			this.Controls.Add(wndWatermark);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgArchivingOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Archiving";
			this.Load += new System.EventHandler(this.This_Load);
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(wndWatermark)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndNumericDelete)).EndInit();
			this.m_menuAdd.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wndWatermarkPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Holds the edited clone; the caller reads it after the dialog returns OK.
		/// </summary>
		public CSettingsArchiving Settings { get; private set; }

		public DlgArchivingOptions( CSettingsArchiving settings )
		{
			InitializeComponent();
			// The dialog edits a copy, so the caller's settings stay unchanged until it reads
			// Settings back after OK; on Cancel the copy is simply dropped.
			Settings = settings.Clone();
		}

		//
		// Event handlers.
		//

		private void This_Load(object sender, System.EventArgs e)
		{
			m_wndButtonHelpTooltip.SetToolTip( m_wndButtonHelp, "More on archiving..." );
			// The property names are matched by string against the settings object, so renaming a
			// property there breaks the binding at load time.
			m_wndCheckBoxEnableArchive.DataBindings.Add( "Checked", Settings, "ArchivingActivated" );
			m_wndCheckBoxDeleteMessages.DataBindings.Add( "Checked", Settings, "DeleteOldMessages" );
			m_wndNumericDelete.DataBindings.Add( "Value", Settings, "DeleteOldMessagesDaysCount" );

			m_wndTextBoxFileName.DataBindings.Add( "Text", Settings, "EmlFilenameFormat" );
			// The folder is not data-bound. Browse only changes the text box, and the value is
			// copied back in the OK handler.
			m_wndTextBoxFolder.Text = Settings.ArchiveFolderPath;
			
			// Both handlers ignore their arguments. They are called here to set the initial
			// enabled state and the first preview.
			UpdateControlsState( null, null );
			m_wndTextBoxFileName_TextChanged( null, null );
		}
		
		//
		// Form control event handlers.
		//
		
		private void m_wndButtonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help address from CProductConfig with the system's default handler for it.
			Process.Start( CProductConfig.UrlHelpArchiving );
		}

		private void m_wndButtonHelp_MouseEnter(object sender, System.EventArgs e)
		{
			// The button shows a frame only while the pointer is over it.
			m_wndButtonHelp.FlatStyle = FlatStyle.Standard;
		}

		private void m_wndButtonHelp_MouseLeave(object sender, System.EventArgs e)
		{
			m_wndButtonHelp.FlatStyle = FlatStyle.Flat;
		}
		
		/// <summary>
		/// Changes controls state (enabled/disabled) according to control values.
		/// </summary>
		private void UpdateControlsState( object sender, System.EventArgs e )
		{
			// For example, archiving on and deletion off enables everything except the day
			// counter; archiving off disables all of these controls, the deletion check box
			// included. The enable check box and the OK, Cancel and Help buttons are never
			// touched.
			bool bEnabled = m_wndCheckBoxEnableArchive.Checked;
			bool bDeleteEnabled = m_wndCheckBoxDeleteMessages.Checked;

			m_wndLabel1.Enabled = bEnabled;
			m_wndLabel2.Enabled = bEnabled;
			m_wndLabel3.Enabled = bEnabled;
			m_wndLabel4.Enabled = bEnabled;
			m_wndLabel5.Enabled = bEnabled;
			m_wndLabel6.Enabled = bEnabled;

			m_wndButtonAdd.Enabled = bEnabled;
			m_wndButtonBrowse.Enabled = bEnabled;
			m_wndCheckBoxDeleteMessages.Enabled = bEnabled;
			m_wndNumericDelete.Enabled = (bEnabled && bDeleteEnabled);
			m_wndTextBoxFileName.Enabled = bEnabled;
			m_wndTextBoxFolder.Enabled = bEnabled;
			m_wndTextBoxExample.Enabled = bEnabled;
		}
		
		/// <summary>
		/// Display browse for folder dialog box.
		/// </summary>
		private void m_wndButtonBrowse_Click(object sender, System.EventArgs e)
		{
			// The browser starts at the current folder; on Cancel the text box keeps its old
			// value.
			FolderBrowserDialog o = new FolderBrowserDialog();
			o.SelectedPath = m_wndTextBoxFolder.Text;

			if( o.ShowDialog() != DialogResult.OK )
				return;

			m_wndTextBoxFolder.Text = o.SelectedPath;
		}

		/// <summary>
		/// Generate filename example on name format changed.
		/// </summary>
		private void m_wndTextBoxFileName_TextChanged(object sender, System.EventArgs e)
		{
			// An empty or blank format is reset to the default. Setting Text raises this handler
			// again, but that second pass sees non-empty text, so it does not loop.
			if( m_wndTextBoxFileName.Text.Trim().Length == 0 )
				m_wndTextBoxFileName.Text = "[sender]_[recipients]_[subject]";
			
			string strExample = m_wndTextBoxFileName.Text.Trim();
			Regex regIllegalChars = new Regex( "[\\/:*?\"<>|]" );

			// Square brackets are not in the illegal set, so placeholders survive this step. For
			// example, "a/b[subject]" becomes "a_bTest subject".
			strExample = regIllegalChars.Replace( strExample, "_" );

			strExample = strExample.Replace( "[sender]", "sender@mail.example" );
			strExample = strExample.Replace( "[recipients]", "info@company.example" );
			strExample = strExample.Replace( "[subject]", "Test subject" );

			m_wndTextBoxExample.Text = strExample;
		}
		
		private void m_wndButtonAdd_Click(object sender, System.EventArgs e)
		{
			System.Drawing.Point pt = m_wndButtonAdd.Location;
			// Location is relative to the form's client area. Adding the width opens the menu at
			// the button's right edge.
			pt = this.PointToScreen( pt );

			pt.X += m_wndButtonAdd.Size.Width;

			m_menuAdd.Show( pt );
		}

		private void m_menuAddSender_Click(object sender, System.EventArgs e)
		{
			// Appends at the end whatever the caret position; setting Text raises TextChanged, so
			// the preview follows.
			m_wndTextBoxFileName.Text += "[sender]";
		}

		private void m_menuAddRecipients_Click(object sender, System.EventArgs e)
		{
			m_wndTextBoxFileName.Text += "[recipients]";
		}

		private void m_menuAddSubject_Click(object sender, System.EventArgs e)
		{
			m_wndTextBoxFileName.Text += "[subject]";
		}

		/// <summary>
		/// Save the archive folder and grant the network service full access to it.
		/// </summary>
		private void m_wndButtonOK_Click(object sender, System.EventArgs e)
		{
			// The path and the name format (which the Add menu changes from code, past the binding) are
			// stored before the permission change, so they are kept even when that change
			// fails. The OK button's DialogResult closes the dialog either way.
			Settings.ArchiveFolderPath = m_wndTextBoxFolder.Text;
			Settings.EmlFilenameFormat = m_wndTextBoxFileName.Text;
			
			// Edit access permissions.
			try
			{
				// An empty path or a folder that does not exist makes this step or
				// GetAccessControl throw, and the exception ends in the message box below.
				DirectoryInfo dInfo = new DirectoryInfo( m_wndTextBoxFolder.Text );
            
				DirectorySecurity dSecurity = dInfo.GetAccessControl();
            
				// Get general network service identity.
				SecurityIdentifier sid = new SecurityIdentifier( "S-1-5-20" );

				// This rule means that all newly created files and folders will have full control.
				InheritanceFlags iFlags = InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit;

				// Allow the network service full control.
				FileSystemAccessRule aRule = new FileSystemAccessRule( sid, FileSystemRights.FullControl, iFlags, PropagationFlags.None, AccessControlType.Allow );

				// This adds to the folder's existing access list rather than replacing it.
				dSecurity.AddAccessRule( aRule );
				// Writes the changed access list back to the folder; this needs the right to
				// change its permissions, otherwise the call throws.
				dInfo.SetAccessControl( dSecurity );
			}
			catch( Exception ex )
			{
				// Only the exception text is shown; nothing is retried and the stored path is not
				// cleared.
				MessageBox.Show( ex.Message );
			}
		}
	}
}
