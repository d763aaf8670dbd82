/*
 * Supplies the autoresponder editor's ribbon: one tab for the mail format, quick-access New, Undo
 * and Redo buttons, and a main menu with New and Import. The constructor fixes the format and
 * registers four typed state handlers in a multimethod container. OnUpdateCommandState(ICmd)
 * dispatches an incoming state through that container to enable or disable undo and redo, then
 * passes the state on to whichever tab was created. Tabs and QuickAccessBarItems build new objects
 * on each read and keep them in fields, so updates reach only the last ones built. Initialize
 * should run before Tabs is read, because the tabs take the startup configuration then.
 * QuickAccessBarItems must be read before a matching state arrives, because the typed handlers use
 * the buttons it creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using C2Common.Multimethods;
using C2Common.Patterns;
using JalreRia.Common;
using JalreRia.Common.Commands;
using JalreRia.HTML;
using JalreRia.HTML.Commands;
using JalreRia.ImportExport;
using JalreRia.Properties;
using JalreRia.PureText;
using JalreRia.PureText.Commands;
using JalreRia.RTF.Commands;
using C2WinControls;
using Common;
using FluentUI;

namespace JalreRia.PredefinedRibbon
{
    /// <summary>
    /// Initializes ribbon interface.
    /// </summary>
    public class CRibbonExtAutoresponderEditor : IRibbonExt
    {
        #region Protected methods
        
        #region Interface IRibbonExt
        /// <summary>
        /// Only PlainText and Html produce a tab; any other format returns an empty list and leaves
        /// both tab fields unchanged. Each read replaces the stored tab, so an earlier tab stops
        /// receiving state updates.
        /// </summary>
        public virtual List<RibbonTab> Tabs
        {
            get
            {
                List<RibbonTab> tabs = new List<RibbonTab>();
                switch (m_format)
                {
                    case global::Common.EnumMailFormat.PlainText:
                        m_plainTab = new CRibbonAutoresponderPlainTextTab(m_startupConfig);
                        tabs.Add(m_plainTab);
                        break;
                    case global::Common.EnumMailFormat.Html:
                        m_htmlTab = new CRibbonAutoresponderHtmlTab(m_startupConfig);
                        tabs.Add(m_htmlTab);
                        break;
                }
                
                return tabs;
            }
        }

        public bool QuickAccessBarDropDownMenuButtonVisible { get { return false; } }

        /// <summary>
        /// Each read creates new Undo and Redo buttons and overwrites the fields, so only the most
        /// recent pair follows the editor state.
        /// </summary>
        public List<RibbonItem> QuickAccessBarItems
        {
            get
            {
                List<RibbonItem> items = new List<RibbonItem>();

                // NEW
                RibbonButton btn = new RibbonButton();
                items.Add(btn);
                btn.Click += OnNewButton_Click;
                btn.ToolTip = "New";
                btn.SmallImage = Resources.NewDocument_16x16;

                // UNDO
                m_wndButtonUndo = new RibbonButton();
                items.Add(m_wndButtonUndo);
                m_wndButtonUndo.ToolTip = "Undo";
                // Undo and redo are not done here; they are sent as commands through the editor
                // dispatcher, with this extension as sender.
                m_wndButtonUndo.Click += (s, e) => CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdUndoRedo(UndoRedoCmd.Undo));
                m_wndButtonUndo.SmallImage = Resources.Undo_16x16;

                // REDO
                m_wndButtonRedo = new RibbonButton();
                items.Add(m_wndButtonRedo);
                m_wndButtonRedo.ToolTip = "Redo";
                m_wndButtonRedo.Click += (s, e) => CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdUndoRedo(UndoRedoCmd.Redo));
                m_wndButtonRedo.SmallImage = Resources.Redo_16x16;

                return items;
            }
        }

        /// <summary>
        /// Asks for confirmation because CCmdNew discards the current content; answering No does
        /// nothing. Any exception, including one from the dialog, is swallowed without a message.
        /// </summary>
        protected virtual void OnNewButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Control confirmation
                DialogResult result = MessageBox.Show(CDynamicTexts.IDS_LOSING_CHANGES_CONTINUE, 
                                            CSingletonT<CDynamicTexts>.Instance.ProductName,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdNew());
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Both entries are built again on each read. New shares its handler with the quick-access
        /// New button, so it shows the same confirmation.
        /// </summary>
        public virtual List<RibbonItem> MainMenuItems
        {
            get
            {
                List<RibbonItem> items = new List<RibbonItem>();
                RibbonDescriptionMenuItem item;

                item = new RibbonDescriptionMenuItem();
                items.Add(item);
                item.Text = "New";
                item.Description = "It will clear all signatures";
                item.Click += OnNewButton_Click;
                item.Image = Resources.NewDocument2_32x32;

                item = new RibbonDescriptionMenuItem();
                items.Add(item);
                item.Text = "Import signature from disk";
                item.Description = "It will load signature from disk";
                item.Click += OnImportButton_Click;
                item.Image = Resources.Import_32x32;

                return items;
            }
        }

        public Image MainMenuImage
        {
            get
            {
                return Resources.CalneLiaLogoRibbon;
            }
        }

        /// <summary>
        /// Unlike New, failures here are shown to the user through CDlgErrorReport.
        /// </summary>
        protected virtual void OnImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                string filter = String.Empty;
                // A format other than Html or PlainText leaves the filter empty.
                switch (m_format)
                {
                    case global::Common.EnumMailFormat.Html:
                        {
                            filter = IDS_HTML_FILES_FILTER;
                        }
                        break;
                    case global::Common.EnumMailFormat.PlainText:
                        {
                            filter = IDS_PLAINTEXT_FILES_FILTER;
                        }
                        break;
                }
                
                OpenFileDialog fsd = new OpenFileDialog();
                fsd.Filter = filter;
                fsd.Multiselect = false;

                // Cancelling the dialog ends the import with no command sent.
                if (DialogResult.OK != fsd.ShowDialog())
                {
                    return;
                }

                CDisclaimerImporter importer = new CDisclaimerImporter(fsd.FileName);
                // The importer determines the disclaimer type. The import command, which covers
                // both signature parts, is sent only when Proceed reports success.
                if (importer.Proceed())
                {
                    CCommandDispatchers.Instance.Editor.SendCommand(this,
                        new CCmdImportSignature(importer.DisclaimerType,
                                                SignaturePart.BothParts,
                                                importer.Result));
                }
            }
            catch (Exception exc)
            {
                CDlgErrorReport.Show("Failed to import signature.", exc);
            }
        }

        public void Initialize(JalreRia.Common.IEditorStartupConfig editorConfig)
        {
            m_startupConfig = editorConfig;
        }
        #endregion

        /// <summary>
        /// The container chooses the registered handler by the state's runtime type, for example
        /// CCmdStateText goes to the CCmdStateText overload. The state is then forwarded to both
        /// tab fields that are not null, whether or not a handler matched.
        /// </summary>
        private void OnUpdateCommandState(ICmd state)
        {
            m_multimethods.Invoke(state);

            if (null != m_htmlTab)
            {
                m_htmlTab.OnUpdateCommandState(state);
            }
            if (null != m_plainTab)
            {
                m_plainTab.OnUpdateCommandState(state);
            }
        }

        /// <summary>
        /// The four typed overloads do the same thing. Each state type exposes CanUndo and CanRedo,
        /// and the quick-access buttons mirror them.
        /// </summary>
        private void OnUpdateCommandState(CCmdStateHtmlDesignView state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }

        private void OnUpdateCommandState(CCmdStateHtmlSourceView state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }

        private void OnUpdateCommandState(CCmdStateText state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }
        void OnUpdateCommandState(RTF.Commands.CCmdStateRtf state)
        {
            m_wndButtonRedo.Enabled = state.CanRedo;
            m_wndButtonUndo.Enabled = state.CanUndo;
        }

        #endregion

        #region Fields

        private CMethodsContainer<ICmd> m_multimethods = new CMethodsContainer<ICmd>(); 
        private RibbonButton m_wndButtonUndo;
        private RibbonButton m_wndButtonRedo;

        protected IEditorStartupConfig m_startupConfig;
        protected CRibbonAutoresponderHtmlTab m_htmlTab;
        protected CRibbonAutoresponderPlainTextTab m_plainTab;
        /// <summary>
        /// Html is only a field default; the constructor always overwrites it with the format
        /// passed in.
        /// </summary>
        protected global::Common.EnumMailFormat m_format = global::Common.EnumMailFormat.Html;

        /// <summary>
        /// These use the OpenFileDialog filter syntax: a label, a pipe, then patterns separated by
        /// semicolons.
        /// </summary>
        readonly string IDS_HTML_FILES_FILTER = "HTML files (*.html, *.htm)|*.html;*.htm";
        readonly string IDS_PLAINTEXT_FILES_FILTER = "Text files (*.txt)|*.txt";

        #endregion

        /// <summary>
        /// Each CMethodPtr's first type argument selects the matching private overload. The ICmd
        /// overload itself is not registered, so the dispatcher does not call back into itself.
        /// </summary>
        public CRibbonExtAutoresponderEditor
        (
            global::Common.EnumMailFormat format
        )
        {
            m_format = format;

            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlDesignView, ICmd>(OnUpdateCommandState));
            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlSourceView, ICmd>(OnUpdateCommandState));
            m_multimethods.Add(new CMethodPtr<CCmdStateText, ICmd>(OnUpdateCommandState));
            m_multimethods.Add(new CMethodPtr<RTF.Commands.CCmdStateRtf, ICmd>(OnUpdateCommandState));
        }


    }
}
