// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon): the ribbon gallery. Its items show as a drop-down menu, group
// by group; choosing one raises GalleryItemClick with the item.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>The appearances of an element in its states.</summary>
    public class StateAppearances
    {
        readonly AppearanceObject normal = new AppearanceObject(), hovered = new AppearanceObject(),
            pressed = new AppearanceObject(), disabled = new AppearanceObject();
        public AppearanceObject Normal { get { return normal; } }
        public AppearanceObject Hovered { get { return hovered; } }
        public AppearanceObject Pressed { get { return pressed; } }
        public AppearanceObject Disabled { get { return disabled; } }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; private set; }
    }

    public class GalleryItem
    {
        public string Caption { get; set; }
        public object Value { get; set; }
        public Image Image { get; set; }
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        public void AddRange(GalleryItem[] items) { foreach (GalleryItem item in items) Add(item); }
    }

    public class GalleryItemGroup
    {
        readonly GalleryItemCollection items = new GalleryItemCollection();
        public string Caption { get; set; }
        public GalleryItemCollection Items { get { return items; } }
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        public void AddRange(GalleryItemGroup[] groups) { foreach (GalleryItemGroup group in groups) Add(group); }
    }

    public class GalleryAppearances
    {
        readonly StateAppearances itemCaptionAppearance = new StateAppearances();
        public StateAppearances ItemCaptionAppearance { get { return itemCaptionAppearance; } }
    }

    public class RibbonGalleryControl
    {
        readonly GalleryItemGroupCollection groups = new GalleryItemGroupCollection();
        readonly GalleryAppearances appearance = new GalleryAppearances();
        public GalleryItemGroupCollection Groups { get { return groups; } }
        public GalleryAppearances Appearance { get { return appearance; } }
        public Locations ItemImageLocation { get; set; }
        public SkinPaddingEdges ItemTextPadding { get; set; }
        public bool ShowItemText { get; set; }
    }

    public class RibbonGalleryBarItem : BarItem
    {
        readonly RibbonGalleryControl gallery = new RibbonGalleryControl();

        public event GalleryItemClickEventHandler GalleryItemClick;

        public RibbonGalleryControl Gallery { get { return gallery; } }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
            view.DropDownItems.Add(new ToolStripSeparator());
            view.DropDownOpening += (s, e) =>
            {
                foreach (ToolStripItem old in view.DropDownItems.Cast<ToolStripItem>().ToArray()) old.Dispose();
                foreach (GalleryItemGroup group in gallery.Groups)
                {
                    if (view.DropDownItems.Count > 0) view.DropDownItems.Add(new ToolStripSeparator());
                    if (!string.IsNullOrEmpty(group.Caption)) view.DropDownItems.Add(new ToolStripLabel(group.Caption) { ForeColor = SystemColors.GrayText });
                    foreach (GalleryItem item in group.Items)
                    {
                        GalleryItem target = item;
                        view.DropDownItems.Add(new ToolStripMenuItem(item.Caption, item.Image, (o, a) => GalleryItemClick?.Invoke(this, new GalleryItemClickEventArgs(target))));
                    }
                }
            };
            return view;
        }
    }
}
