// Stand-in for the commercial WinForms suite's bar manager and popup menu: a small working
// replacement on System.Windows.Forms with only the members that DLP's forms call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Form is only stored here; the library's bar manager uses it as the control that hosts
        /// its bars and dock controls.
        /// </summary>
        public Control Form { get; set; }

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public int MaxItemId { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class BarDockControl : Control
    {
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarItem : Component
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        public int Id { get; set; }

        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }
    }

    /// <summary>
    /// Shows its items as a menu, with a separator before each link that begins a group.
    /// </summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();

        public PopupMenu(IContainer container)
        {
            container.Add(this);
        }

        public string Name { get; set; }

        public BarManager Manager { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public void ShowPopup(Point point)
        {
            _menu.Items.Clear();
            foreach (var link in LinksPersistInfo)
            {
                if (link.BeginGroup && _menu.Items.Count > 0)
                    _menu.Items.Add(new ToolStripSeparator());
                var item = link.Item;
                var menuItem = new ToolStripMenuItem(item.Caption);
                if (item.ItemAppearance.Normal.Options.UseFont && item.ItemAppearance.Normal.Font != null)
                    menuItem.Font = item.ItemAppearance.Normal.Font;
                menuItem.Click += (sender, e) =>
                {
                    _menu.Close();
                    item.PerformClick();
                };
                _menu.Items.Add(menuItem);
            }
            _menu.Show(point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _menu.Dispose();
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
