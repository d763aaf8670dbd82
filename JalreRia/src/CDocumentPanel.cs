/*
 * Hosts an editor panel and a library panel that fill the same area, and switches between them by
 * toggling their visibility. Commands from the editor dispatcher arrive at the public
 * ProcessCommand, which passes them to a container of typed handlers, one per command class,
 * registered in the constructor. InitializePanel stores the editor config, initializes both child
 * panels and only then subscribes to the dispatcher, so handlers that read the config run after it
 * is set. Loading a library item copies its templates into the shared editor config and reloads
 * the editor; exporting builds a library item from the editor and adds it to the library. The
 * dirty-state properties forward to the editor panel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace JalreRia
{
    using global::Common;
    using Common;
    using Common.Commands;
    using C2Common;
    using C2Common.Multimethods;
    using JalreRia.HTML.Commands;
    using C2Common.Patterns;


    /// <summary>
    /// Class Panel for work with RTF and HTML texts
    /// </summary>
    public partial class CDocumentPanel : UserControl
    {
        #region Public Methods

        /// <summary>
        /// Each entry pairs a command class with the private ProcessCommand overload that handles
        /// it; every handler returns a bool.
        /// </summary>
        private CMethodsContainerEx<ICmd> m_processingMethods = new CMethodsContainerEx<ICmd>();
        public CDocumentPanel()
        {

            // Creates both child panels before any handler can touch them.
            InitializeComponent();

            // register command processing methods
            m_processingMethods.Add(
                new CMethodPtrEx<CCmdSwitchToEditor, ICmd>(
                    new Function<CCmdSwitchToEditor, bool>(ProcessCommand)));

            // The library load and export handlers below depend on m_editorConfig, which is set
            // only by InitializePanel.
            m_processingMethods.Add(
                new CMethodPtrEx<CCmdLoadSignatureFromLibrary, ICmd>(
                    new Function<CCmdLoadSignatureFromLibrary, bool>(ProcessCommand)));
            m_processingMethods.Add(
                new CMethodPtrEx<CCmdExportTemplateToLibrary, ICmd>(
                    new Function<CCmdExportTemplateToLibrary, bool>(ProcessCommand)));

            // HTML view state
            m_processingMethods.Add(
                new CMethodPtrEx<CCmdChangeViewToHtmlSource, ICmd>(
                    new Function<CCmdChangeViewToHtmlSource, bool>(ProcessCommand)));

            m_processingMethods.Add(
                new CMethodPtrEx<CCmdChangeViewToHtmlDesign, ICmd>(
                    new Function<CCmdChangeViewToHtmlDesign, bool>(ProcessCommand)));


        }

        /// <summary>
        /// Shared with the editor panel and library panel through InitializePanel; the load handler
        /// writes templates into it, and the export handler reads its Urls.
        /// </summary>
        IEditorStartupConfig m_editorConfig;

        /// <summary>
        /// Initialize the panel
        /// </summary>
        /// <param name="ribbonExt">Instance of main ribbon extender object</param>
        /// <param name="renderer">Ribbon renderer</param>
        public void InitializePanel(IRibbonExt ribbonExt, IEditorStartupConfig editorConfig, FluentUI.RibbonRenderer renderer)
        {
            // The config is stored before the dispatcher subscription, so no command reaches a
            // handler while it is still null.
            m_editorConfig = editorConfig;
            m_editorPanel.InitializePanel(ribbonExt, editorConfig, renderer);
            m_libraryPanel.InitializePanel(editorConfig);

            // Register commands  processor
            CCommandDispatchers.Instance.Editor.OnCommandReceived +=
                new Action<object, ICmd>(ProcessCommand);

        }


        /// <summary>
        /// Process generic commands
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="cmd">Incoming command object</param>
        public void ProcessCommand(object sender, ICmd cmd)
        {
            // Any exception thrown by a handler is swallowed here, so it never reaches the
            // dispatcher that raised the event. The handler's bool result is discarded.
            try
            {

                m_processingMethods.Invoke(cmd);

            }
            catch // all processors on one container should be in try-catch block
            {

            }
        }

        #endregion

        #region Private Methods

        private bool ProcessCommand(CCmdChangeViewToHtmlDesign cmd)
        {

            // Checks the design-view ribbon item and unchecks the source-view item so the two stay
            // mutually exclusive.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.HtmlDesignView, true));
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.HtmlSourceView, false));

            return false;
        }
        private bool ProcessCommand(CCmdChangeViewToHtmlSource cmd)
        {
            // The source view only clears the status and properties panels and leaves the ribbon
            // check state as it is.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateClearStatusPanel());
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateClearPropertiesPanel());

            return false;
        }

        private bool ProcessCommand(CCmdSwitchToEditor cmd)
        {

            // Only the Library type changes these flags. For example, Library shows the library
            // panel and returns true, and any other type shows the editor and returns false.
            bool removeFocus = false;
            bool showLibraryPanel = false;
            switch (cmd.Type)
            {
                case CCmdSwitchToEditor.EditorType.Library:
                    showLibraryPanel = true;
                    removeFocus = true;
                    break;
            }

            // Exactly one of the two docked panels is visible after this step.
            m_editorPanel.Visible = !showLibraryPanel;
            m_libraryPanel.Visible = showLibraryPanel;
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateClearStatusPanel());
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateClearPropertiesPanel());
            return removeFocus;
        }

        /// <summary>
        /// Loads templates of the signature from the library
        /// </summary>
        /// <param name="cmd">Command object</param>
        private bool ProcessCommand(CCmdLoadSignatureFromLibrary cmd)
        {
            // With nothing selected, the handler returns true and changes nothing.
            Settings.CLibraryItem selected = m_libraryPanel.SelectedItem;
            if (selected == null)
                return true;

            using (new CWaitCursor())
            {
                // The clone is edited, so the library item's own HTML templates keep their
                // original text.
                SELRANO.Shared.Settings.CDisclaimerTemplatesHtml tmp_templates_html = selected.HtmlTemplates.Clone();
                CRelativePathsRemover temp_remover = null;
                // If the config is also a library config with a loader, paths are resolved against
                // the directory of the loader's conf file. Otherwise the remover is built from the
                // product name.
                ILibraryStartupConfig library_config = m_editorConfig as ILibraryStartupConfig;
                if (null != library_config && null != library_config.LibraryItemsLoader)
                {
                    temp_remover = new JalreRia.Preview.CLibraryRelativePathRemoverManual(Path.GetDirectoryName(library_config.LibraryItemsLoader.ConfFilePath));
                }
                else
                {
                    temp_remover = new JalreRia.Preview.CLibraryRelativePathRemoverAuto(m_editorConfig.CommonConfig.ProductName);
                }
                // The same remover rewrites all four template sides.
                tmp_templates_html.Left.TemplateText = temp_remover.Proceed(tmp_templates_html.Left.TemplateText);
                tmp_templates_html.Top.TemplateText = temp_remover.Proceed(tmp_templates_html.Top.TemplateText);
                tmp_templates_html.Right.TemplateText = temp_remover.Proceed(tmp_templates_html.Right.TemplateText);
                tmp_templates_html.Bottom.TemplateText = temp_remover.Proceed(tmp_templates_html.Bottom.TemplateText);

                // RTF and plain-text templates are copied without path processing. LoadData comes
                // after all three copies so the editor shows the new templates.
                m_editorConfig.TemplatesHtml.CopyFrom(tmp_templates_html);
                m_editorConfig.TemplatesRtf.CopyFrom(selected.RtfTemplates);
                m_editorConfig.TemplatesPureText.CopyFrom(selected.TextTemplates);
                m_editorPanel.LoadData();
            }

            // The tab switch is sent after the wait cursor's using block has ended.
            CCommandDispatchers.Instance.Editor.SendCommand(this,
            new CCmdSwitchToTab(CDynamicTexts.IDS_HTML_TAB_CAPTION));

            

            return true;

        }

        /// <summary>
        /// Store a current template in the library
        /// </summary>
        /// <param name="cmd">Command object</param>
        private bool ProcessCommand(CCmdExportTemplateToLibrary cmd)
        {
            // The dialog gets the current library item names, presumably so it can check the name
            // entered against them. Cancelling returns true and adds nothing.
            Library.CDlgEnterLibraryItemName dlg = new Library.CDlgEnterLibraryItemName(m_editorConfig.Urls);
            dlg.NamesList = m_libraryPanel.LibraryItems;

            if (DialogResult.OK != dlg.ShowDialog())
                return true;

            // The item is built from the editor's current content under the chosen name, and then
            // the view switches to the library tab.
            Settings.CLibraryItem item = m_editorPanel.CreateLibraryItem(dlg.ItemName);
            m_libraryPanel.AddItem(item);

            CCommandDispatchers.Instance.Editor.SendCommand(this, 
            new CCmdSwitchToTab(CSingletonT<CDynamicTexts>.Instance.GetText(EnumEditorCustomizableTexts.IDS_HTML_LIBRARY_CAPTION)));
            
            return true;
        }
        /// <summary>
        /// информация об изменении содержимого в редакторе
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Forwards to the editor panel, which holds the dirty state.
                return m_editorPanel.IsDirty;
            }
        }
        /// <summary>
        /// информация об изменении содержимого в RTF-редакторе
        /// </summary>
        public bool IsPanelRTFDirty
        {
            get
            {
                // Forwards the RTF editor's dirty flag from the editor panel.
                return m_editorPanel.IsPanelRTFDirty;
            }
        }
        /// <summary>
        /// информация об изменении содержимого в HTML-редакторе
        /// </summary>
        public bool IsPanelHTMLDirty
        {
            get
            {
                // Forwards the HTML editor's dirty flag from the editor panel.
                return m_editorPanel.IsPanelHTMLDirty;
            }
        }
        /// <summary>
        /// информация об изменении содержимого в простом-текст-редакторе
        /// </summary>
        public bool IsPanelPlainTextDirty
        {
            get
            {
                // Forwards the plain-text editor's dirty flag from the editor panel.
                return m_editorPanel.IsPanelPlainTextDirty;
            }
        }
        #endregion
    }
}
