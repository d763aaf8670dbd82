/*
 * Hosts the editor's main ribbon window. The constructor initializes the shared dynamic texts,
 * builds the designer layout, initializes the ribbon extension and the ribbon, document and status
 * panels, and then subscribes to the editor command dispatcher. A CCmdSaveAndClose command runs
 * SaveAndClose, which may stop to offer creating missing templates; otherwise it sends CCmdSave
 * and closes. Closing with unsaved changes goes through AskUserAboutSaveChanges and
 * AskForMissingTemplates, which read the document panel's per-format dirty flags, the ribbon's
 * full mode and the templates in m_editorConfig. The m_bSaveAndClose flag carries a save already
 * done by SaveAndClose into closing, so the prompt and a second save are skipped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FluentUI;
using Common;
using C2Common;
using C2Common.Patterns;

namespace JalreRia
{
    public class CDlgMainWindow : RibbonForm, IPersistWindow
    {
        #region IPersistWindow Members

        /// <summary>
        /// Constant identifier this window reports through IPersistWindow.
        /// </summary>
        public string PersistWindowID
        {
            get { return "{9149A12B-8108-40af-911A-5CA306DFB167}"; }
        }

        #endregion

        /// <summary>
        /// Created in the constructor with this form and kept in this field for the form's
        /// lifetime.
        /// </summary>
        CPersistMainWindowState m_persistWindowState;

        #region Public members
        public CDlgMainWindow(JalreRia.Common.IRibbonExt ribbonExt, JalreRia.Common.IEditorStartupConfig editorConfig)
        {
            // Initialized first because ProductName is read from these texts for the window title
            // two lines below.
            CSingletonT<JalreRia.Common.CDynamicTexts>.Instance.Initialize(editorConfig);

            this.InitializeComponent();
            this.Text = CSingletonT<JalreRia.Common.CDynamicTexts>.Instance.ProductName;


            this.ShowInTaskbar = false;

            // To correct difference in font sizes settings between designer and runtime
            m_ribbonPanel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 8);

            // Persistent window object
            m_persistWindowState = new CPersistMainWindowState(this);

            // Content area background to match WebView's background
            this.BackColor = Color.FromArgb(83, 83, 83);

            m_editorConfig = editorConfig;
            // ribbonExt is initialized before any panel receives it, and the ribbon panel before
            // the other two, because the document and status panels are given
            // m_ribbonPanel.Renderer.
            ribbonExt.Initialize(m_editorConfig);
            m_ribbonPanel.InitializePanel(ribbonExt, editorConfig);
            m_documentPanel.InitializePanel(ribbonExt, editorConfig, m_ribbonPanel.Renderer);
            m_statusPanel.InitializePanel(ribbonExt, editorConfig, m_ribbonPanel.Renderer);

            // Subscribed last, once all panels are ready; this handler, like every other one on
            // the editor dispatcher, is removed by UnadviseAllSubscribers when the form actually
            // closes.
            global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += ProcessCommand; 
        }

        /// <summary>
        /// Reacts only to CCmdSaveAndClose; every other command on the editor dispatcher is ignored
        /// here.
        /// </summary>
        public void ProcessCommand(object sender, ICmd cmd)
        {
            if (cmd is JalreRia.Common.Commands.CCmdSaveAndClose)
            {
                SaveAndClose();
            }
        }

        private void SaveAndClose()
        {
            // True means the user chose to create the missing templates, so the window stays open
            // and nothing is saved.
            if (AskForMissingTemplates())
            {
                return;
            }

            using (new CWaitCursor())
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new JalreRia.Common.Commands.CCmdSave());
            }

            DialogResult = DialogResult.OK;
            // Set before Close so that, if FormClosing still finds the panel dirty,
            // AskUserAboutSaveChanges returns OK at once and neither a prompt nor a second save
            // follows.
            m_bSaveAndClose = true;
            Close();
        }


        #endregion

        #region Event handlers
        /// <summary>
        /// Closing is cancelled when the user picks Cancel, when the prompt returns Cancel
        /// because templates were found missing, or when saving fails. All dispatcher subscribers are removed only when
        /// the close goes ahead. A failed save is reported to the user; other exceptions are swallowed so they never block closing.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_documentPanel.IsDirty)
                {
                    // Yes saves and then closes, No closes without saving, and Cancel keeps the
                    // window open. OK, returned for the save-and-close flag or when no prompt is
                    // needed, matches neither branch and closes without saving.
                    DialogResult dialogRes = AskUserAboutSaveChanges();
                    if (dialogRes == DialogResult.Yes)
                    {
                        try
                        {
                            using (new CWaitCursor())
                            {
                                CCommandDispatchers.Instance.Editor.SendCommand(this, new JalreRia.Common.Commands.CCmdSave());

                                DialogResult = DialogResult.OK;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Changes could not be saved: " + ex.Message,
                                    "Save Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (dialogRes == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Removes every subscriber of the editor dispatcher, not only this form's handler,
                // and runs only once the close is certain.
                CCommandDispatchers.Instance.Editor.UnadviseAllSubscribers();
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Returns Yes, No or Cancel from the prompt. A Yes becomes Cancel if the user then opts to
        /// create missing templates. OK is returned when no prompt is shown.
        /// </summary>
        private DialogResult AskUserAboutSaveChanges()
        {
            bool bRTFDirty = m_documentPanel.IsPanelRTFDirty;
            bool bPlainTextDirty = m_documentPanel.IsPanelPlainTextDirty;
            bool bHTMLDirty = m_documentPanel.IsPanelHTMLDirty;

            if (m_bSaveAndClose)
            {
                m_bSaveAndClose = false;
                return DialogResult.OK;
            }

            // Prompts unless the ribbon is in full mode with no bottom HTML template text and no
            // dirty format panel. For example, full mode, a null bottom template and all three
            // flags false return OK without asking.
            if (!m_ribbonPanel.IsInFullMode ||
                    m_editorConfig.TemplatesHtml.Bottom.TemplateText != null ||
                    bRTFDirty ||
                    bPlainTextDirty ||
                    bHTMLDirty)
            {
                DialogResult res = MessageBox.Show("Do you want to save changes?",
                        "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    if (AskForMissingTemplates())
                    {
                        return DialogResult.Cancel;
                    }
                }

                return res;
            }
            else
            {
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes to creating templates, which makes both
        /// callers abort. It asks only in full mode when both the top and bottom HTML template
        /// texts are null.
        /// </summary>
        private bool AskForMissingTemplates()
        {
            bool bRTFDirty = m_documentPanel.IsPanelRTFDirty;
            bool bPlainTextDirty = m_documentPanel.IsPanelPlainTextDirty;
            bool bHTMLDirty = m_documentPanel.IsPanelHTMLDirty;

            if (m_ribbonPanel.IsInFullMode)
            {
                if (m_editorConfig.TemplatesHtml.Bottom.TemplateText == null &&
                    m_editorConfig.TemplatesHtml.Top.TemplateText == null)
                {
                    // Passes unless all three dirty flags are true.
                    if (!bRTFDirty ||
                        !bPlainTextDirty ||
                        !bHTMLDirty
                        )
                    {
                        // bNothingDirty stays true until the first format is added to the text,
                        // and after that it decides whether a separator is needed.
                        bool bNothingDirty = true;
                        int iDirtyCount = 0;
                        string strWhichDirty = "";
                        // Lists formats whose dirty flag is false. HTML is listed whatever the
                        // configuration; RTF and Plain Text are listed only when enabled.
                        if (!bHTMLDirty)
                        {
                            strWhichDirty += "HTML";
                            bNothingDirty = false;
                            iDirtyCount++;
                        }
                        if (!bRTFDirty && m_editorConfig.RTFEnabled)
                        {
                            if (!bNothingDirty)
                            {
                                strWhichDirty += " and ";
                            }
                            strWhichDirty += "RTF";
                            bNothingDirty = false;
                            iDirtyCount++;
                        }
                        if (!bPlainTextDirty && m_editorConfig.PlainTextEnabled)
                        {
                            if (!bNothingDirty)
                            {
                                // A third entry turns the earlier ' and ' into a comma. For
                                // example, HTML and RTF listed give 'HTML and RTF', and adding
                                // Plain Text gives 'HTML, RTF and Plain Text' with iDirtyCount 3.
                                strWhichDirty = strWhichDirty.Replace(" and ", ", ");
                                strWhichDirty += " and ";
                            }
                            strWhichDirty += "Plain Text";
                            bNothingDirty = false;
                            iDirtyCount++;
                        }

                        string strSRatio = "";
                        string strSRatioPlural = "is";
                        // With more than one format the message uses plural forms: 'templates',
                        // 'formats', 'are'.
                        if (iDirtyCount > 1)
                        {
                            strSRatio = "s";
                            strSRatioPlural = "are";
                        }
                        if (!bNothingDirty)
                        {
                            string strMsg = string.Format("The signature template{0} for format{0} {1} {2} still empty. This can result in no signature/disclaimer at all being inserted to some messages." +
                                Environment.NewLine + Environment.NewLine +
                                "Would you like to create the missing template{0} now?", strSRatio, strWhichDirty, strSRatioPlural);

                            CDlgSaveAndExitQuestion dlg = new CDlgSaveAndExitQuestion(strMsg, m_editorConfig.Urls.UrlHelpTemplateEditorConvert);

                            // Any answer other than Yes falls through to false, so the caller's
                            // save goes ahead.
                            DialogResult dlgRes = dlg.ShowDialog();
                            if (dlgRes == DialogResult.Yes)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }


        #endregion

        #region Protected members
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgMainWindow));
            this.m_ribbonPanel = new JalreRia.CRibbonPanel();
            this.m_documentPanel = new JalreRia.CDocumentPanel();
            this.m_statusPanel = new JalreRia.StatusPanel.CStatusPanel();
            this.SuspendLayout();
            // 
            // m_ribbonPanel
            // 
            this.m_ribbonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.m_ribbonPanel.BorderMode = FluentUI.RibbonWindowMode.NonClientArea;
            this.m_ribbonPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_ribbonPanel.Location = new System.Drawing.Point(0, 0);
            this.m_ribbonPanel.MinimizeButtonVisible = true;
            this.m_ribbonPanel.Minimized = false;
            this.m_ribbonPanel.Name = "m_ribbonPanel";
            // 
            // 
            // 
            this.m_ribbonPanel.OrbDropDown.BorderRoundness = 8;
            this.m_ribbonPanel.OrbDropDown.ContentButtonsWidth = 150;
            this.m_ribbonPanel.OrbDropDown.ContentMargin = new System.Windows.Forms.Padding(6, 17, 6, 29);
            this.m_ribbonPanel.OrbDropDown.EnableContentButtonsRecent = true;
            this.m_ribbonPanel.OrbDropDown.Location = new System.Drawing.Point(0, 0);
            this.m_ribbonPanel.OrbDropDown.Name = "";
            this.m_ribbonPanel.OrbDropDown.Size = new System.Drawing.Size(527, 447);
            this.m_ribbonPanel.OrbDropDown.TabIndex = 0;
            this.m_ribbonPanel.OrbImage = null;
            // 
            // 
            // 
            this.m_ribbonPanel.QuickAcessToolbar.AltKey = null;
            this.m_ribbonPanel.QuickAcessToolbar.Image = null;
            this.m_ribbonPanel.QuickAcessToolbar.ItemMargin = new System.Windows.Forms.Padding(3,2,5,2);
            this.m_ribbonPanel.QuickAcessToolbar.MaxMediumSize = new System.Drawing.Size(0, 0);
            this.m_ribbonPanel.QuickAcessToolbar.MinLargeSize = new System.Drawing.Size(0, 0);
            this.m_ribbonPanel.QuickAcessToolbar.SmallItemMargin = new System.Windows.Forms.Padding(3,2,5,2);
            this.m_ribbonPanel.QuickAcessToolbar.Tag = null;
            this.m_ribbonPanel.QuickAcessToolbar.Text = null;
            this.m_ribbonPanel.QuickAcessToolbar.ToolTipImage = null;
            this.m_ribbonPanel.QuickAcessToolbar.Visibility = FluentUI.RibbonElementVisibility.Default;
            this.m_ribbonPanel.Size = new System.Drawing.Size(1283, 149);
            this.m_ribbonPanel.TabIndex = 0;
            this.m_ribbonPanel.TabSpacing = 6;
            // 
            // m_documentPanel
            // 
            this.m_documentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_documentPanel.Location = new System.Drawing.Point(0, 149);
            this.m_documentPanel.Name = "m_documentPanel";
            this.m_documentPanel.Size = new System.Drawing.Size(1283, 421);
            this.m_documentPanel.TabIndex = 1;
            // 
            // m_statusPanel
            // 
            this.m_statusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_statusPanel.Location = new System.Drawing.Point(0, 570);
            this.m_statusPanel.Name = "m_statusPanel";
            this.m_statusPanel.Size = new System.Drawing.Size(1283, 25);
            this.m_statusPanel.TabIndex = 2;
            // 
            // CDlgMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.Controls.Add(this.m_documentPanel);
            this.Controls.Add(this.m_statusPanel);
            this.Controls.Add(this.m_ribbonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "CDlgMainWindow3";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Set in the constructor; read by both template checks for full-mode decisions and the
        /// help URL.
        /// </summary>
        JalreRia.Common.IEditorStartupConfig m_editorConfig;
        /// <summary>
        /// One-shot flag, set by SaveAndClose and cleared by the first AskUserAboutSaveChanges call
        /// that reads it.
        /// </summary>
        bool m_bSaveAndClose;

        private System.ComponentModel.IContainer components;
        private CRibbonPanel m_ribbonPanel;
        private CDocumentPanel m_documentPanel;
        private JalreRia.StatusPanel.CStatusPanel m_statusPanel;
    }
}
