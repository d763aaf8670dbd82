 /*
  * Hosts four HTML editor panels, for the top, bottom, left and right parts of a signature, laid
  * out by nested split containers. The outer container splits left from the rest, the next splits
  * the top/bottom stack from right, and the inner one stacks top over bottom. Editing commands
  * arrive through ProcessCommand and go only to the panel named by the last design-view or
  * source-view command, while content, dirty state, preview mode and design/source syncing are
  * fanned out to all four panels. Visibility flags, changed through the four visible properties or
  * Import, drive UpdatePanelVisibleSignatures, which collapses split panes and hides the last
  * visible close button so one part always stays open. Close buttons post a part-view command to
  * the editor dispatcher and then raise the matching close event.
  */
 using System;
using System.Windows.Forms;
using C2Common.Patterns;
using C2Common;
using Common; 
using JalreRia.Common;
using JalreRia.Common.Commands;
using JalreRia.HTML.Commands;
 
namespace JalreRia
{
    public partial class CControlPanelDisclaimerHtml : UserControl, global::Common.IDirtyIndicatorClient
    {
        #region Events
        /// <summary>
        /// Backing delegate for OnCloseLeftPanel; invoked by the left close button handler after
        /// the part-view command is sent, and set to null when the control is disposed.
        /// </summary>
        private EventHandler OnCloseLeftSignatureEvent;
        public event EventHandler OnCloseLeftPanel
        {
            add { OnCloseLeftSignatureEvent += value; }
            remove { OnCloseLeftSignatureEvent -= value; }
        }
        
        /// <summary>
        /// Backing delegates for the right, top and bottom close events follow the same pattern as
        /// the left one.
        /// </summary>
        private EventHandler OnCloseRightSignatureEvent;
        public event EventHandler OnCloseRightPanel
        {
            add { OnCloseRightSignatureEvent += value; }
            remove { OnCloseRightSignatureEvent -= value; }
        }

        private EventHandler OnCloseTopSignatureEvent;
        public event EventHandler OnCloseTopPanel
        {
            add { OnCloseTopSignatureEvent += value; }
            remove { OnCloseTopSignatureEvent -= value; }
        }

