/*
 * Ribbon control that applies a dark color table and builds its tabs, quick access toolbar and
 * main menu from a ribbon extension. It also switches tabs in response to editor commands. The
 * constructor registers the tab-switch handler and subscribes to the global editor command
 * dispatcher. InitializePanel must then be called to fill the ribbon and store the extension that
 * IsInFullMode checks.
 */
namespace JalreRia
{
    public class CRibbonPanel : FluentUI.Ribbon
    {
        public CRibbonPanel()
        {
            m_processingMethods = new C2Common.Multimethods.CMethodsContainer<C2Common.ICmd>();

            // changing background color of ribbon
            ChangeRibbonTheme();

            // setting up commands
            m_processingMethods.Add(new C2Common.Multimethods.CMethodPtr<JalreRia.Common.Commands.CCmdSwitchToTab, C2Common.ICmd>(ProcessCommand));

            global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += ProcessCommand;
        }

        /// <summary>
        /// Holds the registered command handlers; the public ProcessCommand passes every received
        /// command to it.
        /// </summary>
        private C2Common.Multimethods.CMethodsContainer<C2Common.ICmd> m_processingMethods;
        private JalreRia.Common.IRibbonExt m_ribbonExt;

        #region private section

        // changing background color of ribbon
        private void ChangeRibbonTheme()
        {
            // The color table is replaced only when the renderer is the professional renderer; any
            // other renderer keeps its colors.
            var renderer = Renderer as FluentUI.RibbonProfessionalRenderer;
            if (renderer == null) return;

            renderer.ColorTable = new FluentUI.RibbonProfesionalRendererColorTableBlack();
        }

        #endregion

        #region public section

        public void InitializePanel(JalreRia.Common.IRibbonExt ribbonExt, JalreRia.Common.IEditorStartupConfig editorConfig)
        {
            m_ribbonExt = ribbonExt;

            // control visibility
            MinimizeButtonVisible = false;

            // add controls into ribbon
            Tabs = new FluentUI.RibbonTabCollection(this);
            Tabs.AddRange(ribbonExt.Tabs);
            ActivateNextTab();

            // won't let tabs go less
            Tabs.MinimumTabsWidth = 70;

            // quick access toolbar
            QuickAcessToolbar.DropDownButtonVisible = ribbonExt.QuickAccessBarDropDownMenuButtonVisible;
            QuickAcessToolbar.Items.AddRange(ribbonExt.QuickAccessBarItems);

            // ad menu item into main menu
            OrbDropDown.MenuItems.AddRange(ribbonExt.MainMenuItems);
            OrbDropDown.ContentMargin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            OrbDropDown.ContentButtonsWidth = 250;
            OrbDropDown.EnableContentButtonsRecent = false;
            OrbImage = ribbonExt.MainMenuImage;
            OrbBounds = new System.Drawing.Rectangle(4, 4, 30, 30);            

            // refresh panel
            Refresh();
        }

        public void ProcessCommand(object sender, C2Common.ICmd command)
        {
            m_processingMethods.Invoke(command);
        }

        #endregion

        #region processing commands section

        private void ProcessCommand(JalreRia.Common.Commands.CCmdSwitchToTab cmd)
        {
            foreach (FluentUI.RibbonTab tab in Tabs)
            {
                // Compares the tab caption with the command name, case-sensitively, using
                // string.Compare. The first match becomes active; if none matches, the active tab
                // stays unchanged.
                if (string.Compare(tab.Text, cmd.Name) == 0)
                {
                    ActiveTab = tab;
                    break;
                }
            }            
        }

        #endregion

        #region properties

        /// <summary>
        /// False until InitializePanel stores an extension, because a null reference never passes
        /// the is test.
        /// </summary>
        public bool IsInFullMode { get { return m_ribbonExt is JalreRia.PredefinedRibbon.CRibbonExtTemplateEditor; } }

        #endregion
    }
}
