using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalreRia.Common;
using Common;
using C2Common;
using C2Common.Patterns;
using JalreRia.Common.Commands;
using JalreRia.PureText.Commands;
using JalreRia.PropertiesPanel;
using JalreRia.Properties;

namespace JalreRia
{
    /// <summary>
    /// This FP represents disclaimer text (signature text) on the MailAgent Editor.
    /// It consists of two panels, where each panel includes signature part editor, label
    /// indicating signature part's name and signature part's close button.
    /// </summary>
    public partial class CControlPanelDisclaimerText : UserControl, IDirtyIndicatorClient
    {
        SignaturePart m_placeActive = SignaturePart.Bottom;
        bool m_topVisible = true;
        bool m_bottomVisible = true ;

        public CControlPanelDisclaimerText()
        {
            Disposed += new EventHandler(This_Disposed);
            InitializeComponent();

            // Editing commands go to the top part until a CCmdStateText reports another placement.
            m_placeActive = SignaturePart.Top;

            m_wndControlPanelTextTop.Placement = SignaturePart.Top;
            m_wndControlPanelTextBottom.Placement = SignaturePart.Bottom;


            // Titles come from the customizable texts and replace the designer's text.
            CDynamicTexts.Instance.SetControlText(EnumEditorCustomizableTexts.SIGNATURE_TEXT_ON_BOTTOM,this.m_wndLabelTitleBottom);
            CDynamicTexts.Instance.SetControlText(EnumEditorCustomizableTexts.SIGNATURE_TEXT_ON_TOP, this.m_wndLabelTitleTop);
        }

        #region Close event handling

        /// <summary>
        /// Drops event subscribers so handlers aren't called or held after disposal, then disposes
        /// both text panels.
        /// </summary>
        void This_Disposed(object sender, EventArgs e)
        {
            OnCloseBottomPanel = null;
            OnCloseTopPanel = null;

            this.PanelTop.Dispose();
            this.PanelBottom.Dispose();
        }

        /// <summary>
        /// Will fire when top signature panel fully closed. Note, this event
        /// indicates what signature part was fully closed from user interface layer, just prior to FP
        /// actually closed its own (repeats) will be done.
        /// </summary>
        public event EventHandler OnCloseTopPanel;

        /// <summary>
        /// Will fire when bottom signature panel fully closed. Note, this event
        /// indicates what signature part was fully closed from user interface layer, just prior to FP
        /// actually closed its own (repeats) will be done.
        /// </summary>
        public event EventHandler OnCloseBottomPanel;

        #endregion



        #region Rich Text Publics
        /// <summary>
        /// Get and sets current content of the control.
        /// </summary>
        public string DisclaimerTopRTF
        {
            get {return m_wndControlPanelTextTop.RTF;}
            set {m_wndControlPanelTextTop.RTF = value;}
        }

        /// <summary>
        /// Get and sets current content of the control.
        /// </summary>
        public string DisclaimerBottomRTF
        {
            get {return m_wndControlPanelTextBottom.RTF;}
            set {m_wndControlPanelTextBottom.RTF = value;}
        }


        public string ParserReadyTopPlainText {get {return m_wndControlPanelTextTop.ParserReadyPlainText;}}
        public string ParserReadyBottomPlainText { get { return m_wndControlPanelTextBottom.ParserReadyPlainText; } }