        private EventHandler OnCloseBottomSignatureEvent;
        public event EventHandler OnCloseBottomPanel
        {
            add { OnCloseBottomSignatureEvent += value; }
            remove { OnCloseBottomSignatureEvent -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// These accessors expose the panel objects themselves, so a caller can act on one panel
        /// directly without going through the routing in ProcessCommand.
        /// </summary>
        public CControlPanelHtml PanelTop
        {
            get { return m_wmdControlPanelHtmlTop; }
        }
        public CControlPanelHtml PanelBottom
        {
            get { return m_wmdControlPanelHtmlBottom; }
        }
        public CControlPanelHtml PanelLeft
        {
            get { return m_wmdControlPanelHtmlLeft; }
        }
        public CControlPanelHtml PanelRight
        {
            get { return m_wmdControlPanelHtmlRight; }
        }
        
        #endregion 

        #region member variables
        /// <summary>
        /// The part whose panel receives forwarded commands; it starts at bottom until a
        /// design-view or source-view command names another part.
        /// </summary>
        private JalreRia.Common.SignaturePart m_placeActive = Common.SignaturePart.ePartBottom;
        /// <summary>
        /// All four flags start true to match the designer layout, where every pane is shown; the
        /// split containers only change when UpdatePanelVisibleSignatures runs.
        /// </summary>
        private bool m_topVisible = true;
        private bool m_bottomVisible = true;
        private bool m_leftVisible = true;
        private bool m_rightVisible = true;
        #endregion Member variables

        #region consttructos/d'tor
        public CControlPanelDisclaimerHtml()
        {
            // register on Dispose event
            Disposed += This_Disposed;
            InitializeComponent();
            // Each panel is given its own part; this must come after InitializeComponent, because
            // that is where the panel objects are created.
            m_wmdControlPanelHtmlTop.Placement = Common.SignaturePart.ePartTop;
            m_wmdControlPanelHtmlBottom.Placement = Common.SignaturePart.ePartBottom;
            m_wmdControlPanelHtmlLeft.Placement = Common.SignaturePart.ePartLeft;
            m_wmdControlPanelHtmlRight.Placement = Common.SignaturePart.ePartRight;


            // Title labels take their text from the CDynamicTexts singleton, replacing the fixed
            // captions that the designer assigned.
            CSingletonT<Common.CDynamicTexts>.Instance.SetControlText(JalreRia.Common.EnumEditorCustomizableTexts.PropSignatureBox_Bottom, this.m_wndLabelTitleBottom);
            CSingletonT<Common.CDynamicTexts>.Instance.SetControlText(JalreRia.Common.EnumEditorCustomizableTexts.PropSignatureBox_Top, this.m_wndLabelTitleTop);
            CSingletonT<Common.CDynamicTexts>.Instance.SetControlText(JalreRia.Common.EnumEditorCustomizableTexts.PropSignatureBox_Left, this.m_wndLabelTitleLeft);
            CSingletonT<Common.CDynamicTexts>.Instance.SetControlText(JalreRia.Common.EnumEditorCustomizableTexts.PropSignatureBox_Right, this.m_wndLabelTitleRight);
        }  
        #endregion

        #region Event handlers
        
        /// <summary>
        /// Runs once the control is disposed. Nulling the four close delegates drops every
        /// subscriber, so none is kept alive or called afterwards; the close buttons and HTML
        /// panels are then disposed explicitly.
        /// </summary>
        void This_Disposed(object sender, EventArgs e)
        {
            OnCloseBottomSignatureEvent = null;
            OnCloseRightSignatureEvent = null;
            OnCloseTopSignatureEvent = null;
            OnCloseLeftSignatureEvent = null;

            m_wndRightPanelCloseButton.Dispose();
            m_wndLeftPanelCloseButton.Dispose();
            m_wndTopPanelCloseButton.Dispose();
            m_wndBottomPanelCloseButton.Dispose();

            PanelTop.Dispose();
            PanelBottom.Dispose(); 
            PanelLeft.Dispose();
            PanelRight.Dispose();
        }
        
        #endregion Event handlers 

        #region Comands processing
        /// <summary>
        /// Routing rule: CCmdStateHtmlDesignView and CCmdStateHtmlSourceView only record their
        /// Placement as the active part and are passed to no panel, while every other command goes
        /// to the active panel alone. Example: after a source-view command for ePartLeft, the next
        /// editing command is handled only by the left panel. If m_placeActive is none of the four
        /// parts, the command is dropped.
        /// </summary>
        public void ProcessCommand(object sender, ICmd command)
        {
            if (command as CCmdStateHtmlDesignView != null)
            {
                m_placeActive = (command as CCmdStateHtmlDesignView).Placement; 
            }
            else if (command as CCmdStateHtmlSourceView != null)
            {
                m_placeActive = (command as CCmdStateHtmlSourceView).Placement; 
            }
            else if (m_placeActive == SignaturePart.ePartTop)
            {
                m_wmdControlPanelHtmlTop.ProcessCommand(sender, command);
            }
            else if (m_placeActive == SignaturePart.ePartLeft)
            {
                m_wmdControlPanelHtmlLeft.ProcessCommand(sender, command);
            }
            else if (m_placeActive == SignaturePart.ePartRight)
            {
                m_wmdControlPanelHtmlRight.ProcessCommand(sender, command);
            }
            else if (m_placeActive == SignaturePart.ePartBottom)
            {
                m_wmdControlPanelHtmlBottom.ProcessCommand(sender, command);
            }

        }
        #endregion 

        #region external properties
        /// <summary>
        /// Returns the base URL of the first visible panel, checked in the order bottom, top, left,
        /// right; when all four flags are false the result is an empty string.
        /// </summary>
        public string HtmlBaseUrl
        { 
            get
            {
                if (m_bottomVisible) return m_wmdControlPanelHtmlBottom.HtmlBaseUrl;
                else if (m_topVisible) return m_wmdControlPanelHtmlTop.HtmlBaseUrl;
                else if (m_leftVisible) return m_wmdControlPanelHtmlLeft.HtmlBaseUrl;
                else if (m_rightVisible) return m_wmdControlPanelHtmlRight.HtmlBaseUrl;
                return ""; 
            }
        }
        /// <summary>
        /// The four disclaimer properties read and write each panel's HTML property directly, with
        /// no checking at this level.
        /// </summary>
        public string DisclaimerTop
        {
            set
            {
                m_wmdControlPanelHtmlTop.HTML = value;
            }
            get
            {
                return m_wmdControlPanelHtmlTop.HTML;
            }
        }

        public string DisclaimerBottom
        {
            set
            {
                m_wmdControlPanelHtmlBottom.HTML = value;
            }
            get
            {
                return m_wmdControlPanelHtmlBottom.HTML;
            }
        }

        public string DisclaimerLeft
        {
            set
            {
                m_wmdControlPanelHtmlLeft.HTML = value;
            }
            get
            {
                return m_wmdControlPanelHtmlLeft.HTML;
            }
        }

        public string DisclaimerRight
        {
            set
            {
                m_wmdControlPanelHtmlRight.HTML = value;
            }
            get
            {
                return m_wmdControlPanelHtmlRight.HTML;
            }
        }

        

        /// <summary>
        /// Guard: the change is refused when this part is visible and no other part is, so the last
        /// visible part cannot be hidden, and the ribbon is then left untouched. Example: with only
        /// top shown, TopVisible = false returns at once; with top and left shown it goes ahead. A
        /// hidden part can always be shown. On success the ribbon item's check state is updated
        /// before the layout is redone.
        /// </summary>
        public bool TopVisible
        {
            set
            {
                if (m_topVisible && !IsVisibleChangeValid())
                {
                    return; 
                }
                m_topVisible = value;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.eShowTopSignature, value));
                UpdatePanelVisibleSignatures();
            }
            get 
            {
                return m_topVisible;
            }
        }

