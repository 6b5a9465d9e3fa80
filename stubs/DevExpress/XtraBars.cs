// Stand-in for DevExpress XtraBars (not served): a bar of buttons laid out in its dock control,
// only the members 002 uses, on plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarLinkUserDefines { None, KeyTip }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) => Item = item;
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
    }

    public class BarItem : Component
    {
        public string Hint { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public Image Glyph
        {
            get => ImageOptions.Image;
            set => ImageOptions.Image = value;
        }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) => Item = item;

        /// <summary>
        /// Only the item is kept; the begin-group, visibility, width, paint-style and key-tip
        /// arguments are ignored in this stub, while DevExpress applies them to the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup, bool visible,
            bool mostRecentlyUsed, int width, object image, BarItemPaintStyle paintStyle, string keyTipText, string description)
            : this(item)
        {
        }

        public BarItem Item { get; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawBorder { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public string Text { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class Bars : List<Bar>
    {
    }

    public class BarDockControls : List<BarDockControl>
    {
    }

    public class BarItems : List<BarItem>
    {
    }

    /// <summary>An edge of the form where bars dock; it shows their buttons.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>
    /// When initialised, lays each bar's visible items out as buttons in the dock control of the
    /// bar's side; a click raises the item's ItemClick and its Hint is the tooltip.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public Control Form { get; set; }
        public BarItems Items { get; } = new BarItems();
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// Visible items become plain 24-pixel WinForms buttons showing only the glyph, unlike
        /// DevExpress, which draws its bars itself.
        /// </summary>
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                var side = (DockStyle)Enum.Parse(typeof(DockStyle), bar.DockStyle.ToString());
                var dock = DockControls.FirstOrDefault(d => d.Dock == side);
                if (dock == null)
                    continue;
                var left = 0;
                foreach (var item in bar.LinksPersistInfo.Select(l => l.Item).Where(i => i.Visibility != BarItemVisibility.Never))
                {
                    var button = new Button { Image = item.Glyph, Bounds = new Rectangle(left, 0, 24, 24), Tag = item };
                    button.Click += (sender, e) => item.PerformClick();
                    _toolTip.SetToolTip(button, item.Hint);
                    dock.Controls.Add(button);
                    left += 24;
                }
            }
        }
    }
}
