// Stand-in for DevExpress (DevExpress.Utils): appearance settings (colours, font, text options) that
// controls apply to themselves and that custom-draw code paints with.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        bool useBackColor, useForeColor, useFont, useTextOptions, useBorderColor, useImage, useImageAlign, highPriority;
        internal event EventHandler Changed;
        bool Set(ref bool field, bool value) { if (field != value) { field = value; Changed?.Invoke(this, EventArgs.Empty); } return value; }
        public bool UseBackColor { get { return useBackColor; } set { Set(ref useBackColor, value); } }
        public bool UseForeColor { get { return useForeColor; } set { Set(ref useForeColor, value); } }
        public bool UseFont { get { return useFont; } set { Set(ref useFont, value); } }
        public bool UseTextOptions { get { return useTextOptions; } set { Set(ref useTextOptions, value); } }
        public bool UseBorderColor { get { return useBorderColor; } set { Set(ref useBorderColor, value); } }
        public bool UseImage { get { return useImage; } set { Set(ref useImage, value); } }
        public bool UseImageAlign { get { return useImageAlign; } set { Set(ref useImageAlign, value); } }
        public bool HighPriority { get { return highPriority; } set { Set(ref highPriority, value); } }

        public void Assign(AppearanceOptions source)
        {
            useBackColor = source.useBackColor; useForeColor = source.useForeColor; useFont = source.useFont;
            useTextOptions = source.useTextOptions; useBorderColor = source.useBorderColor; useImage = source.useImage;
            useImageAlign = source.useImageAlign; highPriority = source.highPriority;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TextOptions
    {
        HorzAlignment hAlignment;
        VertAlignment vAlignment;
        WordWrap wordWrap;
        Trimming trimming;
        HKeyPrefix hotkeyPrefix;
        internal event EventHandler Changed;

        public TextOptions() { }
        public TextOptions(HorzAlignment hAlignment, VertAlignment vAlignment, WordWrap wordWrap, Trimming trimming)
        {
            this.hAlignment = hAlignment; this.vAlignment = vAlignment; this.wordWrap = wordWrap; this.trimming = trimming;
        }

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; OnChanged(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; OnChanged(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; OnChanged(); } }
        public Trimming Trimming { get { return trimming; } set { trimming = value; OnChanged(); } }
        public HKeyPrefix HotkeyPrefix { get { return hotkeyPrefix; } set { hotkeyPrefix = value; OnChanged(); } }

        public void Assign(TextOptions source)
        {
            hAlignment = source.hAlignment; vAlignment = source.vAlignment; wordWrap = source.wordWrap;
            trimming = source.trimming; hotkeyPrefix = source.hotkeyPrefix;
            OnChanged();
        }

        /// <summary>The string format these options give: alignment, wrapping, trimming and hot-key prefix.</summary>
        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            format.Alignment = ToAlignment(hAlignment == HorzAlignment.Default ? HorzAlignment.Near : hAlignment);
            format.LineAlignment = vAlignment == VertAlignment.Top ? StringAlignment.Near
                : vAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (wordWrap != WordWrap.Wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            switch (trimming)
            {
                case Trimming.None: format.Trimming = StringTrimming.None; break;
                case Trimming.Word: format.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisWord: format.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: format.Trimming = StringTrimming.EllipsisPath; break;
                case Trimming.EllipsisCharacter: format.Trimming = StringTrimming.EllipsisCharacter; break;
                default: format.Trimming = StringTrimming.Character; break;
            }
            format.HotkeyPrefix = hotkeyPrefix == HKeyPrefix.Show ? System.Drawing.Text.HotkeyPrefix.Show
                : hotkeyPrefix == HKeyPrefix.Hide ? System.Drawing.Text.HotkeyPrefix.Hide : System.Drawing.Text.HotkeyPrefix.None;
            return format;
        }

        internal static StringAlignment ToAlignment(HorzAlignment alignment)
        {
            return alignment == HorzAlignment.Center ? StringAlignment.Center
                : alignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
        }

        /// <summary>The content alignment of these options, for controls that align text themselves.</summary>
        internal ContentAlignment ToContentAlignment()
        {
            int column = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int row = vAlignment == VertAlignment.Top ? 0 : vAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + column));
        }
    }

    /// <summary>
    /// Colours, font, image and text options. Setting a value switches its Use option on; Changed tells the
    /// owning control to show it.
    /// </summary>
    public class AppearanceObject : ICloneable, IDisposable
    {
        Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        Font font;
        LinearGradientMode gradientMode = LinearGradientMode.Horizontal;
        Image image;
        ContentAlignment imageAlign = ContentAlignment.MiddleLeft;
        readonly TextOptions textOptions = new TextOptions();
        readonly AppearanceOptions options = new AppearanceOptions();
        AppearanceObject parent;
        int lockCount;

        public event EventHandler Changed;

        public AppearanceObject()
        {
            textOptions.Changed += (s, e) => { options.UseTextOptions = true; OnChanged(); };
            options.Changed += (s, e) => OnChanged();
        }

        public AppearanceObject(AppearanceObject source) : this()
        {
            if (source != null) Assign(source);
        }

        public AppearanceObject(AppearanceObject main, AppearanceObject parent) : this(main)
        {
            this.parent = parent;
        }

        protected virtual void OnChanged()
        {
            if (lockCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        public Color BackColor { get { return backColor.IsEmpty && parent != null ? parent.BackColor : backColor; } set { backColor = value; options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor.IsEmpty && parent != null ? parent.ForeColor : foreColor; } set { foreColor = value; options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; options.UseBorderColor = !value.IsEmpty; OnChanged(); } }
        public Font Font { get { return font ?? parent?.Font ?? System.Windows.Forms.Control.DefaultFont; } set { font = value; options.UseFont = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get { return gradientMode; } set { gradientMode = value; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; options.UseImage = value != null; OnChanged(); } }
        public ContentAlignment ImageAlign { get { return imageAlign; } set { imageAlign = value; options.UseImageAlign = true; OnChanged(); } }
        public TextOptions TextOptions { get { return textOptions; } }
        public AppearanceOptions Options { get { return options; } }

        public void BeginUpdate() { lockCount++; }
        public void EndUpdate() { if (--lockCount == 0) OnChanged(); }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            BeginUpdate();
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor;
            borderColor = source.borderColor; font = source.font; gradientMode = source.gradientMode;
            image = source.image; imageAlign = source.imageAlign;
            textOptions.Assign(source.textOptions);
            options.Assign(source.options);
            EndUpdate();
        }

        public virtual void Reset()
        {
            BeginUpdate();
            backColor = backColor2 = foreColor = borderColor = Color.Empty;
            font = null; image = null;
            textOptions.Assign(new TextOptions());
            options.Assign(new AppearanceOptions());
            EndUpdate();
        }

        public virtual object Clone() { return new AppearanceObject(this); }

        public StringFormat GetStringFormat() { return textOptions.GetStringFormat(); }
        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            return (options.UseTextOptions || defaultOptions == null ? textOptions : defaultOptions).GetStringFormat();
        }
        public Color GetForeColor() { return ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor; }
        public Color GetBackColor() { return BackColor.IsEmpty ? SystemColors.Window : BackColor; }
        public Brush GetForeBrush(GraphicsCache cache) { return cache.GetSolidBrush(GetForeColor()); }
        public Brush GetBackBrush(GraphicsCache cache) { return GetBackBrush(cache, Rectangle.Empty); }
        public Brush GetBackBrush(GraphicsCache cache, Rectangle bounds)
        {
            if (!backColor2.IsEmpty && bounds.Width > 0 && bounds.Height > 0)
                return new LinearGradientBrush(bounds, GetBackColor(), backColor2, gradientMode);
            return cache.GetSolidBrush(GetBackColor());
        }

        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            cache.FillRectangle(GetBackBrush(cache, bounds), bounds);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            cache.DrawString(text, Font, GetForeBrush(cache), bounds, GetStringFormat());
        }

        public void Dispose() { }

    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject source) : base(source) { }
        public override object Clone() { return new SerializableAppearanceObject(this); }
    }
}
