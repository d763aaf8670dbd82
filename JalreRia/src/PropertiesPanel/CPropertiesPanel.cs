/*
 * Shows the properties of whatever the editor currently has selected, in a property grid inside
 * the right-hand panel of a host SplitContainer, and lets the user collapse that panel to a narrow
 * strip. Editor commands reach ProcessCommand(object, ICmd) through the dispatcher subscription
 * made in InitializePanel. m_updateCommands passes each one on to the typed overloads, which set
 * or clear the grid's SelectedObject. The toggle button switches m_state and resizes the split
 * container, so InitializePanel must run before the button is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C2Common;
using C2Common.Multimethods;
using JalreRia;
using C2WinControls;
using FluentUI;

using JalreRia.Common.Commands;
using JalreRia.HTML.Commands;
using JalreRia.PureText.Commands;
using JalreRia.RTF.Commands;

namespace JalreRia.PropertiesPanel
{
    public partial class CPropertiesPanel : UserControl
    {
        /// <summary>
        /// Panel2 width, in pixels, that is left while collapsed.
        /// </summary>
        private const int PANEL_COLLAPSED_WIDTH = 33;
        /// <summary>
        /// The top panel grows from 25 to 50 pixels when collapsed.
        /// </summary>
        private const int TOP_PANEL_COLLAPSED_HEIGHT = 50;
        private const int TOP_PANEL_NORMAL_HEIGHT = 25;
        private const int PANEL2_MIN_SIZE_NORMAL = 100;
        private const int PANEL2_MIN_SIZE_COLLAPSED = 33;
        private Image BUTTON_NORMAL_IMAGE = Properties.Resources.ArrowRight_16x16;
        private Image BUTTON_COLLAPSED_IMAGE = Properties.Resources.ArrowLeft_16x16;

        enum State
        {
            Normal,
            Collapsed
        }

        public CPropertiesPanel()
        {
            InitializeComponent();
            m_wndButton.Image = BUTTON_NORMAL_IMAGE;

            m_updateCommands.Add(new CMethodPtr<CCmdStateHtmlDesignView, ICmd>(ProcessCommand));
            m_updateCommands.Add(new CMethodPtr<CCmdStateHtmlSourceView, ICmd>(ProcessCommand));
            m_updateCommands.Add(new CMethodPtr<CCmdStateRtf, ICmd>(ProcessCommand));
            m_updateCommands.Add(new CMethodPtr<CCmdStateText, ICmd>(ProcessCommand));
            m_updateCommands.Add(new CMethodPtr<CCmdStateClearPropertiesPanel, ICmd>(ProcessCommand));
            m_updateCommands.Add(new CMethodPtr<CCmdStateSetPropertiesPanelObject, ICmd>(ProcessCommand));
        }

        /// <summary>
        /// The container is kept for OnButton_Click, which moves its splitter. The subscription is
        /// what lets editor commands reach this panel.
        /// </summary>
        public void InitializePanel(SplitContainer container, RibbonRenderer renderer)
        {
            m_renderer = renderer;
            m_wndSplitContainer = container;
            global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += ProcessCommand;
        }

        private void ProcessCommand(object sender, ICmd state)
        {
            m_updateCommands.Invoke(state);
        }

        /// <summary>
        /// Both HTML views hand the grid SelectedObjectDesc, whereas the RTF, text and explicit-set
        /// commands hand it SelectedObject.
        /// </summary>
        private void ProcessCommand(CCmdStateHtmlDesignView cmd)
        {
            m_wndPropertyGrid.SelectedObject = cmd.SelectedObjectDesc;
        }

        private void ProcessCommand(CCmdStateHtmlSourceView cmd)
        {
            m_wndPropertyGrid.SelectedObject = cmd.SelectedObjectDesc;
        }

        private void ProcessCommand(CCmdStateRtf cmd)
        {
            m_wndPropertyGrid.SelectedObject = cmd.SelectedObject;
        }

        private void ProcessCommand(CCmdStateText cmd)
        {
            m_wndPropertyGrid.SelectedObject = cmd.SelectedObject;
        }

        private void ProcessCommand(CCmdStateClearPropertiesPanel cmd)
        {
            Clear();
        }

        private void ProcessCommand(CCmdStateSetPropertiesPanelObject cmd)
        {
            m_wndPropertyGrid.SelectedObject = cmd.SelectedObject;
        }

        private void OnButton_Click(object sender, EventArgs e)
        {
            try
            {
                int width = m_wndSplitContainer.Size.Width;
                bool isSplitterFixed = false;
                // These defaults describe the Normal layout, so the Collapsed case only resets
                // m_state. The splitter then goes back to the width saved at collapse time,
                // measured from the right edge.
                int spliterPosition = width - m_previousNormalSize;
                Image image = BUTTON_NORMAL_IMAGE;
                bool isPropertyLablelVisible = true;
                int height = TOP_PANEL_NORMAL_HEIGHT;
                int min = PANEL2_MIN_SIZE_NORMAL;

                switch (m_state)
                {
                    case State.Normal:
                        m_state = State.Collapsed;
                        min = PANEL2_MIN_SIZE_COLLAPSED;
                        isSplitterFixed = true;
                        spliterPosition = width - PANEL_COLLAPSED_WIDTH;
                        // Example: with width 1000 and SplitterDistance 600, the panel is 400
                        // wide. That value is saved, the splitter moves to 1000 - 33 = 967, and
                        // expanding later sets it back to 1000 - 400 = 600.
                        m_previousNormalSize = width - m_wndSplitContainer.SplitterDistance;
                        image = BUTTON_COLLAPSED_IMAGE;
                        isPropertyLablelVisible = false;
                        height = TOP_PANEL_COLLAPSED_HEIGHT;
                        break;
                    case State.Collapsed:
                        m_state = State.Normal;
                        break;
                }

                // Panel2MinSize is set before SplitterDistance so that the collapsed distance,
                // which leaves only 33 pixels, is not blocked by the normal minimum of 100.
                m_wndSplitContainer.Panel2MinSize = min;
                m_wndSplitContainer.IsSplitterFixed = isSplitterFixed;
                m_wndSplitContainer.SplitterDistance = spliterPosition;
                // The grid is hidden exactly when the splitter is fixed, which is the Collapsed
                // state.
                m_wndPropertyGrid.Visible = !isSplitterFixed;
                m_wndButton.Image = image;
                m_wndLabelProperties.Visible = isPropertyLablelVisible;
                m_wndTopPanel.Height = height;
            }
            catch
            {
            }
        }

        private void OnTopPanel_Paint(object sender, PaintEventArgs e)
        {
            RibbonProfessionalRenderer renderer = m_renderer as RibbonProfessionalRenderer;
        }

        public void Clear()
        {
            m_wndPropertyGrid.SelectedObject = null;
        }

        CMethodsContainer<ICmd> m_updateCommands = new CMethodsContainer<ICmd>();
        /// <summary>
        /// Panel width restored on expand. 400 is used until the first collapse records the real
        /// width.
        /// </summary>
        int m_previousNormalSize = 400;
        RibbonRenderer m_renderer = null;
        SplitContainer m_wndSplitContainer = null;
        State m_state = State.Normal;
    }
}
