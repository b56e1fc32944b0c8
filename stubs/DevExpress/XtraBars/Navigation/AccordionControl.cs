// Stand-in for DevExpress (DevExpress.XtraBars.Navigation): the accordion. Its elements show one under another, each a
// header (its header control and text) and, while expanded, its child elements and its content container. Clicking
// a header raises the element's Click and expands or collapses it, raising ExpandStateChanging first.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Default, Group, Item }
    public enum AccordionElementState { Normal, Collapsed, Expanded }
    public enum ScrollBarMode { Default, Auto, Touch, Hidden, ScrollButtons }
    public enum HeaderElementType { Image, Text, HeaderControl, ContextButtons }
    public enum HeaderElementAlignment { Default, Left, Right }

    public class HeaderElementInfo
    {
        public HeaderElementInfo(HeaderElementType elementType) : this(elementType, HeaderElementAlignment.Default) { }
        public HeaderElementInfo(HeaderElementType elementType, HeaderElementAlignment alignment) { ElementType = elementType; Alignment = alignment; }
        public HeaderElementType ElementType { get; private set; }
        public HeaderElementAlignment Alignment { get; private set; }
    }

    public class HeaderElementInfoCollection : Collection<HeaderElementInfo>
    {
        public void AddRange(HeaderElementInfo[] infos) { foreach (HeaderElementInfo info in infos) Add(info); }
    }

    public class ExpandStateChangingEventArgs : EventArgs
    {
        public ExpandStateChangingEventArgs(AccordionControlElement element, AccordionElementState newState) { Element = element; NewState = newState; }
        public AccordionControlElement Element { get; private set; }
        /// <summary>The state the element goes to once the handlers have run.</summary>
        public AccordionElementState NewState { get; private set; }
    }

    public delegate void ExpandStateChangingEventHandler(object sender, ExpandStateChangingEventArgs e);

    /// <summary>The controls an item element shows while expanded.</summary>
    public class AccordionContentContainer : XtraScrollableControl
    {
    }

    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        readonly Action changed;
        internal AccordionControlElementCollection(Action changed) { this.changed = changed; }

        public void AddRange(AccordionControlElement[] elements) { foreach (AccordionControlElement element in elements) Add(element); }

        protected override void InsertItem(int index, AccordionControlElement element)
        {
            base.InsertItem(index, element);
            changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed();
        }
    }

    public class AccordionControlElement
    {
        readonly AccordionControlElementCollection elements;
        readonly HeaderElementInfoCollection headerTemplate = new HeaderElementInfoCollection();
        string text;
        bool expanded, headerVisible = true;
        int height = 31;
        AccordionContentContainer contentContainer;
        Control headerControl;

        public AccordionControlElement() { elements = new AccordionControlElementCollection(Changed); }
        public AccordionControlElement(ElementStyle style) : this() { Style = style; }

        public event EventHandler Click;

        internal AccordionControl Owner { get; set; }
        public AccordionControlElementCollection Elements { get { return elements; } }
        /// <summary>
        /// Kept but never read by this stub: the header control always goes at the left and the
        /// text follows it, whatever image, text, header control or context button entries and
        /// alignments the template lists.
        /// </summary>
        public HeaderElementInfoCollection HeaderTemplate { get { return headerTemplate; } }
        public ElementStyle Style { get; set; }
        public string Name { get; set; }

        public string Text { get { return text; } set { text = value; Changed(); } }
        /// <summary>The height of the element's header.</summary>
        public int Height { get { return height; } set { height = value; Changed(); } }
        public bool HeaderVisible { get { return headerVisible; } set { headerVisible = value; Changed(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
        public Control HeaderControl { get { return headerControl; } set { headerControl = value; Changed(); } }

        public AccordionContentContainer ContentContainer
        {
            get { return contentContainer; }
            set
            {
                if (contentContainer != null && contentContainer != value && contentContainer.Parent != null)
                    contentContainer.Parent.Controls.Remove(contentContainer);
                contentContainer = value;
                Changed();
            }
        }

        internal void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        void Changed() { if (Owner != null) Owner.PerformLayout(); }
    }

    public class AccordionControl : XtraScrollableControl, ISupportInitialize
    {
        readonly AccordionControlElementCollection elements;
        readonly Dictionary<AccordionControlElement, Label> headers = new Dictionary<AccordionControlElement, Label>();

        public AccordionControl()
        {
            elements = new AccordionControlElementCollection(() => PerformLayout());
            AutoScroll = true;
        }

        public event ExpandStateChangingEventHandler ExpandStateChanging;

        public AccordionControlElementCollection Elements { get { return elements; } }
        /// <summary>
        /// Stored but never read; the control always scrolls with standard WinForms scroll bars
        /// (AutoScroll is set in the constructor), unlike the DevExpress accordion, which switches
        /// between touch, hidden, auto and scroll-button modes.
        /// </summary>
        public ScrollBarMode ScrollBarMode { get; set; }
        public bool ExpandGroupOnHeaderClick { get; set; } = true;
        /// <summary>
        /// Stored but never read; no expand buttons are drawn in this stub, and a group expands or
        /// collapses only through a header click or ExpandElement.
        /// </summary>
        public bool ShowGroupExpandButtons { get; set; } = true;

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        /// <summary>Expands the element (and the elements it is in), raising ExpandStateChanging for each.</summary>
        public void ExpandElement(AccordionControlElement element)
        {
            foreach (AccordionControlElement e in PathTo(element, elements) ?? new[] { element })
                if (!e.Expanded) ChangeExpanded(e);
        }

        static IEnumerable<AccordionControlElement> PathTo(AccordionControlElement target, IEnumerable<AccordionControlElement> level)
        {
            foreach (AccordionControlElement e in level)
            {
                if (e == target) return new[] { e };
                IEnumerable<AccordionControlElement> below = PathTo(target, e.Elements);
                if (below != null) return new[] { e }.Concat(below);
            }
            return null;
        }

        void ChangeExpanded(AccordionControlElement element)
        {
            ExpandStateChanging?.Invoke(this, new ExpandStateChangingEventArgs(element,
                element.Expanded ? AccordionElementState.Collapsed : AccordionElementState.Expanded));
            element.Expanded = !element.Expanded;
        }

        void OnHeaderClick(AccordionControlElement element)
        {
            element.OnClick();
            bool expands = element.Elements.Count > 0 ? ExpandGroupOnHeaderClick : element.ContentContainer != null;
            if (expands) ChangeExpanded(element);
        }

        /// <summary>Places each shown header, header control and content container under the one before.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // The base constructor lays out before the elements exist.
            if (elements == null)
            {
                base.OnLayout(levent);
                return;
            }
            int y = AutoScrollPosition.Y, width = ClientSize.Width;
            var shown = new HashSet<Control>();
            Place(elements, 0, ref y, width, shown);
            foreach (Control control in Controls.Cast<Control>().Where(c => !shown.Contains(c)).ToArray())
                if (control is AccordionContentContainer || headers.ContainsValue(control as Label) || IsHeaderControl(control)) control.Visible = false;
            base.OnLayout(levent);
        }

        bool IsHeaderControl(Control control) { return All(elements).Any(e => e.HeaderControl == control); }

        static IEnumerable<AccordionControlElement> All(IEnumerable<AccordionControlElement> level)
        {
            return level.SelectMany(e => new[] { e }.Concat(All(e.Elements)));
        }

        void Place(IEnumerable<AccordionControlElement> level, int indent, ref int y, int width, HashSet<Control> shown)
        {
            foreach (AccordionControlElement element in level)
            {
                element.Owner = this;
                if (element.HeaderVisible)
                {
                    Label header;
                    if (!headers.TryGetValue(element, out header))
                    {
                        AccordionControlElement target = element;
                        header = new Label { TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.Control };
                        header.Click += (s, e) => OnHeaderClick(target);
                        headers[element] = header;
                    }
                    int left = indent;
                    if (element.HeaderControl != null)
                    {
                        Show(element.HeaderControl, new Rectangle(left + 2, y + (element.Height - element.HeaderControl.Height) / 2, element.HeaderControl.Width, element.HeaderControl.Height), shown);
                        left += element.HeaderControl.Width + 4;
                    }
                    header.Text = element.Text;
                    Show(header, new Rectangle(left, y, Math.Max(0, width - left), element.Height), shown);
                    if (element.HeaderControl != null) element.HeaderControl.BringToFront();
                    y += element.Height;
                }
                if (!element.Expanded && element.HeaderVisible) continue;
                Place(element.Elements, indent + 12, ref y, width, shown);
                if (element.ContentContainer != null)
                {
                    Show(element.ContentContainer, new Rectangle(indent, y, Math.Max(0, width - indent), element.ContentContainer.Height), shown);
                    y += element.ContentContainer.Height;
                }
            }
        }

        void Show(Control control, Rectangle bounds, HashSet<Control> shown)
        {
            if (control.Parent != this) Controls.Add(control);
            control.Bounds = bounds;
            control.Visible = true;
            shown.Add(control);
        }
    }
}
