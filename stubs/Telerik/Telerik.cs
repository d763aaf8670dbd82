// Stand-in for Telerik WinControls (outside control library): the list, split container, context
// menu and drop-down button the editor names, over the matching WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Enumerations
{
    public enum SortStyle { None, Ascending, Descending }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int nPosition)
        {
            Position = nPosition;
        }

        public int Position { get; private set; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls
{
    /// <summary>
    /// An element with text, image and Click.
    /// </summary>
    public class RadItem
    {
        public event EventHandler Click;

        public string Text { get; set; }
        public string Name { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public TextImageRelation TextImageRelation { get; set; }

        public void PerformClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The size limits of a control's root element.
    /// </summary>
    public class RootRadElement
    {
        public Size MinSize { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    using Telerik.WinControls.UI.Data;

    public class RadMenuItem : RadItem
    {
        private readonly List<RadItem> m_items = new List<RadItem>();

        public RadMenuItem()
        {
        }

        public RadMenuItem(string strText)
        {
            Text = strText;
        }

        public List<RadItem> Items { get { return m_items; } }

        /// <summary>
        /// The menu item that shows this item and its sub-items.
        /// </summary>
        internal ToolStripMenuItem ToToolStrip()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text, Image);
            item.Name = Name;
            item.Tag = this;
            foreach (RadItem sub in m_items)
            {
                RadMenuItem subMenu = sub as RadMenuItem;
                if (subMenu != null) item.DropDownItems.Add(subMenu.ToToolStrip());
            }
            if (m_items.Count == 0) item.Click += delegate { PerformClick(); };
            return item;
        }
    }

    public class RadItemCollection : List<RadItem>
    {
    }

    /// <summary>
    /// A context menu shown over a control.
    /// </summary>
    public class RadContextMenu : Component
    {
        private readonly RadItemCollection m_items = new RadItemCollection();

        public RadContextMenu()
        {
        }

        public RadContextMenu(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public RadItemCollection Items { get { return m_items; } }

        public void Show(Control control, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (RadItem item in m_items)
            {
                RadMenuItem menuItem = item as RadMenuItem;
                // Only RadMenuItem entries are shown and any other RadItem in the list is dropped,
                // whereas Telerik also shows its other item types, such as separators.
                if (menuItem != null) menu.Items.Add(menuItem.ToToolStrip());
            }
            menu.Show(control, location);
        }
    }

    /// <summary>
    /// A button that opens a menu of its items.
    /// </summary>
    public class RadDropDownButtonElement : RadItem
    {
        private readonly RadItemCollection m_items = new RadItemCollection();

        public RadItemCollection Items { get { return m_items; } }

        public void ShowDropDown(Control control, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (RadItem item in m_items)
            {
                RadMenuItem menuItem = item as RadMenuItem;
                if (menuItem != null) menu.Items.Add(menuItem.ToToolStrip());
            }
            menu.Show(control, location);
        }
    }

    /// <summary>
    /// A WinForms button showing a RadDropDownButtonElement.
    /// </summary>
    public class RadDropDownButton : Button
    {
        private readonly RadDropDownButtonElement m_element = new RadDropDownButtonElement();

        public RadDropDownButtonElement DropDownButtonElement { get { return m_element; } }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            m_element.ShowDropDown(this, new Point(0, Height));
        }
    }

    public class RadListDataItem
    {
        internal RadListControl m_owner;
        private string m_strText;

        public RadListDataItem()
        {
        }

        public RadListDataItem(string strText)
        {
            m_strText = strText;
        }

        public object Value { get; set; }

        public string Text
        {
            get { return m_strText; }
            set
            {
                m_strText = value;
                if (m_owner != null) m_owner.RefreshItem(this);
            }
        }

        /// <summary>
        /// The item's place in its list; -1 outside a list.
        /// </summary>
        public int RowIndex
        {
            get { return m_owner == null ? -1 : m_owner.Items.IndexOf(this); }
        }

        public override string ToString()
        {
            return m_strText;
        }
    }

    public class RadListDataItemCollection : System.Collections.ObjectModel.Collection<RadListDataItem>
    {
        private readonly RadListControl m_owner;

        internal RadListDataItemCollection(RadListControl owner)
        {
            m_owner = owner;
        }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.m_owner = m_owner;
            m_owner.ListBox.Items.Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].m_owner = null;
            base.RemoveItem(index);
            m_owner.ListBox.Items.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            foreach (RadListDataItem item in this) item.m_owner = null;
            base.ClearItems();
            m_owner.ListBox.Items.Clear();
        }

        protected override void SetItem(int index, RadListDataItem item)
        {
            base.SetItem(index, item);
            item.m_owner = m_owner;
            m_owner.ListBox.Items[index] = item;
        }
    }

    /// <summary>
    /// A list of data items over a WinForms ListBox.
    /// </summary>
    public class RadListControl : UserControl, ISupportInitialize
    {
        private readonly ListBox m_wndList = new ListBox();
        private readonly RadListDataItemCollection m_items;

        public event PositionChangedEventHandler SelectedIndexChanged;

        public RadListControl()
        {
            m_items = new RadListDataItemCollection(this);
            m_wndList.Dock = DockStyle.Fill;
            m_wndList.IntegralHeight = false;
            m_wndList.SelectedIndexChanged += delegate
            {
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, new PositionChangedEventArgs(m_wndList.SelectedIndex));
            };
            m_wndList.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                int nIndex = m_wndList.IndexFromPoint(e.Location);
                if (nIndex >= 0) m_wndList.SelectedIndex = nIndex;
            };
            m_wndList.MouseClick += delegate(object sender, MouseEventArgs e) { OnMouseClick(e); };
            m_wndList.MouseUp += delegate(object sender, MouseEventArgs e) { if (e.Button == MouseButtons.Right) OnMouseClick(e); };
            Controls.Add(m_wndList);
        }

        internal ListBox ListBox { get { return m_wndList; } }

        internal void RefreshItem(RadListDataItem item)
        {
            int nIndex = m_items.IndexOf(item);
            if (nIndex >= 0) m_wndList.Items[nIndex] = item;
        }

        public RadListDataItemCollection Items { get { return m_items; } }

        public int SelectedIndex
        {
            get { return m_wndList.SelectedIndex; }
            set { m_wndList.SelectedIndex = value; }
        }

        public RadListDataItem SelectedItem
        {
            get { return m_wndList.SelectedItem as RadListDataItem; }
        }

        /// <summary>
        /// CaseSensitiveSort, FilterExpression, SortStyle and ThemeName are only stored, so the
        /// list stays in insertion order and unfiltered, whereas Telerik sorts and filters by them.
        /// </summary>
        public bool CaseSensitiveSort { get; set; }
        public string FilterExpression { get; set; }
        public Telerik.WinControls.Enumerations.SortStyle SortStyle { get; set; }
        public string ThemeName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitPanelSizeInfo
    {
        public SizeF AutoSizeScale { get; set; }
        public Size SplitterCorrection { get; set; }
    }

    /// <summary>
    /// One pane of a RadSplitContainer.
    /// </summary>
    public class SplitPanel : Panel, ISupportInitialize
    {
        private readonly RootRadElement m_root = new RootRadElement();
        /// <summary>
        /// SizeInfo and RootElement.MinSize are stored but never read, so pane sizes do not follow
        /// AutoSizeScale as they do in Telerik.
        /// </summary>
        private readonly SplitPanelSizeInfo m_sizeInfo = new SplitPanelSizeInfo();

        public RootRadElement RootElement { get { return m_root; } }
        public SplitPanelSizeInfo SizeInfo { get { return m_sizeInfo; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Lays its SplitPanels side by side: the first keeps its width, a splitter follows, the last
    /// fills the rest.
    /// </summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        private readonly RootRadElement m_root = new RootRadElement();
        private int m_nSplitterWidth = 4;

        public RootRadElement RootElement { get { return m_root; } }

        public int SplitterWidth
        {
            get { return m_nSplitterWidth; }
            // A new width reaches only splitters made after it is set; splitters already added
            // keep the old width.
            set { m_nSplitterWidth = value; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is SplitPanel)) return;
            int nPanels = 0;
            foreach (Control control in Controls)
            {
                if (control is SplitPanel) nPanels++;
            }
            if (nPanels == 1)
            {
                e.Control.Dock = DockStyle.Left;
            }
            else
            {
                // Every panel after the first gets its own splitter and Fill docking, so with
                // three or more panels the later ones all claim the space that is left, whereas
                // Telerik shares it among them by their size info.
                Splitter splitter = new Splitter();
                splitter.Dock = DockStyle.Left;
                splitter.Width = m_nSplitterWidth;
                Controls.Add(splitter);
                splitter.BringToFront();
                e.Control.Dock = DockStyle.Fill;
                e.Control.BringToFront();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
