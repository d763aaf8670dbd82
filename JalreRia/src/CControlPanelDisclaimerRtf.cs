/*
 * Hosts two RTF editing panes, top and bottom, stacked in a horizontal split container. Each pane
 * has a gray header that carries a title label and a close button. Commands go to the pane named
 * by PlaceActive, and a placement-state command only changes that target. Two visibility flags are
 * kept in step with the collapsed halves of the split container by the visibility setters and by
 * Import. Each accepted visibility change re-evaluates the close buttons, and a close click
 * dispatches a view command to the editor dispatcher before raising the matching close event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalreRia.PropertiesPanel;
using JalreRia.Common.Commands;
using JalreRia.RTF.Commands;
using Common;
using C2Common;
using C2Common.Patterns;
using JalreRia.Common;
using JalreRia.RTF;
using System.Drawing;
namespace JalreRia
{
    public class CControlPanelDisclaimerRtf : UserControl, IDirtyIndicatorClient
    {
        /// <summary>
        /// Private backing delegates for the public close events, raised only from the close-button
        /// click handlers after the hide command has been dispatched.
        /// </summary>
        event EventHandler OnCloseTopPanelInternal, OnCloseBottomPanelInternal;
        /// <summary>
        /// Names a pane for HideCloseButtonOnPanel; placement elsewhere uses SignaturePart instead.
        /// </summary>
        public enum Panel { Top, Bottom };
        /// <summary>
        /// Both panes start visible, matching the designer layout where neither half of the split
        /// container is collapsed.
        /// </summary>
        bool m_topVisible = true, m_bottomVisible = true;

        private IContainer components;
        private SplitContainer splitContainer1;
        private CControlPanelRtf m_wndControlPanelRtfTop;
        /// <summary>
        /// Fully qualified because the nested Panel enum hides System.Windows.Forms.Panel inside
        /// this class.
        /// </summary>
        private System.Windows.Forms.Panel m_wndInfoPanelTop;
        private CPropertiesPanelToggleButton m_wndTopPanelCloseButton;
        private CControlPanelRtf m_wndControlPanelRtfBottom;
        private System.Windows.Forms.Panel m_wndInfoPanelBottom;
        private CPropertiesPanelToggleButton m_wndBottomPanelCloseButton;
        private Label m_wndLabelTitleTop;
        private Label m_wndLabelTitleBottom;

        public CControlPanelRtf PanelTop { get { return m_wndControlPanelRtfTop; } }
        public CControlPanelRtf PanelBottom { get { return m_wndControlPanelRtfBottom;} }
        /// <summary>
        /// Explicit accessors over private delegate fields let This_Disposed clear every subscriber
        /// at once.
        /// </summary>
        public event EventHandler OnCloseTopPanel
        {
            add { OnCloseTopPanelInternal += value; }
            remove { OnCloseTopPanelInternal -= value; }
        }
        public event EventHandler OnCloseBottomPanel
        {
            add { OnCloseBottomPanelInternal += value; }
            remove { OnCloseBottomPanelInternal -= value; }
        }
        public CControlPanelDisclaimerRtf()
        {
            this.Disposed += new EventHandler(This_Disposed);
            InitializeComponent();
            // Until a CCmdStateRtf arrives, ProcessCommand forwards every command to the bottom
            // pane.
            PlaceActive = SignaturePart.Bottom;
            // Each pane is tagged with its own placement.
            m_wndControlPanelRtfTop.Placement = SignaturePart.Top;
            m_wndControlPanelRtfBottom.Placement = SignaturePart.Bottom;
            // Runs after InitializeComponent so the customizable titles replace the designer
            // texts.
            CSingletonT<CDynamicTexts>.Instance.SetControlText(EnumEditorCustomizableTexts.BottomSignature, m_wndLabelTitleBottom);
            CSingletonT<CDynamicTexts>.Instance.SetControlText(EnumEditorCustomizableTexts.TopSignature, m_wndLabelTitleTop);
        }

        private void This_Disposed(object sender, EventArgs e)
        {
            // Subscribers are dropped before the child panes are disposed, so no close handler
            // keeps outside objects reachable.
            OnCloseBottomPanelInternal = OnCloseTopPanelInternal = null;
            PanelTop.Dispose();
            PanelBottom.Dispose();
        }

        /// <summary>
        /// Target pane for ProcessCommand; set in the constructor and by CCmdStateRtf commands, and
        /// left unchanged by Import.
        /// </summary>
        public SignaturePart PlaceActive
        {
            get;
            private set;
        }

        public void ProcessCommand(object sender, ICmd command)
        {
            // A placement-state command only records which pane is active and is not forwarded.
            // Every other command goes to that pane, which defaults to Bottom.
            var cmd = command as CCmdStateRtf;
            if (cmd != null)
            {
                PlaceActive = cmd.Placement;
                return;
            }
            // A PlaceActive value other than Top or Bottom matches neither case, so the command is
            // dropped.
            switch (PlaceActive)
            {
                case SignaturePart.Top: m_wndControlPanelRtfTop.ProcessCommand(sender, command); break;
                case SignaturePart.Bottom: m_wndControlPanelRtfBottom.ProcessCommand(sender, command); break;
            }
        }

        /// <summary>
        /// Reads and writes the top pane's RTF directly, regardless of whether that pane is
        /// visible.
        /// </summary>
        public string DisclaimerTop
        {
            get { return m_wndControlPanelRtfTop.RTF; }
            set { m_wndControlPanelRtfTop.RTF = value; }
        }
        public string DisclaimerBottom
        {
            get { return m_wndControlPanelRtfBottom.RTF; }
            set { m_wndControlPanelRtfBottom.RTF = value; }
        }
        public bool TopVisible
        {
            get { return m_topVisible; }
            set
            {
                // The last visible pane cannot be hidden: while this pane is shown and the other
                // is not, any assignment is ignored. Showing a hidden pane always goes through.
                if (m_topVisible && !IsVisibleChangeValid()) return;
                // Example: both panes shown and TopVisible set to false, so the count is 2 and the
                // guard passes. Panel1 collapses, the ribbon item is unchecked, and the bottom
                // pane loses its close button.
                m_topVisible = value;
                // Collapsed is the inverse of visible; Panel1 holds the top pane.
                splitContainer1.Panel1Collapsed = !m_topVisible;
                // The ribbon check follows the assigned value and is sent even when the value
                // equals the current state.
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.TopDisclaimer_View, value));
                UpdatePanelVisibleSignaturesUIParts();
            }
        }
        /// <summary>
        /// True only when both panes are visible, i.e. hiding one still leaves the other.
        /// </summary>
        bool IsVisibleChangeValid()
        {
            // Counts the visible panes, giving 0, 1 or 2.
            int value = 0;
            value += m_bottomVisible ? 1 : 0;
            value += m_topVisible ? 1 : 0;
            if (value > 1)
                return true;
            return false;
        }
        public bool BottomVisible
        {
            get { return m_bottomVisible; }
            set
            {
                // Same guard as TopVisible: while the bottom pane is the only one shown,
                // assignments are ignored.
                if (m_bottomVisible && !IsVisibleChangeValid()) return;
                m_bottomVisible = value;
                // Panel2 holds the bottom pane.
                splitContainer1.Panel2Collapsed = !m_bottomVisible;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateCheckRibbonItem(EditorRibbonItems.BottomDisclaimer_View, value));
                UpdatePanelVisibleSignaturesUIParts();
            }
        }

        /// <summary>
        /// Resets both close buttons, then hides the button on the sole visible pane so it cannot
        /// be closed. With both panes shown, both buttons stay.
        /// </summary>
        private void UpdatePanelVisibleSignaturesUIParts()
        {
            // A count of 1 means exactly one pane is visible, and that pane must keep no close
            // button.
            int value = 0;
            value += m_topVisible ? 1 : 0;
            value += m_bottomVisible ? 1 : 0;

            ShowAllCloseButtons();
            if (value > 1)
                return;
            if (m_topVisible)
                HideCloseButtonOnPanel(Panel.Top);
            else if (m_bottomVisible)
                HideCloseButtonOnPanel(Panel.Bottom);
        }

        public void SetSplitterDistance(float distance)
        {
            
        }

        /// <summary>
        /// A mixed state, with one header shown and one hidden, reads as false.
        /// </summary>
        public bool InfoPanelsVisible
        {
            // True only when both header panels are shown. The setter always changes both
            // together.
            get { return m_wndInfoPanelTop.Visible && m_wndInfoPanelBottom.Visible; }
            set { m_wndInfoPanelTop.Visible = m_wndInfoPanelBottom.Visible = value; }
        }

        private void m_wndTopPanelCloseButton_Click(object sender, EventArgs e)
        {
            // Visibility is changed by dispatching a command, not by setting TopVisible here.
            // Subscribers get the button as sender.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Top, false));
            // Notify consumer
            if (OnCloseTopPanelInternal != null)
                OnCloseTopPanelInternal(sender, e);
        }

        private void m_wndBottomPanelCloseButton_Click(object sender, EventArgs e)
        {
            // Mirrors the top handler: the hide command is dispatched first, then the bottom close
            // event is raised with the button as sender.
            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSignaturePartView(SignaturePart.Bottom, false));
            // Notify consumer
            if (OnCloseBottomPanelInternal != null)
                OnCloseBottomPanelInternal(sender, e);
        }

        /// <summary>
        /// Only hides; ShowAllCloseButtons is the sole way back, and
        /// UpdatePanelVisibleSignaturesUIParts calls the two in that order.
        /// </summary>
        public void HideCloseButtonOnPanel(Panel panel)
        {
            switch (panel)
            {
                case Panel.Bottom: m_wndBottomPanelCloseButton.Visible = false; break;
                case Panel.Top: m_wndTopPanelCloseButton.Visible = false; break;
            }
        }

        public void ShowAllCloseButtons()
        {
            m_wndTopPanelCloseButton.Visible = m_wndBottomPanelCloseButton.Visible = true;
        }

        #region IDirtyIndicatorClient Members

        public bool IsDirty
        {
            // Dirty if either pane has unsaved changes. Setting the value applies it to both
            // panes.
            get { return m_wndControlPanelRtfBottom.IsDirty || m_wndControlPanelRtfTop.IsDirty; }
            // For example, assigning false marks both panes clean even if only one had changes.
            set { m_wndControlPanelRtfBottom.IsDirty = m_wndControlPanelRtfTop.IsDirty = value; }
        }

        #endregion
        
        public void Clear()
        {
            // Sent to each pane directly, so both are emptied whatever PlaceActive is.
            PanelTop.ProcessCommand(this, new CCmdNew());
            PanelBottom.ProcessCommand(this, new CCmdNew());
        }

        internal void Import(SignaturePart ePlaceActive, string data)
        {
            // Clearing first empties the pane that does not receive the data.
            Clear();
            // Both flags are cleared through the fields rather than through TopVisible and
            // BottomVisible, so the one-pane guard does not block hiding both before one is shown
            // again.
            m_bottomVisible = false;
            m_topVisible = false;
            // Only the chosen pane receives the data and is shown, while the other stays hidden
            // and empty.
            switch (ePlaceActive)
            {
                case SignaturePart.Top:
                    {
                        PanelTop.RTF = data;
                        m_topVisible = true;
                    }break;
                case SignaturePart.Bottom:
                // Any placement other than Top imports into the bottom pane.
                default:
                    {
                        PanelBottom.RTF = data;
                        m_bottomVisible = true;
                    }break;
            }
            // The split container is synced here because the flags were written directly; unlike
            // the setters, no ribbon check command is sent.
            splitContainer1.Panel1Collapsed = !m_topVisible;
            splitContainer1.Panel2Collapsed = !m_bottomVisible;
            UpdatePanelVisibleSignaturesUIParts();
        }

        /// <summary>
        /// Disposes the designer component container before the base control.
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
        /// Builds the layout: each split half holds an RTF pane docked Fill beneath a 22-pixel info
        /// panel docked Top. The title label and close button sit on that info panel, and the
        /// button clicks are wired to the handlers above. Layout is suspended while controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CControlPanelDisclaimerRtf));
            this.splitContainer1 = new SplitContainer();
            this.m_wndControlPanelRtfTop = new CControlPanelRtf();
            this.m_wndInfoPanelTop = new System.Windows.Forms.Panel();
            this.m_wndTopPanelCloseButton = new CPropertiesPanelToggleButton();
            this.m_wndControlPanelRtfBottom = new CControlPanelRtf();
            this.m_wndInfoPanelBottom = new System.Windows.Forms.Panel();
            this.m_wndBottomPanelCloseButton = new CPropertiesPanelToggleButton();
            this.m_wndLabelTitleTop = new Label();
            this.m_wndLabelTitleBottom = new Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_wndInfoPanelTop.SuspendLayout();
            this.m_wndInfoPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.m_wndControlPanelRtfTop);
            this.splitContainer1.Panel1.Controls.Add(this.m_wndInfoPanelTop);
            this.splitContainer1.Panel2.Controls.Add(this.m_wndControlPanelRtfBottom);
            this.splitContainer1.Panel2.Controls.Add(this.m_wndInfoPanelBottom);
            this.splitContainer1.Size = new Size(650, 333);
            this.splitContainer1.SplitterDistance = 148;
            this.splitContainer1.TabIndex = 2;
            // 
            // m_wndControlPanelRtfTop
            // 
            this.m_wndControlPanelRtfTop.BorderStyle = BorderStyle.FixedSingle;
            this.m_wndControlPanelRtfTop.Dock = DockStyle.Fill;
            this.m_wndControlPanelRtfTop.IsDirty = false;
            this.m_wndControlPanelRtfTop.Location = new Point(0, 22);
            this.m_wndControlPanelRtfTop.Name = "m_wndControlPanelRtfTop";
            this.m_wndControlPanelRtfTop.RTF = resources.GetString("m_wndControlPanelRtfTop.RTF");
            this.m_wndControlPanelRtfTop.Size = new Size(650, 126);
            this.m_wndControlPanelRtfTop.TabIndex = 3;
            // 
            // m_wndInfoPanelTop
            // 
            this.m_wndInfoPanelTop.BackColor = Color.Gray;
            this.m_wndInfoPanelTop.Controls.Add(this.m_wndLabelTitleTop);
            this.m_wndInfoPanelTop.Controls.Add(this.m_wndTopPanelCloseButton);
            this.m_wndInfoPanelTop.Dock = DockStyle.Top;
            this.m_wndInfoPanelTop.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.m_wndInfoPanelTop.Location = new Point(0, 0);
            this.m_wndInfoPanelTop.Name = "m_wndInfoPanelTop";
            this.m_wndInfoPanelTop.Size = new Size(650, 22);
            this.m_wndInfoPanelTop.TabIndex = 2;
            this.m_wndInfoPanelTop.Text = "Top signature";
            // 
            // m_wndTopPanelCloseButton
            // 
            this.m_wndTopPanelCloseButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_wndTopPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndTopPanelCloseButton.FlatStyle = FlatStyle.Flat;
            this.m_wndTopPanelCloseButton.Image = ((Image)(resources.GetObject("m_wndTopPanelCloseButton.Image")));
            this.m_wndTopPanelCloseButton.Location = new Point(629, 1);
            this.m_wndTopPanelCloseButton.Name = "m_wndTopPanelCloseButton";
            this.m_wndTopPanelCloseButton.Size = new Size(20, 20);
            this.m_wndTopPanelCloseButton.TabIndex = 0;
            this.m_wndTopPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndTopPanelCloseButton.Click += new EventHandler(this.m_wndTopPanelCloseButton_Click);
            // 
            // m_wndControlPanelRtfBottom
            // 
            this.m_wndControlPanelRtfBottom.BorderStyle = BorderStyle.FixedSingle;
            this.m_wndControlPanelRtfBottom.Dock = DockStyle.Fill;
            this.m_wndControlPanelRtfBottom.IsDirty = false;
            this.m_wndControlPanelRtfBottom.Location = new Point(0, 22);
            this.m_wndControlPanelRtfBottom.Name = "m_wndControlPanelRtfBottom";
            this.m_wndControlPanelRtfBottom.RTF = resources.GetString("m_wndControlPanelRtfBottom.RTF");
            this.m_wndControlPanelRtfBottom.Size = new Size(650, 159);
            this.m_wndControlPanelRtfBottom.TabIndex = 3;
            // 
            // m_wndInfoPanelBottom
            // 
            this.m_wndInfoPanelBottom.BackColor = Color.Gray;
            this.m_wndInfoPanelBottom.Controls.Add(this.m_wndLabelTitleBottom);
            this.m_wndInfoPanelBottom.Controls.Add(this.m_wndBottomPanelCloseButton);
            this.m_wndInfoPanelBottom.Dock = DockStyle.Top;
            this.m_wndInfoPanelBottom.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.m_wndInfoPanelBottom.Location = new Point(0, 0);
            this.m_wndInfoPanelBottom.Name = "m_wndInfoPanelBottom";
            this.m_wndInfoPanelBottom.Size = new Size(650, 22);
            this.m_wndInfoPanelBottom.TabIndex = 2;
            this.m_wndInfoPanelBottom.Text = "Bottom signature";
            // 
            // m_wndBottomPanelCloseButton
            // 
            this.m_wndBottomPanelCloseButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_wndBottomPanelCloseButton.FlatAppearance.BorderSize = 0;
            this.m_wndBottomPanelCloseButton.FlatStyle = FlatStyle.Flat;
            this.m_wndBottomPanelCloseButton.Image = ((Image)(resources.GetObject("m_wndBottomPanelCloseButton.Image")));
            this.m_wndBottomPanelCloseButton.Location = new Point(629, 1);
            this.m_wndBottomPanelCloseButton.Name = "m_wndBottomPanelCloseButton";
            this.m_wndBottomPanelCloseButton.Size = new Size(20, 20);
            this.m_wndBottomPanelCloseButton.TabIndex = 0;
            this.m_wndBottomPanelCloseButton.UseVisualStyleBackColor = true;
            this.m_wndBottomPanelCloseButton.Click += new EventHandler(this.m_wndBottomPanelCloseButton_Click);
            // 
            // m_wndLabelTitleTop
            // 
            this.m_wndLabelTitleTop.AutoSize = true;
            this.m_wndLabelTitleTop.ForeColor = Color.White;
            this.m_wndLabelTitleTop.Location = new Point(3, 5);
            this.m_wndLabelTitleTop.Name = "label1";
            this.m_wndLabelTitleTop.Size = new Size(73, 13);
            this.m_wndLabelTitleTop.TabIndex = 1;
            this.m_wndLabelTitleTop.Text = "Top signature";
            // 
            // m_wndLabelTitleBottom
            // 
            this.m_wndLabelTitleBottom.AutoSize = true;
            this.m_wndLabelTitleBottom.ForeColor = Color.White;
            this.m_wndLabelTitleBottom.Location = new Point(3, 5);
            this.m_wndLabelTitleBottom.Name = "label2";
            this.m_wndLabelTitleBottom.Size = new Size(89, 13);
            this.m_wndLabelTitleBottom.TabIndex = 1;
            this.m_wndLabelTitleBottom.Text = "Bottom signature";
            // 
            // CControlPanelDisclaimerRtf
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CControlPanelDisclaimerRtf";
            this.Size = new Size(650, 333);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.m_wndInfoPanelTop.ResumeLayout(false);
            this.m_wndInfoPanelTop.PerformLayout();
            this.m_wndInfoPanelBottom.ResumeLayout(false);
            this.m_wndInfoPanelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