        public bool TopVisible
        {
            get{return m_topVisible;}
            set
            {
                // Only when both parts are visible may a visible part change. With top shown and
                // bottom hidden, TopVisible = false is ignored, and no ribbon update is sent.
                if (m_topVisible && (!IsVisibleChangeValid())) return;
                m_topVisible = value;
                this.splitContainer1.Panel1Collapsed = !m_topVisible;
                // Sent on every accepted set, even when the value did not change, so the ribbon
                // check follows the requested state.
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.itemTopDisclaimer, value));
                UpdatePanelVisibleSignaturesUIParts();
            }

        }

        public bool BottomVisible
        {
            get { return m_bottomVisible; }
            set 
            {
                if (m_bottomVisible && !IsVisibleChangeValid()) return;
                m_bottomVisible = value;
                this.splitContainer1.Panel2Collapsed = !m_bottomVisible ;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.itemBottomDisclaimer, value));
                UpdatePanelVisibleSignaturesUIParts();
            }
        }

        /// <summary>
        /// Shows both close buttons, then hides the one on the sole visible part so the user cannot
        /// close the last disclaimer. With none visible, both stay shown.
        /// </summary>
        private void UpdatePanelVisibleSignaturesUIParts()
        {
            int iCheck = 0;
            iCheck += m_topVisible ? 1 : 0;
            iCheck += m_bottomVisible ? 1 : 0;

            ShowAllCloseButtons();

            if (iCheck > 1)
            {
                return;
            }

            if (m_topVisible)
                this.HideCloseButtonOnPanel(Panel.Top);
            if (m_bottomVisible)
                this.HideCloseButtonOnPanel(Panel.Bottom);
        }

        /// <summary>
        /// True only when both parts are visible.
        /// </summary>
        private bool IsVisibleChangeValid()
        {
            int iCheck = 0;
            iCheck += m_bottomVisible ? 1 : 0;
            iCheck += m_topVisible ? 1 : 0;
            if (iCheck > 1) return true;
            return false;
        }

        public SignaturePart PlaceActive { get { return m_placeActive; } }

        public void ProcessCommand(object sender, ICmd command)
        {
            // Cursor moves between parts arrive as CCmdStateText; they only switch the active part
            // and are not forwarded.
            if (command is CCmdStateText)
            {
                // here we will get notifications when user move cursor over differents signature parts.
                CCmdStateText cmd = (CCmdStateText)command;
                m_placeActive = cmd.Placement;
                return;
            }

            // Every other command goes to the active part's editor only; a placement other than
            // Top or Bottom drops it.
            switch (m_placeActive)
            {
                case SignaturePart.Top:
                    m_wndControlPanelTextTop.ProcessCommand(sender, command);
                    break;
                case SignaturePart.Bottom:
                    m_wndControlPanelTextBottom.ProcessCommand(sender, command);
                    break;
            }
        }
        #endregion

        #region Public panels access
        public bool InfoPanelsVisible
        {
            // Reports true only when both bars are visible; the setter always sets both together.
            get { return m_wndInfoPanelTop.Visible && m_wndInfoPanelBottom.Visible; }
            set
            {
                m_wndInfoPanelTop.Visible = value;
                m_wndInfoPanelBottom.Visible = value;
            }
        }
        #endregion

        #region Handling close buttons events

        /// <summary>
        /// The editor is told first, and local OnCloseBottomPanel subscribers run afterwards.
        /// Neither step changes BottomVisible here.
        /// </summary>
        private void m_wndBottomPanelCloseButton_Click(object sender, EventArgs e)
        {
            // forward this event to main editor, to allow editor decide what thisdisclaimer should
            // be hidden from user.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom,false));

            // handle this event in a local way : hiding here the UI on the place from where this event received.
            if (OnCloseBottomPanel != null)
                OnCloseBottomPanel(sender, e);

        }



        /// <summary>
        /// Same order as the bottom button: editor command first, then OnCloseTopPanel.
        /// </summary>
        private void m_wndTopPanelCloseButton_Click(object sender, EventArgs e)
        {
            // forward this event to main editor, to allow editor decide what thisdisclaimer should
            // be hidden from user.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, false));

            // handle this event in a local way : hiding here the UI on the place from where this event received.
            if (OnCloseTopPanel != null)
                OnCloseTopPanel(sender, e);
        }

        #endregion

        #region Public methods

        public void HideCloseButtonOnPanel(Panel panel)
        {
            switch (panel)
            {
                case Panel.Top:
                    m_wndTopPanelCloseButton.Visible = false;
                    break;
                case Panel.Bottom:
                    m_wndBottomPanelCloseButton.Visible = false;
                    break;
            }
        }

        public void ShowAllCloseButtons()
        {
            m_wndTopPanelCloseButton.Visible = true;
            m_wndBottomPanelCloseButton.Visible = true;
        }

        #endregion

        #region Helpers
        public CControlPanelText PanelTop
        { get{return m_wndControlPanelTextTop;}}

        public CControlPanelText PanelBottom
        { get{return m_wndControlPanelTextBottom;}}
        #endregion

        #region IDirtyIndicatorClient Members

        public bool IsDirty
        {
            get
            {
                // Dirty if either part is dirty; setting writes the same value to both.
                return PanelTop.IsDirty || PanelBottom.IsDirty;
            }
            set
            {
                PanelTop.IsDirty = PanelBottom.IsDirty = value;
            }
        }

        #endregion

        /// <summary>
        /// Sends CCmdNew to both editors directly, bypassing the active-part routing in
        /// ProcessCommand.
        /// </summary>
        public void Clear()
        {

            PanelTop.ProcessCommand(this,new CCmdNew());
            PanelBottom.ProcessCommand(this, new CCmdNew());
        }

        public enum Panel
        {
            Top,
            Bottom
        }

        /// <summary>
        /// Leaves only the imported part visible and filled. The fields are written directly, so
        /// the property guard does not apply; the panels and close buttons are refreshed here.
        /// </summary>
        public void Import(SignaturePart ePlaceActive, string data)
        {
            Clear();
            this.m_bottomVisible = false ;
            this.m_topVisible = false;

            switch (ePlaceActive)
            {
                case SignaturePart.Top :
                    PanelTop.PlainText = data;
                    this.m_topVisible = true;
                    this.splitContainer1.Panel1Collapsed = false;
                    this.splitContainer1.Panel2Collapsed = true;
                    break;
                case SignaturePart.Bottom :
                    PanelBottom.PlainText = data;
                    this.m_bottomVisible = true;
                    this.splitContainer1.Panel2Collapsed = false;
                    this.splitContainer1.Panel1Collapsed = true;
                    break;
            }
            this.UpdatePanelVisibleSignaturesUIParts();
        }
    }
}
