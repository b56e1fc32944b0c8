// Stand-in for DevExpress (DevExpress.XtraReports.UI): the base of report controls and bands. A control
// keeps what the code sets on it (text, data bindings, children, position, size and style settings);
// the report's document builder prints its text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    [Flags]
    public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }

    public class XRControl : Component, ISupportInitialize
    {
        readonly XRControlCollection controls;
        readonly XRBindingCollection dataBindings = new XRBindingCollection();
        readonly StylePriority stylePriority = new StylePriority();
        readonly XRControlScripts scripts = new XRControlScripts();
        readonly FormattingRuleCollection formattingRules = new FormattingRuleCollection();
        string text = string.Empty;
        Font font;
        float left, top, width = 100, height = 25;

        public XRControl() { controls = new XRControlCollection(this); }

        public string Name { get; set; }
        public virtual string Text { get { return text; } set { text = value ?? string.Empty; } }
        public bool Visible { get; set; } = true;
        public XRControl Parent { get; internal set; }

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1;
        public BorderDashStyle BorderDashStyle { get; set; }
        /// <summary>The control's own font, else its parent's.</summary>
        public Font Font { get { return font ?? Parent?.Font ?? System.Windows.Forms.Control.DefaultFont; } set { font = value; } }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }

        public float LeftF { get { return left; } set { left = value; } }
        public float TopF { get { return top; } set { top = value; } }
        public virtual float WidthF { get { return width; } set { width = value; } }
        public virtual float HeightF { get { return height; } set { height = value; } }
        public int Width { get { return (int)WidthF; } set { WidthF = value; } }
        public int Height { get { return (int)HeightF; } set { HeightF = value; } }
        public Point Location { get { return new Point((int)left, (int)top); } set { left = value.X; top = value.Y; } }
        public PointF LocationF { get { return new PointF(left, top); } set { left = value.X; top = value.Y; } }
        public PointFloat LocationFloat { get { return new PointFloat(left, top); } set { left = value.X; top = value.Y; } }
        public Size Size { get { return new Size(Width, Height); } set { WidthF = value.Width; HeightF = value.Height; } }
        public SizeF SizeF { get { return new SizeF(WidthF, HeightF); } set { WidthF = value.Width; HeightF = value.Height; } }

        public XRControlCollection Controls { get { return controls; } }
        public XRBindingCollection DataBindings { get { return dataBindings; } }
        public StylePriority StylePriority { get { return stylePriority; } }
        public XRControlScripts Scripts { get { return scripts; } }
        public FormattingRuleCollection FormattingRules { get { return formattingRules; } }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRControlCollection : IEnumerable<XRControl>
    {
        readonly XRControl owner;
        readonly List<XRControl> items = new List<XRControl>();

        internal XRControlCollection(XRControl owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public XRControl this[int index] { get { return items[index]; } }

        public void Add(XRControl control)
        {
            control.Parent?.Controls.Remove(control);
            control.Parent = owner;
            items.Add(control);
        }
        public void AddRange(XRControl[] controls) { foreach (var control in controls) Add(control); }
        public void Insert(int index, XRControl control) { Add(control); items.Remove(control); items.Insert(index, control); }
        public int IndexOf(XRControl control) { return items.IndexOf(control); }
        public void Remove(XRControl control) { if (items.Remove(control)) control.Parent = null; }
        public IEnumerator<XRControl> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Binds a control's property to a data member (a dotted path) of the report's data.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, string.Empty) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember ?? string.Empty; FormatString = formatString ?? string.Empty;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string FormatString { get; set; }
    }

    public class XRBindingCollection : IEnumerable<XRBinding>
    {
        readonly List<XRBinding> items = new List<XRBinding>();

        public int Count { get { return items.Count; } }
        public XRBinding this[int index] { get { return items[index]; } }
        public XRBinding this[string propertyName] { get { return items.Find(b => b.PropertyName == propertyName); } }

        public void Add(XRBinding binding) { items.RemoveAll(b => b.PropertyName == binding.PropertyName); items.Add(binding); }
        public void AddRange(XRBinding[] bindings) { foreach (var binding in bindings) Add(binding); }
        public void Clear() { items.Clear(); }
        public IEnumerator<XRBinding> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Which of a control's own style settings win over its style's.</summary>
    public class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    /// <summary>Names of the report script procedures for a control's events (kept; no script is run).</summary>
    public class XRControlScripts
    {
        public string OnBeforePrint { get; set; }
    }

    public class XRControlStyle : Component
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public PaddingInfo Padding { get; set; }
    }

    public class XRControlStyleSheet : List<XRControlStyle> { }

    /// <summary>A rule that changes the formatting of the controls it is given to where its condition holds (kept).</summary>
    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public string DataMember { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    public class Formatting
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
    }

    public class FormattingRuleCollection : List<FormattingRule> { }

    public class FormattingRuleSheet : List<FormattingRule> { }
}
