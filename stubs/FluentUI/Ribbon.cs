// Stand-in for the FluentUI ribbon library (outside control library): the ribbon control, the
// ribbon form, the professional renderer and its colour tables, drawn with plain WinForms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FluentUI.RibbonHelpers
{
    /// <summary>
    /// Marks a class that supplies a ribbon's tabs and menus.
    /// </summary>
    public interface IRibbonExt
    {
    }
}

namespace FluentUI
{
    /// <summary>
    /// A ribbon docked at the top of its form: the orb (menu), the quick-access buttons, the tab
    /// captions and the close button in the top row; the active tab's panels below.
    /// </summary>
    public class Ribbon : Control
    {
        internal static readonly ToolTip ToolTips = new ToolTip();

        private readonly FlowLayoutPanel m_wndTopRow = new FlowLayoutPanel();
        private readonly FlowLayoutPanel m_wndBody = new FlowLayoutPanel();
        private readonly Button m_wndOrb = new Button();
        private readonly Button m_wndClose = new Button();
        private readonly ContextMenuStrip m_wndOrbMenu = new ContextMenuStrip();
        private RibbonTabCollection m_tabs;
        private RibbonTab m_activeTab;
        private RibbonRenderer m_renderer = new RibbonProfessionalRenderer();
        private readonly RibbonOrbDropDown m_orbDropDown = new RibbonOrbDropDown();
        private readonly RibbonQuickAccessToolbar m_quickAccess = new RibbonQuickAccessToolbar();

        public Ribbon()
        {
            m_tabs = new RibbonTabCollection(this);
            Dock = DockStyle.Top;
            Height = 149;

            m_wndTopRow.Dock = DockStyle.Top;
            m_wndTopRow.Height = 34;
            m_wndTopRow.WrapContents = false;
            m_wndBody.Dock = DockStyle.Fill;
            m_wndBody.WrapContents = false;
            m_wndBody.Padding = new Padding(4);

            m_wndOrb.Size = new Size(50, 28);
            m_wndOrb.Text = "Menu";
            m_wndOrb.ForeColor = Color.White;
            m_wndOrb.FlatStyle = FlatStyle.Flat;
            m_wndOrb.Click += delegate { ShowOrbMenu(); };
            m_wndClose.Text = "X";
            m_wndClose.Size = new Size(28, 28);
            m_wndClose.FlatStyle = FlatStyle.Flat;
            m_wndClose.ForeColor = Color.White;
            m_wndClose.Dock = DockStyle.Right;
            m_wndClose.Click += delegate { Form form = FindForm(); if (form != null) form.Close(); };

            Controls.Add(m_wndBody);
            Controls.Add(m_wndTopRow);
            m_wndTopRow.Controls.Add(m_wndClose);
            ApplyColors();
        }

        public RibbonTabCollection Tabs
        {
            get { return m_tabs; }
            set { m_tabs = value; }
        }

        public RibbonRenderer Renderer
        {
            get { return m_renderer; }
            set { m_renderer = value; ApplyColors(); }
        }

        public RibbonOrbDropDown OrbDropDown { get { return m_orbDropDown; } }
        public RibbonQuickAccessToolbar QuickAcessToolbar { get { return m_quickAccess; } }
        public Image OrbImage { get { return m_wndOrb.Image; } set { m_wndOrb.Image = value; } }
        /// <summary>
        /// These five are only stored in this stub and change nothing on screen: setting Minimized
        /// does not collapse the panels, and BorderMode does not merge the ribbon with the form's
        /// caption bar, as the library's ribbon does.
        /// </summary>
        public Rectangle OrbBounds { get; set; }
        public RibbonWindowMode BorderMode { get; set; }
        public bool MinimizeButtonVisible { get; set; }
        public bool Minimized { get; set; }
        public int TabSpacing { get; set; }

        public RibbonTab ActiveTab
        {
            get { return m_activeTab; }
            set
            {
                if (value == m_activeTab) return;
                RibbonTab previous = m_activeTab;
                m_activeTab = value;
                if (previous != null) previous.SetActive(false);
                if (m_activeTab != null) m_activeTab.SetActive(true);
                LayoutRibbon();
            }
        }

        /// <summary>
        /// Activates the tab after the active one (the first when none is active).
        /// </summary>
        public void ActivateNextTab()
        {
            if (m_tabs.Count == 0) return;
            int nIndex = m_activeTab == null ? 0 : (m_tabs.IndexOf(m_activeTab) + 1) % m_tabs.Count;
            ActiveTab = m_tabs[nIndex];
            LayoutRibbon();
        }

        public override void Refresh()
        {
            LayoutRibbon();
            base.Refresh();
        }

        private void ApplyColors()
        {
            RibbonProfessionalRenderer renderer = m_renderer as RibbonProfessionalRenderer;
            if (renderer == null) return;
            m_wndTopRow.BackColor = renderer.ColorTable.Caption;
            m_wndBody.BackColor = renderer.ColorTable.TabActiveBackground;
            ForeColor = renderer.ColorTable.Text;
        }