        /// <summary>
        /// Same guard, ribbon update and relayout as TopVisible, for the bottom part.
        /// </summary>
        public bool BottomVisible
        {
            set
            {
                if (m_bottomVisible && !IsVisibleChangeValid())
                {
                    return;
                }
                m_bottomVisible = value;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.eShowBottomSignature, value));
                UpdatePanelVisibleSignatures();
            }
            get 
            {
                return m_bottomVisible;
            }
        }

        /// <summary>
        /// Same guard, ribbon update and relayout as TopVisible, for the right part.
        /// </summary>
        public bool RightVisible
        {
            set
            {
                if (m_rightVisible && !IsVisibleChangeValid())
                {
                    return;
                }
                m_rightVisible = value;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.eShowRightSignature, value));
                UpdatePanelVisibleSignatures();
            }
            get 
            {
                return m_rightVisible;
            }
        }

        /// <summary>
        /// Same guard, ribbon update and relayout as TopVisible, for the left part.
        /// </summary>
        public bool LeftVisible
        {
            set
            {
                if (m_leftVisible && !IsVisibleChangeValid())
                {
                    return;
                }
                m_leftVisible = value;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.eShowLeftSignature, value));
                UpdatePanelVisibleSignatures();
            }
            get 
            {
                return m_leftVisible;
            }
        }

        #endregion

        #region HTML Preview
        /// <summary>
        /// Counts the visible parts and returns true only for two or more, meaning that hiding one
        /// of them still leaves a part on screen. Example: top and bottom visible gives 2, so true;
        /// only left visible gives 1, so false.
        /// </summary>
        private bool IsVisibleChangeValid()
        {
            int numbSignaturesVisible = 0;
            numbSignaturesVisible += m_bottomVisible ? 1 : 0;
            numbSignaturesVisible += m_topVisible ? 1 : 0;
            numbSignaturesVisible += m_leftVisible ? 1 : 0;
            numbSignaturesVisible += m_rightVisible ? 1 : 0;

            if (numbSignaturesVisible > 1)
            {
                return true; 
            }
            return false;            
        }
             
        /// <summary>
        /// The setter applies one mode to all four panels; the getter reports the bottom panel's
        /// mode in either branch.
        /// </summary>
        public HtmlDisclaimerView PreviewMode
        {
            set
            {
                m_wmdControlPanelHtmlLeft.PreviewMode = value;
                m_wmdControlPanelHtmlRight.PreviewMode = value;
                m_wmdControlPanelHtmlTop.PreviewMode = value;
                m_wmdControlPanelHtmlBottom.PreviewMode = value;
            }
            get
            {
                if (m_wmdControlPanelHtmlBottom.PreviewMode == m_wmdControlPanelHtmlTop.PreviewMode &&
                    m_wmdControlPanelHtmlBottom.PreviewMode == m_wmdControlPanelHtmlLeft.PreviewMode)
                {
                    HtmlDisclaimerView bo = m_wmdControlPanelHtmlBottom.PreviewMode;
                    HtmlDisclaimerView ro = m_wmdControlPanelHtmlRight.PreviewMode;
                    return bo; 
                }
                return m_wmdControlPanelHtmlBottom.PreviewMode; 
            }
        }
        #endregion

        #region Signature layout
        /// <summary>
        /// Read-only view of the part that currently receives routed commands.
        /// </summary>
        public SignaturePart PlaceActive
        {
            get
            {
                return m_placeActive;
            }
        }

        public void SetSplitterDistance(float distanceCenter, float distanceLeft, float distanceRight)
        {
        }

        private void HideBorder()
        {
            m_wmdControlPanelHtmlLeft.BorderVisible = false;
            m_wmdControlPanelHtmlTop.BorderVisible = false;
            m_wmdControlPanelHtmlBottom.BorderVisible = false;
            m_wmdControlPanelHtmlRight.BorderVisible = false;
        }
       
        #region Panels header info
        /// <summary>
        /// The getter is true only when all four header strips are visible; the setter shows or
        /// hides all four together, and their titles and close buttons with them.
        /// </summary>
        public bool InfoPanelsVisible
        {
            get
            {
                return m_wndLeftInfoPanel.Visible && m_wndTopInfoPanel.Visible && m_wndBottomInfoPanel.Visible && m_wndRightInfoPanel.Visible; 
            }
            set
            {
                m_wndLeftInfoPanel.Visible = value;
                m_wndTopInfoPanel.Visible = value;
                m_wndBottomInfoPanel.Visible = value;
                m_wndRightInfoPanel.Visible = value;
            }
        }
        #endregion
       
        #region OnLeftRightPanelClose...
        /// <summary>
        /// The handler does not hide the pane itself: it sends a CCmdSignaturePartView with false
        /// to the editor dispatcher, then raises the close event with the button as sender.
        /// </summary>
        private void m_wndLeftSignatureCloseButton_Click(object sender, EventArgs e)
        {
            // close
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.ePartLeft, false));
            if (OnCloseLeftSignatureEvent != null) OnCloseLeftSignatureEvent(sender, e);
        }

        private void m_wndTopPanelCloseButton_Click(object sender, EventArgs e)
        {
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.ePartTop, false));
            if (OnCloseTopSignatureEvent != null) OnCloseTopSignatureEvent(sender, e);
        }

        private void m_wndRightPanelCloseButton_Click(object sender, EventArgs e)
        {
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.ePartRight, false));
            if (OnCloseRightSignatureEvent != null) OnCloseRightSignatureEvent(sender, e);
        }
        #endregion

        #region WindowUpdate api
        /// <summary>
        /// Win32 call that suspends drawing of the given window; only one window can be locked at a
        /// time, and passing IntPtr.Zero releases the lock.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern bool LockWindowUpdate(IntPtr hwndLock);
        #endregion

        #region Update panel visible signatures
        /// <summary>
        /// Rebuilds the layout from the four flags. All six panes are first un-collapsed, so the
        /// result depends only on the current flags and not on what an earlier call collapsed. Left
        /// hidden collapses the outer left pane. If right, top and bottom are all hidden, the outer
        /// right pane collapses; otherwise a hidden right collapses the middle right pane, hidden
        /// top and bottom together collapse the whole stack, and a single hidden one collapses its
        /// own half. Example: only right visible collapses splitContainer1.Panel1 and
        /// splitContainer2.Panel1.
        /// </summary>
        private void UpdatePanelVisibleSignatures()
        {
            try
            {
                // Drawing is frozen so the in-between collapse states are not painted one by one.
                LockWindowUpdate(this.splitContainer1.Handle);

                this.splitContainer1.Panel1Collapsed = false;
                this.splitContainer1.Panel2Collapsed = false;
                this.splitContainer2.Panel1Collapsed = false;
                this.splitContainer2.Panel2Collapsed = false;
                this.splitContainer3.Panel1Collapsed = false;
                this.splitContainer3.Panel2Collapsed = false;

                if (!m_leftVisible) this.splitContainer1.Panel1Collapsed = true;
                if (!m_rightVisible && !m_topVisible && !m_bottomVisible) this.splitContainer1.Panel2Collapsed = true;
                else
                {
                    if (!m_rightVisible) this.splitContainer2.Panel2Collapsed = true;
                    if (!m_topVisible && !m_bottomVisible)
                    {
                        this.splitContainer2.Panel1Collapsed = true;
                    }
                    else
                    {
                        if (!m_topVisible) this.splitContainer3.Panel1Collapsed = true;
                        if (!m_bottomVisible) this.splitContainer3.Panel2Collapsed = true;
                    }
                }

                // change close button visibility
                int numbSignaturesVisible = 0;
                numbSignaturesVisible += m_topVisible ? 1 : 0;
                numbSignaturesVisible += m_bottomVisible ? 1 : 0;
                numbSignaturesVisible += m_rightVisible ? 1 : 0;
                numbSignaturesVisible += m_leftVisible ? 1 : 0;

                // Every close button is shown first; then, when one part or none is visible, the
                // visible part's button is hidden, matching the guard in the visible setters. The
                // if-chain hides at most one button.
                ShowAllCloseButtons(true);
                if (numbSignaturesVisible <= 1)
                {
                    if (m_topVisible) HideCloseButtonOnPanel(Panel.Top);
                    else if (m_bottomVisible) HideCloseButtonOnPanel(Panel.Bottom);
                    else if (m_rightVisible) HideCloseButtonOnPanel(Panel.Right);
                    else if (m_leftVisible) HideCloseButtonOnPanel(Panel.Left);
                }
            }
            finally
            {
                // Unlocked in finally, so an exception while collapsing never leaves the window
                // locked.
                LockWindowUpdate(IntPtr.Zero);
            }
            
        }
        #endregion

        /// <summary>
        /// Same as the other close handlers, for the bottom part.
        /// </summary>
        private void m_wndBottomPanelCloseButton_Click(object sender, EventArgs e)
        {
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.ePartBottom, false));
            if (OnCloseBottomSignatureEvent != null) OnCloseBottomSignatureEvent(sender, e);
        }

        #region Signature CloseButton Gui Helper
        /// <summary>
        /// Inside this class the name Panel means this enum, which is why the designer fields write
        /// Windows Forms panels fully qualified.
        /// </summary>
        public enum Panel
        {
            Left, 
            Right,
            Top,
            Bottom
        }
        /// <summary>
        /// Hides only the named button; a value outside the four members changes nothing.
        /// </summary>
        public void HideCloseButtonOnPanel(Panel panel)
        {
            switch(panel)
            {
                case Panel.Left :
                    m_wndLeftPanelCloseButton.Visible = false;
                    break;

                 case Panel.Right :
                    m_wndRightPanelCloseButton.Visible = false;
                    break;

                case Panel.Top :
                    m_wndTopPanelCloseButton.Visible = false;
                    break;

                case Panel.Bottom :
                    m_wndBottomPanelCloseButton.Visible = false;
                    break;

                    default:
                    break;
            }
        }
        /// <summary>
        /// Gives all four close buttons the same visibility.
        /// </summary>
        public void ShowAllCloseButtons(bool b)
        {
            m_wndLeftPanelCloseButton.Visible = b;
            m_wndRightPanelCloseButton.Visible = b;
            m_wndTopPanelCloseButton.Visible = b;
            m_wndBottomPanelCloseButton.Visible = b;
        } 
        #endregion

        #endregion

        #region IDirtyIndicatorClient Members
        /// <summary>
        /// Dirty when any one panel is dirty; assigning a value sets all four panels to it, so
        /// assigning false clears every panel's flag.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    m_wmdControlPanelHtmlTop.IsDirty ||
                    m_wmdControlPanelHtmlBottom.IsDirty ||
                    m_wmdControlPanelHtmlLeft.IsDirty ||
                    m_wmdControlPanelHtmlRight.IsDirty; 
            }
            set
            {
                m_wmdControlPanelHtmlTop.IsDirty = m_wmdControlPanelHtmlBottom.IsDirty =
                m_wmdControlPanelHtmlLeft.IsDirty = m_wmdControlPanelHtmlRight.IsDirty = value;
            }
        }
        #endregion

        #region External commands
        /// <summary>
        /// Clears each panel's content; the visibility flags and the layout are left as they are.
        /// </summary>
        public void Clear()
        {
            m_wmdControlPanelHtmlTop.Clear();
            m_wmdControlPanelHtmlBottom.Clear();
            m_wmdControlPanelHtmlLeft.Clear();
            m_wmdControlPanelHtmlRight.Clear();
        }
      
        /// <summary>
        /// Loads one part's HTML and makes it the only visible part. The flags are written
        /// directly, not through the visible properties, so the last-part guard and the ribbon
        /// commands are skipped and only the layout is redone. m_placeActive is not changed. If
        /// ePlaceActive matches no case, every panel stays cleared and all four flags stay false.
        /// </summary>
        internal void Import(SignaturePart ePlaceActive, string data)
        {
            // load data in control
            Clear();
            m_topVisible = false;
            m_bottomVisible = false;
            m_leftVisible = false;
            m_rightVisible = false;

            switch (ePlaceActive)
            {
                case SignaturePart.ePartTop:
                    PanelTop.HTML = data;
                    m_topVisible = true;
                    break;

                case SignaturePart.ePartRight:
                    PanelRight.HTML = data;
                    m_rightVisible = true;
                    break;

                case SignaturePart.ePartBottom:
                    PanelBottom.HTML = data;
                    m_bottomVisible = true;
                    break;

                case SignaturePart.ePartLeft:
                    PanelLeft.HTML = data;
                    m_leftVisible = true;
                    break;
            }
            UpdatePanelVisibleSignatures();
        }
        #endregion

        /// <summary>
        /// Asks each panel in turn, top, bottom, left, right, to sync its design view with its
        /// source.
        /// </summary>
        internal void SyncDesignWithSource()
        {
            PanelTop.SyncDesignWithSource();
            PanelBottom.SyncDesignWithSource();
            PanelLeft.SyncDesignWithSource();
            PanelRight.SyncDesignWithSource();
        }

    }
}
