/*
 * Supplies the template editor's ribbon content: the tab list, quick-access New, Undo and Redo
 * buttons, main menu items and logo image. Initialize must run before Tabs is read, because each
 * tab is built from the stored startup config. QuickAccessBarItems must be read before any state
 * command arrives, because the state handlers write to the undo and redo buttons it creates.
 * Editor commands reach a multimethod table that picks a ProcessCommand overload by the command's
 * runtime type. Each getter creates new controls on every read and overwrites the stored fields
 * with the newest instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using JalreRia.Library;
using Common;
using FluentUI.RibbonHelpers;
using JalreRia.ImportExport;
using JalreRia.Common;
using JalreRia.Common.Commands;
using System.Windows.Forms;
using JalreRia.PureText.Commands;
using JalreRia.HTML.Commands;
using JalreRia.RTF.Commands;
using C2Common.Multimethods;
using C2Common;
using C2Common.Patterns;
using C2WinControls;

namespace JalreRia.PredefinedRibbon
{
    public class CRibbonExtTemplateEditor : JalreRia.Common.IRibbonExt, FluentUI.RibbonHelpers.IRibbonExt
    {
        protected IEditorStartupConfig m_startupConfig;
        private FluentUI.RibbonButton m_wndButtonUndo;
        private FluentUI.RibbonButton m_wndButtonRedo;
        protected FluentUI.RibbonTab m_htmlTab = null;
        protected FluentUI.RibbonTab m_rtfTab = null;
        protected FluentUI.RibbonTab m_plainTab = null;
        protected CRibbonLibraryTab m_libraryTab = null;

        /// <summary>
        /// Maps state-command types to their handlers. The table is filled once in the constructor
        /// and consulted for every dispatcher command.
        /// </summary>
        private CMethodsContainer<ICmd> m_multimethods = new CMethodsContainer<ICmd>();
        public CRibbonExtTemplateEditor()
        {
            // Registers the four state overloads, one per editor view, so each view's state
            // message updates the undo and redo buttons.
            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlDesignView, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlSourceView, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdStateText,ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdStateRtf,ICmd>(ProcessCommand));
        }
        public void Initialize(IEditorStartupConfig  editorConfig)
        {
            m_startupConfig = editorConfig;
            // Subscribes the two-argument ProcessCommand, so every editor command passes through
            // the multimethod table.
            CCommandDispatchers.Instance.Editor.OnCommandReceived += ProcessCommand;
        }
		/// <summary>
		/// Builds fresh tab instances on each read. HTML and library tabs are always added, and RTF
		/// and plain-text tabs only when the config enables them. For example, RTFEnabled true and
		/// PlainTextEnabled false gives three tabs: HTML, RTF, Library.
		/// </summary>
		public virtual List<FluentUI.RibbonTab> Tabs
		{
			get
			{
				List <FluentUI.RibbonTab> ret = new List<FluentUI.RibbonTab>();

				m_htmlTab = new HTML.CRibbonHtmlTab(m_startupConfig);
				ret.Add(m_htmlTab);
                if (m_startupConfig.RTFEnabled)
                {
                    m_rtfTab = new RTF.CRibbonRtfTab(m_startupConfig);
                    ret.Add(m_rtfTab);
                }
                if (m_startupConfig.PlainTextEnabled)
                {
                    m_plainTab = new  PureText.CRibbonPlainTextTab(m_startupConfig);
                    ret.Add(m_plainTab);
                }

                
                m_libraryTab = new CRibbonLibraryTab(m_startupConfig);
                ret.Add(m_libraryTab);

				return ret;
			}
		}

		/// <summary>
		/// Hides the quick-access drop-down menu button.
		/// </summary>
		public virtual bool QuickAccessBarDropDownMenuButtonVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns three buttons in the order New, Undo, Redo. Undo and Redo are kept in fields
		/// because the state handlers enable and disable them later.
		/// </summary>
		public virtual List<FluentUI.RibbonItem> QuickAccessBarItems
		{
			get
			{
				List<FluentUI.RibbonItem> ret = new List<FluentUI.RibbonItem>();
                FluentUI.RibbonButton wndButton;

                wndButton = new FluentUI.RibbonButton();
                ret.Add(wndButton);
                wndButton.Click += OnNewButton_Click;
                wndButton.ToolTip = "New";
                wndButton.SmallImage = JalreRia.Properties.Resources.NewDocument_16x16;


                m_wndButtonUndo = new FluentUI.RibbonButton();
                ret.Add(m_wndButtonUndo);
                m_wndButtonUndo.ToolTip = "Undo";
                // Undo and Redo only send a command through the dispatcher; the receiver of the
                // command does the actual undo or redo.
                m_wndButtonUndo.Click += (object s, EventArgs e) =>
                                             {
                                                 CCommandDispatchers.Instance.Editor.SendCommand(this,
                                                                                                 new
                                                                                                     CCmdUndoRedo(
                                                                                                     UndoRedoCmd.Undo));
                                             };
                m_wndButtonUndo.SmallImage = JalreRia.Properties.Resources.Undo_16x16;

                m_wndButtonRedo = new FluentUI.RibbonButton();
                ret.Add(m_wndButtonRedo);
                m_wndButtonRedo.ToolTip = "Redo";
                m_wndButtonRedo.Click += (object s, EventArgs e) =>
                {
                    CCommandDispatchers.Instance.Editor.SendCommand(this,
                                                                    new
                                                                        CCmdUndoRedo(
                                                                        UndoRedoCmd.Redo));
                };
                m_wndButtonRedo.SmallImage = JalreRia.Properties.Resources.Redo_16x16;

                return ret;
			}
		}

		public virtual Image MainMenuImage
		{
			get
			{
				return JalreRia.Properties.Resources.CalneLiaLogoRibbon;
			}
		}

        /// <summary>
        /// Shared by the quick-access New button and the main-menu New item. Only a Yes answer
        /// sends CCmdNew, and exceptions are swallowed.
        /// </summary>
        protected virtual void OnNewButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogResult.Yes != MessageBox.Show(
                                            CDynamicTexts.IDS_LOSING_CHANGES_CONTINUE,
                                            CSingletonT<CDynamicTexts>.Instance.ProductName,
                                            
                                            MessageBoxButtons.YesNo, 
                                            MessageBoxIcon.Question))
                {
                    return;
                }
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdNew());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds three new menu items on each read. The New item reuses OnNewButton_Click, so both
        /// entry points share the same confirmation.
        /// </summary>
        public virtual List<FluentUI.RibbonItem> MainMenuItems
		{
			get
			{
				List<FluentUI.RibbonItem> ribbonMenuItems = new List<FluentUI.RibbonItem>();
                
                FluentUI.RibbonDescriptionMenuItem wndButton = new FluentUI.RibbonDescriptionMenuItem();
				ribbonMenuItems.Add(wndButton);
                wndButton.Text = "New";
                wndButton.Description = "It will clear all signatures";
                wndButton.Click += OnNewButton_Click;
                wndButton.Image = JalreRia.Properties.Resources.NewDocument2_32x32;

                
                FluentUI.RibbonDescriptionMenuItem wndImportButton = new FluentUI.RibbonDescriptionMenuItem();
                ribbonMenuItems.Add(wndImportButton);
                wndImportButton.Text = "Import signature from disk";
                wndImportButton.Description = "It will load signature from disk";
                wndImportButton.Click += OnImportButton_Click;
                wndImportButton.Image = JalreRia.Properties.Resources.Import_32x32;

                


                FluentUI.RibbonDescriptionMenuItem wndExportButton = new FluentUI.RibbonDescriptionMenuItem();
                ribbonMenuItems.Add(wndExportButton);
                wndExportButton.Text = "Export signature to library";
                wndExportButton.Description = "It will export signature to library";
                wndExportButton.Click += OnExportButton_Click;
                wndExportButton.Image = JalreRia.Properties.Resources.Export_32x32;
				
                
				return ribbonMenuItems;
			}
		}

         /// <summary>
         /// Sends the export command with no confirmation and discards any exception.
         /// </summary>
         protected virtual void OnExportButton_Click(object sender, EventArgs e)
        {
           
            try
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdExportTemplateToLibrary());
            }
            catch 
            {
            }

        }
        /// <summary>
        /// Import runs in four steps: pick one file, let the importer process it, ask for the
        /// insert place, then send the import command with the importer's type and result. Unlike
        /// the other handlers, a failure here is reported through CDlgErrorReport instead of being
        /// swallowed.
        /// </summary>
        protected virtual void OnImportButton_Click(object sender, EventArgs e)
        {
            
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                
                // Offers three filter entries; the format later passed on comes from
                // importer.DisclaimerType, not from the chosen filter.
                dlg.Filter = "HTML files (*.html, *.htm)|*.html;*.htm|Text files (*.txt)|*.txt|RTF files (*.rtf)|*.rtf";

                
                
                dlg.Multiselect = false;
                if (DialogResult.OK != dlg.ShowDialog())
                {
                   
                    return;
                }
                CDisclaimerImporter importer = new CDisclaimerImporter(dlg.FileName);
                // When Proceed returns false, the import ends without a message or command.
                if (importer.Proceed())
                {
                    CDlgSelectSignatureInsertPlace dlgPlace = new CDlgSelectSignatureInsertPlace();
                    // Left and right placement is offered only for HTML disclaimers.
                    dlgPlace.EnableLeftRight = importer.DisclaimerType == DisclaimerFormat.HTML;
                    if (dlgPlace.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    CCommandDispatchers.Instance.Editor.SendCommand(this,
                                                                    new CCmdImportSignature(importer.DisclaimerType,
                                                                                            dlgPlace.SelectedPlace,
                                                                                            importer.Result));
                }
                
            }
            catch(Exception ex)
            {
                CDlgErrorReport.Show("Failed to import signature.", ex);
            }
        }

        

        /// <summary>
        /// Entry point for every dispatcher command. The table forwards it to the overload
        /// registered for the command's runtime type.
        /// </summary>
        private void ProcessCommand(object sender, ICmd state)
        {
            m_multimethods.Invoke(state);
        }

        /// <summary>
        /// The four state overloads have the same body: each copies CanUndo and CanRedo onto the
        /// buttons.
        /// </summary>
        private void ProcessCommand(CCmdStateHtmlDesignView state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }
        private void ProcessCommand(CCmdStateHtmlSourceView state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }

        private void ProcessCommand(CCmdStateText state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }

        private void ProcessCommand(CCmdStateRtf state )
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }
    }
}
