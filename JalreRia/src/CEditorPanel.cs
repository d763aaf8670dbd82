/*
 * Hosts the signature editors for HTML, RTF and plain text on the left of a split container, with
 * a properties panel on the right, and routes editor commands to typed handlers. After
 * InitializePanel subscribes to the editor dispatcher, each command arrives at the public
 * ProcessCommand, and m_processingMethods passes it to the private overload registered for its
 * runtime type in the constructor. The startup config stored by InitializePanel is the shared
 * state: LoadData copies it into the editor panels, and SaveData copies the panels back into it.
 * The preview dialog is created on the first preview command and then reused. A small helper class
 * applies configured text overrides to controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using JalreRia.Common;
using JalreRia.HTML;
using JalreRia.HTML.Commands;
using JalreRia.PureText;
using JalreRia.RTF;
using JalreRia.Common.Commands;
using JalreRia.Preview;
using C2Common.Multimethods;
using C2Common;
using JalreRia.PropertiesPanel;
using JalreRia.Settings;

namespace JalreRia
{
    /// <summary>
    /// The user control that owns the editors, the properties panel and the preview dialog, and
    /// turns dispatcher commands into calls on them.
    /// </summary>
    public class CEditorPanel : UserControl
    {
        #region Members

        /// <summary>
        /// Holds the HTML, RTF and plain-text panels. The same instance is exposed as
        /// DisclaimerDataProvider and passed to the preview dialog, so all of them read the same
        /// content.
        /// </summary>
        CControlPanelEditors m_wndEditorsControl;
        /// <summary>
        /// Stays null until the first CCmdSignaturesPreview. After that it is only hidden, never
        /// recreated.
        /// </summary>
        CDlgSignaturesPreview m_wndSignaturesPreview;
        /// <summary>
        /// Stays null until InitializePanel runs, so LoadData, SaveData and the preview dialog all
        /// depend on that call having happened first.
        /// </summary>
        IEditorStartupConfig m_editorConfig;
        private System.ComponentModel.IContainer components = null;
        private SplitContainer m_wndSplitContainer;
        private CPropertiesPanel m_wndPropertiesControl;
        /// <summary>
        /// Maps each concrete command type to its handler. Invoke selects the entry by the
        /// command's runtime type.
        /// </summary>
        private CMethodsContainer<ICmd> m_processingMethods = new CMethodsContainer<ICmd>();

        #endregion  // Members

        #region Methods

        #region Constructors
        public CEditorPanel()
        {
            InitializeComponent();

            // Each registration binds one private overload through its generic command type. A new
            // command needs both an overload below and a line here, or the panel will not handle
            // it.
            m_processingMethods.Add(new CMethodPtr<CCmdSignaturesPreview, ICmd>(ProcessCommand));
            m_processingMethods.Add(new CMethodPtr<CCmdConvertSignatureTo, ICmd>(ProcessCommand));
            m_processingMethods.Add(new CMethodPtr<CCmdNew, ICmd>(ProcessCommand));
            m_processingMethods.Add(new CMethodPtr<CCmdImportSignature, ICmd>(ProcessCommand));
            // The full type name pins this entry to the CCmdSave in JalreRia.Common.Commands. The
            // matching handler uses the same full name, so the two types agree.
            m_processingMethods.Add(new CMethodPtr<JalreRia.Common.Commands.CCmdSave, ICmd>(ProcessCommand));
        }

        #endregion  // Constructors

        #region Functions

        /// <summary>
        /// The order matters. The config is stored first because LoadData reads it, and the editor
        /// and property panels are initialized before LoadData writes into them. Each call adds
        /// another dispatcher subscription, so after a second call every command would be handled
        /// twice.
        /// </summary>
        public void InitializePanel(IRibbonExt ribbonExt, IEditorStartupConfig editorConfig, FluentUI.RibbonRenderer renderer)
        {
            m_editorConfig = editorConfig;

            CCommandDispatchers.Instance.Editor.OnCommandReceived += new C2Common.Action<object, ICmd>(ProcessCommand);

            m_wndEditorsControl.InitializePanels(ribbonExt, editorConfig);
            m_wndPropertiesControl.InitializePanel(m_wndSplitContainer, renderer);
            LoadData();
        }

        /// <summary>
        /// Entry point whose signature matches the dispatcher's Action&lt;object, ICmd&gt;. The
        /// sender is ignored, and routing depends only on the command's type.
        /// </summary>
        public void ProcessCommand(object sender, ICmd command)
        {
            m_processingMethods.Invoke(command);
        }

        /// <summary>
        /// Works as a toggle. If the dialog is visible, it is hidden and reset to the HTML tab.
        /// Otherwise the tab for cmd.Format is selected and the dialog is shown in front.
        /// </summary>
        private void ProcessCommand(CCmdSignaturesPreview cmd)
        {
            // The wait cursor covers only the step that may construct the dialog. Later calls
            // return at once from EnsureSignaturePreviewWindowExist.
            using (new CWaitCursor())
            {
                EnsureSignaturePreviewWindowExist();
            }

            if (m_wndSignaturesPreview.Visible)
            {
                m_wndSignaturesPreview.Hide();
                // Resetting to HTML on hide means a format not listed below reopens on the HTML
                // tab. On the first show, such a format leaves the dialog's own default tab.
                m_wndSignaturesPreview.SwitchToHtmlTab();
            }
            else
            {
                // A format outside these three cases selects no tab, and the dialog shows whatever
                // tab it is already on.
                switch (cmd.Format)
                {
                    case DisclaimerFormat.Html:
                        m_wndSignaturesPreview.SwitchToHtmlTab();
                        break;

                    case DisclaimerFormat.Rtf:
                        m_wndSignaturesPreview.SwitchToRtfTab();
                        break;

                    case DisclaimerFormat.PlainText:
                        m_wndSignaturesPreview.SwitchToPlainTextTab();
                        break;
                }

                m_wndSignaturesPreview.Show();
                m_wndSignaturesPreview.BringToFront();
            }
        }

        /// <summary>
        /// Each conversion type maps to exactly one call on the editors control. A value not listed
        /// does nothing.
        /// </summary>
        private void ProcessCommand(CCmdConvertSignatureTo cmd)
        {
            switch (cmd.Type)
            {
                case CCmdConvertSignatureTo.ConversionType.HtmlToRtf:
                    m_wndEditorsControl.ConvertFromHtmlToRTF();
                    break;

                case CCmdConvertSignatureTo.ConversionType.HtmlToPureText:
                    m_wndEditorsControl.ConvertFromHtmlToPlainText();
                    break;

                case CCmdConvertSignatureTo.ConversionType.RtfToHtml:
                    m_wndEditorsControl.ConvertFromRtfToHtml();
                    break;

                case CCmdConvertSignatureTo.ConversionType.RtfToPureText:
                    m_wndEditorsControl.ConvertFromRtfToPureText();
                    break;

                case CCmdConvertSignatureTo.ConversionType.PureTextToHtml:
                    m_wndEditorsControl.ConvertFromTextToHtml();
                    break;

                case CCmdConvertSignatureTo.ConversionType.PureTextToRtf:
                    m_wndEditorsControl.ConvertFromTextToRtf();
                    break;
            }
        }

        /// <summary>
        /// Clears only the on-screen editors and properties. m_editorConfig keeps its values until
        /// the next SaveData.
        /// </summary>
        private void ProcessCommand(CCmdNew cmd)
        {
            this.m_wndEditorsControl.Clear();
            this.m_wndPropertiesControl.Clear();
        }

        /// <summary>
        /// Fixed sequence: switch to HTML design view, import the value, check the ribbon item for
        /// the imported part and uncheck the other three, show that part's view and hide the rest,
        /// then switch to the tab for the format. For example, Part = Left with Format = Rtf leaves
        /// only ExtendedElementLeft checked, only the Left part shown, and the RTF tab active.
        /// </summary>
        private void ProcessCommand(CCmdImportSignature cmd)
        {
            using (new CWaitCursor())
            {
                // The view change is sent before Import is called, so the import is requested with
                // the HTML editor already told to use design view.
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlDesign());
                m_wndEditorsControl.Import(cmd.Format, cmd.Part, cmd.Value);
                switch (cmd.Part)
                {
                    // The four cases have the same shape and differ only in which part is set to
                    // true. The unchecks come in a different order per case, but each case covers
                    // all four parts once for the ribbon state and once for the part view. A part
                    // value not listed here changes neither.
                    case SignaturePart.Top:
                        {
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementTop, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementBottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementLeft, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementRight, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Left, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Right, false));
                        }
                        break;

                    case SignaturePart.Left:
                        {
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementLeft, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementBottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementTop, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementRight, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Left, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Right, false));
                        }
                        break;

                    case SignaturePart.Right:
                        {
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementRight, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementTop, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementLeft, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementBottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Right, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Left, false));
                        }
                        break;

                    case SignaturePart.Bottom:
                        {
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementBottom, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementTop, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementLeft, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.ExtendedElementRight, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom, true));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Left, false));
                            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Right, false));
                        }
                        break;
                }

                // The tab is chosen by its caption text from CDynamicTexts. A format outside these
                // three leaves the current tab selected.
                switch (cmd.Format)
                {
                    case DisclaimerFormat.Html:
                        CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSwitchToTab(CDynamicTexts.IDS_HTML_TAB_CAPTION));
                        break;

                    case DisclaimerFormat.Rtf:
                        CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSwitchToTab(CDynamicTexts.IDS_RTF_TAB_CAPTION));
                        break;

                    case DisclaimerFormat.PlainText:
                        CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSwitchToTab(CDynamicTexts.IDS_PLAIN_TEXT_TAB_CAPTION));
                        break;
                }
            }
        }

        /// <summary>
        /// Save writes only into m_editorConfig through SaveData. Any persisting of that config is
        /// left to its owner.
        /// </summary>
        private void ProcessCommand(JalreRia.Common.Commands.CCmdSave cmd)
        {
            SaveData();
        }

        /// <summary>
        /// Creates the dialog once. Because the event handlers are attached only here, at creation,
        /// they are never attached twice however often preview is toggled.
        /// </summary>
        private void EnsureSignaturePreviewWindowExist()
        {
            if (m_wndSignaturesPreview != null)
            {
                return;
            }

            m_wndSignaturesPreview = new CDlgSignaturesPreview(m_wndEditorsControl, m_editorConfig);
            // The hide handler keeps the ribbon's preview toggle in step when the dialog hides
            // itself.
            m_wndSignaturesPreview.HideEvent += new EventHandler(OnSignaturesPreview_HideEvent);
            m_wndSignaturesPreview.RefreshClicked += new EventHandler(OnSignaturesPreview_RefreshClicked);
        }

        #endregion  // Functions

        #region EventHandlers
        /// <summary>
        /// Unchecks the preview ribbon item so its checked state matches the hidden dialog. Any
        /// exception from the dispatch is swallowed, so hiding never throws out of this handler.
        /// </summary>
        private void OnSignaturesPreview_HideEvent(object sender, EventArgs e)
        {
            try
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.CmdSignaturesPreview, false));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// In source view, the design copy is rebuilt from the source text, so a refresh reflects
        /// edits made in source. In design view nothing is synced. Exceptions are swallowed.
        /// </summary>
        private void OnSignaturesPreview_RefreshClicked(object sender, EventArgs e)
        {
            try
            {
                if (m_wndEditorsControl.PanelHTML.PreviewMode == HtmlDisclaimerView.Source)
                {
                    m_wndEditorsControl.PanelHTML.SyncDesignWithSource();
                }
            }
            catch { }
        }

        #endregion  // EventHandlers

        #endregion  // Methods

        #region Properties

        /// <summary>
        /// Exposes the editors control through the provider interface. It is the same object the
        /// preview dialog was built with.
        /// </summary>
        public IDisclaimerDataProvider DisclaimerDataProvider
        {
            get
            {
                return m_wndEditorsControl;
            }
        }

        /// <summary>
        /// Loads HTML, then RTF, then plain text from m_editorConfig. It must run after
        /// InitializePanel has set the config.
        /// </summary>
        internal void LoadData()
        {
            LoadHtmlData();
            LoadRtfData();
            LoadPlainTextData();
        }

        /// <summary>
        /// Writes the editor state into the m_editorConfig object. In design view, the HTML text
        /// comes from the Disclaimer properties. In source view it comes from each part panel's Source.
        /// </summary>
        internal void SaveData()
        {
            // Both branches write the same four HTML TemplateText fields. Only the source of the
            // text depends on the view.
            if (m_wndEditorsControl.PanelHTML.PreviewMode != HtmlDisclaimerView.Source)
            {
                this.m_editorConfig.TemplatesHtml.Top.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerTop;
                this.m_editorConfig.TemplatesHtml.Bottom.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerBottom;
                this.m_editorConfig.TemplatesHtml.Left.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerLeft;
                this.m_editorConfig.TemplatesHtml.Right.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerRight;
            }
            else
            {
                this.m_editorConfig.TemplatesHtml.Top.TemplateText = m_wndEditorsControl.PanelHTML.PanelTop.Source;
                this.m_editorConfig.TemplatesHtml.Bottom.TemplateText = m_wndEditorsControl.PanelHTML.PanelBottom.Source;
                this.m_editorConfig.TemplatesHtml.Left.TemplateText = m_wndEditorsControl.PanelHTML.PanelLeft.Source;
                this.m_editorConfig.TemplatesHtml.Right.TemplateText = m_wndEditorsControl.PanelHTML.PanelRight.Source;
            }

            // Visibility is saved from the HTML panel whichever view is active.
            this.m_editorConfig.TemplatesHtml.Top.Visible = m_wndEditorsControl.PanelHTML.TopVisible;
            this.m_editorConfig.TemplatesHtml.Bottom.Visible = m_wndEditorsControl.PanelHTML.BottomVisible;
            this.m_editorConfig.TemplatesHtml.Left.Visible = m_wndEditorsControl.PanelHTML.LeftVisible;
            this.m_editorConfig.TemplatesHtml.Right.Visible = m_wndEditorsControl.PanelHTML.RightVisible;

            // RTF and plain text keep only top and bottom parts. There are no left or right fields
            // for them.
            this.m_editorConfig.TemplatesRtf.Top.TemplateText = m_wndEditorsControl.PanelRtf.DisclaimerTop;
            this.m_editorConfig.TemplatesRtf.Bottom.TemplateText = m_wndEditorsControl.PanelRtf.DisclaimerBottom;

            this.m_editorConfig.TemplatesRtf.Top.Visible = m_wndEditorsControl.PanelRtf.TopVisible;
            this.m_editorConfig.TemplatesRtf.Bottom.Visible = m_wndEditorsControl.PanelRtf.BottomVisible;

            // For plain text, the markup text and the parser-ready text are stored. TemplateText
            // is not written for this format.
            this.m_editorConfig.TemplatesPureText.Top.Visible = m_wndEditorsControl.PanelText.TopVisible;
            this.m_editorConfig.TemplatesPureText.Bottom.Visible = m_wndEditorsControl.PanelText.BottomVisible;

            this.m_editorConfig.TemplatesPureText.Top.MarkupTemplateText = m_wndEditorsControl.PanelText.DisclaimerTopRTF;
            this.m_editorConfig.TemplatesPureText.Bottom.MarkupTemplateText = m_wndEditorsControl.PanelText.DisclaimerBottomRTF;
            this.m_editorConfig.TemplatesPureText.Top.ParserReadyTemplateText = m_wndEditorsControl.PanelText.ParserReadyTopPlainText;
            this.m_editorConfig.TemplatesPureText.Bottom.ParserReadyTemplateText = m_wndEditorsControl.PanelText.ParserReadyBottomPlainText;

            // Only the editors control's own flag is cleared here. The per-panel IsDirty flags
            // read by the IsPanel*Dirty properties are not changed by SaveData.
            m_wndEditorsControl.IsDirty = false;
        }

        /// <summary>
        /// The top and bottom panels are hidden while their content and flags are assigned, and
        /// shown again at the end. IsDirty is reset after the assignments, so the loaded content
        /// counts as unchanged.
        /// </summary>
        private void LoadPlainTextData()
        {
            m_wndEditorsControl.PanelText.PanelTop.Visible = false;
            m_wndEditorsControl.PanelText.PanelBottom.Visible = false;

            // A null template is loaded as an empty string.
            this.m_wndEditorsControl.PanelText.DisclaimerTopRTF = this.m_editorConfig.TemplatesPureText.Top.MarkupTemplateText ?? string.Empty;
            this.m_wndEditorsControl.PanelText.DisclaimerBottomRTF = this.m_editorConfig.TemplatesPureText.Bottom.MarkupTemplateText ?? string.Empty;

            this.m_wndEditorsControl.PanelText.TopVisible = this.m_editorConfig.TemplatesPureText.Top.Visible;
            this.m_wndEditorsControl.PanelText.BottomVisible = this.m_editorConfig.TemplatesPureText.Bottom.Visible;
            this.m_wndEditorsControl.PanelText.InfoPanelsVisible = this.m_editorConfig.InfoLabelsVisible;

            m_wndEditorsControl.PanelText.IsDirty = false;
            m_wndEditorsControl.PanelText.PanelTop.Visible = true;
            m_wndEditorsControl.PanelText.PanelBottom.Visible = true;
        }

        /// <summary>
        /// Same pattern as the plain-text load: hide the panels, assign, reset IsDirty, show. A
        /// null RTF template text becomes an empty string.
        /// </summary>
        private void LoadRtfData()
        {
            m_wndEditorsControl.PanelRtf.PanelTop.Visible = false;
            m_wndEditorsControl.PanelRtf.PanelBottom.Visible = false;

            this.m_wndEditorsControl.PanelRtf.DisclaimerTop = this.m_editorConfig.TemplatesRtf.Top.TemplateText ?? string.Empty;
            this.m_wndEditorsControl.PanelRtf.DisclaimerBottom = this.m_editorConfig.TemplatesRtf.Bottom.TemplateText ?? string.Empty;
            this.m_wndEditorsControl.PanelRtf.TopVisible = this.m_editorConfig.TemplatesRtf.Top.Visible;
            this.m_wndEditorsControl.PanelRtf.BottomVisible = this.m_editorConfig.TemplatesRtf.Bottom.Visible;
            this.m_wndEditorsControl.PanelRtf.InfoPanelsVisible = this.m_editorConfig.InfoLabelsVisible;

            m_wndEditorsControl.PanelRtf.IsDirty = false;
            m_wndEditorsControl.PanelRtf.PanelTop.Visible = true;
            m_wndEditorsControl.PanelRtf.PanelBottom.Visible = true;
        }

        /// <summary>
        /// Each HTML part gets its BaseUrl from the template file path before its text is assigned.
        /// Unlike the RTF and plain-text loads, null template text is passed through unchanged.
        /// </summary>
        private void LoadHtmlData()
        {

            this.m_wndEditorsControl.PanelHTML.PanelTop.BaseUrl = this.m_editorConfig.TemplatesHtml.Top.TemplateFilePath;
            this.m_wndEditorsControl.PanelHTML.DisclaimerTop = this.m_editorConfig.TemplatesHtml.Top.TemplateText;
            this.m_wndEditorsControl.PanelHTML.PanelBottom.BaseUrl = this.m_editorConfig.TemplatesHtml.Bottom.TemplateFilePath;
            this.m_wndEditorsControl.PanelHTML.DisclaimerBottom = this.m_editorConfig.TemplatesHtml.Bottom.TemplateText;
            this.m_wndEditorsControl.PanelHTML.PanelLeft.BaseUrl = this.m_editorConfig.TemplatesHtml.Left.TemplateFilePath;
            this.m_wndEditorsControl.PanelHTML.DisclaimerLeft = this.m_editorConfig.TemplatesHtml.Left.TemplateText;
            this.m_wndEditorsControl.PanelHTML.PanelRight.BaseUrl = this.m_editorConfig.TemplatesHtml.Right.TemplateFilePath;
            this.m_wndEditorsControl.PanelHTML.DisclaimerRight = this.m_editorConfig.TemplatesHtml.Right.TemplateText;            

            // Part visibility is applied only when at least one part is visible in the config.
            // With all four false, the panel keeps its current visibility instead of hiding every
            // part. With only Top true, Top is shown and the other three are hidden.
            if (m_editorConfig.TemplatesHtml.Left.Visible ||
                m_editorConfig.TemplatesHtml.Top.Visible ||
                m_editorConfig.TemplatesHtml.Right.Visible ||
                m_editorConfig.TemplatesHtml.Bottom.Visible)
            {
                this.m_wndEditorsControl.PanelHTML.TopVisible = this.m_editorConfig.TemplatesHtml.Top.Visible;
                this.m_wndEditorsControl.PanelHTML.BottomVisible = this.m_editorConfig.TemplatesHtml.Bottom.Visible;
                this.m_wndEditorsControl.PanelHTML.LeftVisible = this.m_editorConfig.TemplatesHtml.Left.Visible;
                this.m_wndEditorsControl.PanelHTML.RightVisible = this.m_editorConfig.TemplatesHtml.Right.Visible;
            }
            this.m_wndEditorsControl.PanelHTML.InfoPanelsVisible = this.m_editorConfig.InfoLabelsVisible;

            // Only the HTML panel's flag is reset here. This panel is not hidden during the load,
            // unlike the RTF and plain-text panels.
            m_wndEditorsControl.PanelHTML.IsDirty = false;
        }

        /// <summary>
        /// Builds a new library item from the current editor content rather than from
        /// m_editorConfig, so unsaved edits are included.
        /// </summary>
        internal CLibraryItem CreateLibraryItem(string name)
        {
            CLibraryItem template = new CLibraryItem(name);

            #region HTML template
            template.HtmlTemplates.Top.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerTop;
            template.HtmlTemplates.Top.Visible = m_wndEditorsControl.PanelHTML.TopVisible;
            // All four HTML parts receive the same HtmlBaseUrl. LoadHtmlData, by contrast, reads a
            // separate file path for each part.
            template.HtmlTemplates.Top.TemplateFilePath = m_wndEditorsControl.PanelHTML.HtmlBaseUrl;

            template.HtmlTemplates.Bottom.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerBottom;
            template.HtmlTemplates.Bottom.Visible = m_wndEditorsControl.PanelHTML.BottomVisible;
            template.HtmlTemplates.Bottom.TemplateFilePath = m_wndEditorsControl.PanelHTML.HtmlBaseUrl;

            template.HtmlTemplates.Left.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerLeft;
            template.HtmlTemplates.Left.Visible = m_wndEditorsControl.PanelHTML.LeftVisible;
            template.HtmlTemplates.Left.TemplateFilePath = m_wndEditorsControl.PanelHTML.HtmlBaseUrl;

            template.HtmlTemplates.Right.TemplateText = m_wndEditorsControl.PanelHTML.DisclaimerRight;
            template.HtmlTemplates.Right.Visible = m_wndEditorsControl.PanelHTML.RightVisible;
            template.HtmlTemplates.Right.TemplateFilePath = m_wndEditorsControl.PanelHTML.HtmlBaseUrl;
            #endregion  // HTML template

            #region RTF template
            template.RtfTemplates.Top.TemplateText = m_wndEditorsControl.PanelRtf.DisclaimerTop;
            template.RtfTemplates.Top.Visible = m_wndEditorsControl.PanelRtf.TopVisible;

            template.RtfTemplates.Bottom.TemplateText = m_wndEditorsControl.PanelRtf.DisclaimerBottom;
            template.RtfTemplates.Bottom.Visible = m_wndEditorsControl.PanelRtf.BottomVisible;
            #endregion  // RTF templates

            #region Plain text template
            // The plain-text parts copy the same three values that SaveData stores: markup text,
            // parser-ready text and visibility.
            template.TextTemplates.Top.MarkupTemplateText = m_wndEditorsControl.PanelText.DisclaimerTopRTF;
            template.TextTemplates.Top.ParserReadyTemplateText = m_wndEditorsControl.PanelText.ParserReadyTopPlainText;
            template.TextTemplates.Top.Visible = m_wndEditorsControl.PanelText.TopVisible;

            template.TextTemplates.Bottom.MarkupTemplateText = m_wndEditorsControl.PanelText.DisclaimerBottomRTF;
            template.TextTemplates.Bottom.ParserReadyTemplateText = m_wndEditorsControl.PanelText.ParserReadyBottomPlainText;
            template.TextTemplates.Bottom.Visible = m_wndEditorsControl.PanelText.BottomVisible;
            #endregion  // Plain text template

            return template;
        }

        /// <summary>
        /// The overall dirty flag comes from the editors control. The three properties below report
        /// each format panel's own flag.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_wndEditorsControl.IsDirty;
            }
        }

        public bool IsPanelRTFDirty
        {
            get
            {
                return m_wndEditorsControl.PanelRtf.IsDirty;
            }
        }

        public bool IsPanelHTMLDirty
        {
            get
            {
                return m_wndEditorsControl.PanelHTML.IsDirty;
            }
        }

        public bool IsPanelPlainTextDirty
        {
            get
            {
                return m_wndEditorsControl.PanelText.IsDirty;
            }
        }
        #endregion Properties

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer component container when there is one, then lets the base control
        /// dispose its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The split container fills the panel, with the editors on the left and the properties on
        /// the right. Panel2MinSize 100 keeps the properties pane at least 100 pixels wide, and the
        /// splitter starts at 600 of the initial 719-pixel width.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_wndSplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_wndEditorsControl = new CControlPanelEditors();
            this.m_wndPropertiesControl = new JalreRia.PropertiesPanel.CPropertiesPanel();
            this.m_wndSplitContainer.Panel1.SuspendLayout();
            this.m_wndSplitContainer.Panel2.SuspendLayout();
            this.m_wndSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_wndSplitContainer
            // 
            this.m_wndSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_wndSplitContainer.Name = "m_wndSplitContainer";
            this.m_wndSplitContainer.Panel2MinSize = 100;
            // 
            // m_wndSplitContainer.Panel1
            // 
            this.m_wndSplitContainer.Panel1.Controls.Add(this.m_wndEditorsControl);
            // 
            // m_wndSplitContainer.Panel2
            // 
            this.m_wndSplitContainer.Panel2.Controls.Add(this.m_wndPropertiesControl);
            this.m_wndSplitContainer.Size = new System.Drawing.Size(719, 402);
            this.m_wndSplitContainer.SplitterDistance = 600;
            this.m_wndSplitContainer.TabIndex = 0;
            // 
            // m_wndEditorsControl
            // 
            this.m_wndEditorsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndEditorsControl.Location = new System.Drawing.Point(0, 0);
            this.m_wndEditorsControl.Name = "m_wndEditorsControl";
            this.m_wndEditorsControl.Size = new System.Drawing.Size(450, 402);
            this.m_wndEditorsControl.TabIndex = 0;
            // 
            // m_wndPropertiesControl
            // 
            this.m_wndPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPropertiesControl.Location = new System.Drawing.Point(0, 0);
            this.m_wndPropertiesControl.Name = "m_wndPropertiesControl";
            this.m_wndPropertiesControl.Size = new System.Drawing.Size(265, 402);
            this.m_wndPropertiesControl.TabIndex = 0;
            // 
            // CEditorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_wndSplitContainer);
            this.Name = "CEditorPanel";
            this.Size = new System.Drawing.Size(719, 402);
            this.m_wndSplitContainer.Panel1.ResumeLayout(false);
            this.m_wndSplitContainer.Panel2.ResumeLayout(false);
            this.m_wndSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion  // Component Designer generated code

    }

    /// <summary>
    /// Applies customizable texts from the editor configuration to controls.
    /// </summary>
    internal class CEditorStartupConfigTextsHelper
    {
        /// <summary>
        /// The control's Text is replaced only when GetEditorCustomizableText returns true.
        /// Otherwise the control keeps its current text.
        /// </summary>
        public static void SetControlText(IEditorStartupConfigTexts configTexts, EnumEditorCustomizableTexts textId, Control control)
        {
            string customText = null;
            if (configTexts.GetEditorCustomizableText(textId, out customText))
            {
                control.Text = customText;
            }
        }
    }
}
