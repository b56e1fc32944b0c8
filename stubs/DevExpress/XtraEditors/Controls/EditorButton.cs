// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): the buttons of a ButtonEdit and its kin.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions : ImageOptions
    {
        bool enableTransparency = true;
        ImageLocation location = ImageLocation.MiddleCenter;
        public bool EnableTransparency { get { return enableTransparency; } set { enableTransparency = value; OnChanged(); } }
        public ImageLocation Location { get { return location; } set { location = value; OnChanged(); } }
    }

    public class EditorButton
    {
        ButtonPredefines kind;
        string caption = string.Empty;
        int width = -1;
        bool enabled = true, visible = true, isLeft;
        readonly EditorButtonImageOptions imageOptions = new EditorButtonImageOptions();
        readonly SerializableAppearanceObject appearance = new SerializableAppearanceObject();
        readonly SerializableAppearanceObject appearanceHovered = new SerializableAppearanceObject();
        readonly SerializableAppearanceObject appearancePressed = new SerializableAppearanceObject();
        readonly SerializableAppearanceObject appearanceDisabled = new SerializableAppearanceObject();
        SuperToolTip superTip;
        string toolTip = string.Empty;

        /// <summary>Raised when a setting that the editor shows changes.</summary>
        public event EventHandler Changed;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; imageOptions.Changed += (s, e) => OnChanged(); }
        public EditorButton(ButtonPredefines kind, Image image, SuperToolTip superTip) : this(kind) { imageOptions.Image = image; this.superTip = superTip; }
        public EditorButton(object tag, ButtonPredefines kind) : this(kind) { Tag = tag; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
            : this(kind)
        {
            this.caption = caption ?? string.Empty; this.width = width; this.enabled = enabled; this.visible = visible; this.isLeft = isLeft;
            imageOptions.Location = imageLocation; imageOptions.Image = image;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, string toolTip, object tag)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image)
        {
            Shortcut = shortcut; this.toolTip = toolTip ?? string.Empty; Tag = tag;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, toolTip, tag)
        {
            this.appearance.Assign(appearance); this.superTip = superTip; imageOptions.EnableTransparency = enableImageTransparency;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut,
            AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency)
        {
            this.appearanceHovered.Assign(appearanceHovered); this.appearancePressed.Assign(appearancePressed); this.appearanceDisabled.Assign(appearanceDisabled);
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut,
            AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind, caption, width, enabled, visible, isLeft, imageOptions?.Location ?? ImageLocation.MiddleCenter, imageOptions?.Image, shortcut,
                   appearance, appearanceHovered, appearancePressed, appearanceDisabled, toolTip, tag, superTip, imageOptions?.EnableTransparency ?? true)
        {
            ToolTipAnchor = toolTipAnchor;
        }

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public ButtonPredefines Kind { get { return kind; } set { kind = value; OnChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public int Width { get { return width; } set { width = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool IsLeft { get { return isLeft; } set { isLeft = value; OnChanged(); } }
        public Image Image { get { return imageOptions.Image; } set { imageOptions.Image = value; } }
        public ImageLocation ImageLocation { get { return imageOptions.Location; } set { imageOptions.Location = value; } }
        public EditorButtonImageOptions ImageOptions { get { return imageOptions; } }
        public KeyShortcut Shortcut { get; set; }
        public SerializableAppearanceObject Appearance { get { return appearance; } }
        public SerializableAppearanceObject AppearanceHovered { get { return appearanceHovered; } }
        public SerializableAppearanceObject AppearancePressed { get { return appearancePressed; } }
        public SerializableAppearanceObject AppearanceDisabled { get { return appearanceDisabled; } }
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; OnChanged(); } }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; OnChanged(); } }
        public object Tag { get; set; }
        public EditorButtonCollection Collection { get; internal set; }
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }

        public void ResetSuperTip() { SuperTip = null; }

        internal EditorButton Clone()
        {
            var copy = (EditorButton)MemberwiseClone();
            copy.Changed = null;
            copy.Collection = null;
            return copy;
        }

        /// <summary>The text a button of this kind shows when it has no caption or image.</summary>
        internal string GetDisplayCaption()
        {
            if (caption.Length > 0 || Image != null) return caption;
            // This stub maps each predefined kind to a fixed text character, and Separator, Glyph
            // and any kind not listed give an empty string; DevExpress instead paints predefined
            // buttons with glyphs from the current skin.
            switch (kind)
            {
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Delete: case ButtonPredefines.Close: case ButtonPredefines.Clear: return "\u00d7";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.Redo: return "\u21b7";
                case ButtonPredefines.Undo: return "\u21b6";
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25b2";
                case ButtonPredefines.Down: case ButtonPredefines.SpinDown: case ButtonPredefines.Combo: case ButtonPredefines.DropDown: return "\u25bc";
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "\u25c0";
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "\u25b6";
                case ButtonPredefines.Search: return "\u2315";
                default: return string.Empty;
            }
        }
    }

    public class EditorButtonCollection : System.Collections.ObjectModel.Collection<EditorButton>
    {
        /// <summary>Raised when buttons are added or removed, or a button's settings change.</summary>
        public event EventHandler CollectionChanged;

        void OnCollectionChanged() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
        void OnButtonChanged(object sender, EventArgs e) { OnCollectionChanged(); }

        protected override void InsertItem(int index, EditorButton item)
        {
            item.Collection = this;
            item.Changed += OnButtonChanged;
            base.InsertItem(index, item);
            OnCollectionChanged();
        }

        protected override void SetItem(int index, EditorButton item)
        {
            Detach(this[index]);
            item.Collection = this;
            item.Changed += OnButtonChanged;
            base.SetItem(index, item);
            OnCollectionChanged();
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
            OnCollectionChanged();
        }

        protected override void ClearItems()
        {
            foreach (var item in this) Detach(item);
            base.ClearItems();
            OnCollectionChanged();
        }

        void Detach(EditorButton item) { item.Changed -= OnButtonChanged; item.Collection = null; }

        public void AddRange(EditorButton[] buttons) { foreach (var button in buttons) Add(button); }

        public void Assign(EditorButtonCollection source)
        {
            Clear();
            foreach (var b in source) Add(b.Clone());
        }
    }
}
