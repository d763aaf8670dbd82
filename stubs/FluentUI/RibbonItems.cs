// Stand-in for the FluentUI ribbon library (outside control library): ribbon items, panels and
// tabs. Each item makes a plain WinForms control that the Ribbon lays out.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluentUI
{
    public enum RibbonElementVisibility { Default, Visible, Hidden }

    public enum RibbonWindowMode { NonClientArea, InsideWindow }

    /// <summary>
    /// A ribbon element: text, images, tool tip, enabled and checked state, Click.
    /// </summary>
    public class RibbonItem : Component
    {
        private string m_strText;
        private bool m_bEnabled = true;
        private bool m_bChecked;
        protected Control m_control;

        public event EventHandler Click;

        public string Text { get { return m_strText; } set { m_strText = value; Update(); } }
        public Image Image { get; set; }
        public Image SmallImage { get; set; }
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public Image ToolTipImage { get; set; }
        public object Tag { get; set; }
        public string AltKey { get; set; }
        public Size MinLargeSize { get; set; }
        public Size MaxMediumSize { get; set; }
        public RibbonElementVisibility Visibility { get; set; }

        public bool Enabled { get { return m_bEnabled; } set { m_bEnabled = value; Update(); } }

        public bool Checked { get { return m_bChecked; } set { m_bChecked = value; Update(); } }

        /// <summary>
        /// The control that shows this item; made on first use.
        /// </summary>
        public Control GetControl(bool bLarge)
        {
            if (m_control == null || m_control.IsDisposed)
            {
                m_control = MakeControl(bLarge);
                m_control.Click += delegate { OnClick(EventArgs.Empty); };
                Update();
            }
            return m_control;
        }

        protected virtual Control MakeControl(bool bLarge)
        {
            CheckBox button = new CheckBox();
            button.Appearance = Appearance.Button;
            button.AutoCheck = false;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.ForeColor = Color.White;
            button.AutoSize = true;
            button.MinimumSize = bLarge ? new Size(Math.Max(MinLargeSize.Width, 40), 66) : new Size(24, 22);
            button.TextImageRelation = bLarge ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            button.TextAlign = ContentAlignment.BottomCenter;
            button.Image = bLarge ? (Image ?? SmallImage) : SmallImage;
            return button;
        }

        protected virtual void Update()
        {
            if (m_control == null) return;
            m_control.Text = m_strText;
            m_control.Enabled = m_bEnabled;
            CheckBox box = m_control as CheckBox;
            if (box != null)
            {
                box.Checked = m_bChecked;
                box.BackColor = m_bChecked ? Color.FromArgb(120, 120, 150) : Color.Transparent;
            }
            if (string.IsNullOrEmpty(m_strText) && m_control.MinimumSize.Height < 30)
            {
                m_control.Text = ToolTip;
            }
            if (!string.IsNullOrEmpty(ToolTip) && m_control.Parent != null)
            {
                Ribbon.ToolTips.SetToolTip(m_control, ToolTip);
            }
        }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (!m_bEnabled) return;
            if (Click != null) Click(this, e);
        }
    }

    public class RibbonButton : RibbonItem
    {
        /// <summary>
        /// A click also toggles Checked.
        /// </summary>
        public bool CheckOnClick { get; set; }

        protected override void OnClick(EventArgs e)
        {
            if (CheckOnClick && Enabled) Checked = !Checked;
            base.OnClick(e);
        }
    }

    /// <summary>
    /// An entry of the orb menu: text, description and image.
    /// </summary>
    public class RibbonDescriptionMenuItem : RibbonButton
    {
        public string Description { get; set; }
    }

    /// <summary>
    /// Shows a WinForms control inside a ribbon panel.
    /// </summary>
    public class RibbonHost : RibbonItem
    {
        public Control HostedControl { get; set; }

        protected override Control MakeControl(bool bLarge)
        {
            return HostedControl;
        }

        protected override void Update()
        {
        }
    }

    /// <summary>
    /// A group of items on a tab, shown with its caption below.
    /// </summary>
    public class RibbonPanel : Component
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        public RibbonPanel()
        {
            Visibility = RibbonElementVisibility.Visible;
        }

        public RibbonPanel(string strText) : this()
        {
            Text = strText;
        }

        public string Text { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// This is only stored in this stub, so no "more" (dialog launcher) button appears in the
        /// panel's caption as it does in the library.
        /// </summary>
        public bool ButtonMoreVisible { get; set; }
        public RibbonElementVisibility Visibility { get; set; }
        public List<RibbonItem> Items { get { return m_items; } }
    }

    public class RibbonTab : Component
    {
        private readonly List<RibbonPanel> m_panels = new List<RibbonPanel>();
        private bool m_bActive;

        public event EventHandler ActiveChanged;

        public RibbonTab()
        {
        }

        public RibbonTab(string strText)
        {
            Text = strText;
        }

        public string Text { get; set; }
        public object Tag { get; set; }
        public List<RibbonPanel> Panels { get { return m_panels; } }

        public bool Active
        {
            get { return m_bActive; }
        }

        internal void SetActive(bool bActive)
        {
            if (m_bActive == bActive) return;
            m_bActive = bActive;
            OnActiveChanged(EventArgs.Empty);
        }

        protected virtual void OnActiveChanged(EventArgs e)
        {
            if (ActiveChanged != null) ActiveChanged(this, e);
        }
    }

    public class RibbonTabCollection : List<RibbonTab>
    {
        private readonly Ribbon m_owner;

        public RibbonTabCollection(Ribbon owner)
        {
            m_owner = owner;
        }

        public int MinimumTabsWidth { get; set; }
    }

    public class RibbonQuickAccessToolbar : RibbonItem
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        /// <summary>
        /// This is only stored in this stub, so no drop-down button is shown beside the
        /// quick-access items as it is in the library.
        /// </summary>
        public bool DropDownButtonVisible { get; set; }
        public Padding ItemMargin { get; set; }
        public Padding SmallItemMargin { get; set; }
        public List<RibbonItem> Items { get { return m_items; } }
    }

    /// <summary>
    /// The orb's menu: its items open from the orb button.
    /// </summary>
    public class RibbonOrbDropDown
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        public List<RibbonItem> MenuItems { get { return m_items; } }
        public int BorderRoundness { get; set; }
        public int ContentButtonsWidth { get; set; }
        public Padding ContentMargin { get; set; }
        public bool EnableContentButtonsRecent { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public Size Size { get; set; }
        public int TabIndex { get; set; }
    }
}