        /// <summary>
        /// Rebuilds the top row and the active tab's panels from the collections.
        /// </summary>
        private void LayoutRibbon()
        {
            ApplyColors();
            m_wndTopRow.SuspendLayout();
            m_wndTopRow.Controls.Clear();
            m_wndTopRow.Controls.Add(m_wndOrb);
            foreach (RibbonItem item in m_quickAccess.Items)
            {
                m_wndTopRow.Controls.Add(item.GetControl(false));
            }
            foreach (RibbonTab tab in m_tabs)
            {
                RibbonTab thisTab = tab;
                RadioButton caption = new RadioButton();
                caption.Appearance = Appearance.Button;
                caption.AutoCheck = false;
                caption.FlatStyle = FlatStyle.Flat;
                caption.ForeColor = Color.White;
                caption.Text = tab.Text;
                caption.AutoSize = true;
                caption.MinimumSize = new Size(Math.Max(m_tabs.MinimumTabsWidth, 40), 26);
                caption.TextAlign = ContentAlignment.MiddleCenter;
                caption.Checked = tab == m_activeTab;
                caption.Margin = new Padding(TabSpacing / 2, 4, TabSpacing / 2, 0);
                caption.Click += delegate { ActiveTab = thisTab; };
                m_wndTopRow.Controls.Add(caption);
            }
            m_wndTopRow.ResumeLayout();

            m_wndBody.SuspendLayout();
            m_wndBody.Controls.Clear();
            if (m_activeTab != null)
            {
                foreach (RibbonPanel panel in m_activeTab.Panels)
                {
                    if (panel.Visibility == RibbonElementVisibility.Hidden) continue;
                    GroupBox group = new GroupBox();
                    group.Text = panel.Text;
                    group.ForeColor = Color.White;
                    group.AutoSize = true;
                    group.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    FlowLayoutPanel items = new FlowLayoutPanel();
                    items.AutoSize = true;
                    items.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    items.Location = new Point(4, 16);
                    items.WrapContents = false;
                    foreach (RibbonItem item in panel.Items)
                    {
                        items.Controls.Add(item.GetControl(true));
                    }
                    group.Controls.Add(items);
                    m_wndBody.Controls.Add(group);
                }
            }
            m_wndBody.ResumeLayout();
            m_wndTopRow.Controls.Add(m_wndClose);
        }

        /// <summary>
        /// This stub opens the orb as a plain context menu that is built anew from MenuItems on
        /// each click, and it ignores the drop-down's size, location and other settings, unlike the
        /// library, whose orb opens its own drawn menu.
        /// </summary>
        private void ShowOrbMenu()
        {
            m_wndOrbMenu.Items.Clear();
            foreach (RibbonItem item in m_orbDropDown.MenuItems)
            {
                RibbonItem thisItem = item;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, item.Image);
                RibbonDescriptionMenuItem described = item as RibbonDescriptionMenuItem;
                if (described != null) menuItem.ToolTipText = described.Description;
                menuItem.Click += delegate { thisItem.PerformClick(); };
                m_wndOrbMenu.Items.Add(menuItem);
            }
            m_wndOrbMenu.Show(m_wndOrb, new Point(0, m_wndOrb.Height));
        }
    }

    /// <summary>
    /// The form a ribbon sits on.
    /// </summary>
    public class RibbonForm : Form
    {
    }

    public abstract class RibbonRenderer
    {
    }

    /// <summary>
    /// Paints captions and buttons in the colours of its colour table.
    /// </summary>
    public class RibbonProfessionalRenderer : RibbonRenderer
    {
        public enum Corners { None = 0, NorthWest = 2, NorthEast = 4, SouthEast = 8, SouthWest = 16, All = NorthWest | NorthEast | SouthEast | SouthWest }

        public RibbonProfessionalRenderer()
        {
            ColorTable = new RibbonProfesionalRendererColorTable();
        }

        public RibbonProfesionalRendererColorTable ColorTable { get; set; }

        public void DrawCaptionBarBackground(Rectangle r, Graphics g)
        {
            using (Brush brush = new SolidBrush(ColorTable.Caption))
            {
                g.FillRectangle(brush, r);
            }
        }

        /// <summary>
        /// Corners is ignored in this stub, and both button states fill a plain rectangle, where
        /// the library's renderer draws rounded, shaded buttons.
        /// </summary>
        public void DrawButtonSelected(Graphics g, Rectangle bounds, Corners corners)
        {
            FillButton(g, bounds, ColorTable.ButtonSelected);
        }

        public void DrawButtonPressed(Graphics g, Rectangle bounds, Corners corners)
        {
            FillButton(g, bounds, ColorTable.ButtonPressed);
        }

        private static void FillButton(Graphics g, Rectangle bounds, Color color)
        {
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }

    /// <summary>
    /// The colours of the professional renderer (light).
    /// </summary>
    public class RibbonProfesionalRendererColorTable
    {
        public Color Caption = Color.FromArgb(191, 219, 255);
        public Color TabActiveBackground = Color.FromArgb(227, 239, 255);
        public Color Text = Color.Black;
        public Color TabText = Color.FromArgb(21, 66, 139);
        public Color ButtonSelected = Color.FromArgb(255, 231, 150);
        public Color ButtonPressed = Color.FromArgb(251, 169, 90);
    }

    /// <summary>
    /// The black colour table.
    /// </summary>
    public class RibbonProfesionalRendererColorTableBlack : RibbonProfesionalRendererColorTable
    {
        public RibbonProfesionalRendererColorTableBlack()
        {
            Caption = Color.FromArgb(53, 53, 53);
            TabActiveBackground = Color.FromArgb(83, 83, 83);
            Text = Color.White;
            TabText = Color.FromArgb(220, 220, 220);
            ButtonSelected = Color.FromArgb(110, 110, 110);
            ButtonPressed = Color.FromArgb(140, 140, 140);
        }
    }
}
