/*
 * Lays out a custom DevExpress button-edit view info and painter, the data-source objects that
 * wrap a tag for editing, and a dialog that edits one data-driven tag value. The view info sizes
 * the text and memo rectangles, and the painter reads them back to draw text and fill the
 * background. A TagDataSource reads and writes the wrapped tag's name and value, and TagOptions
 * holds the tag's replacement choices and compares them by info id and context. The edit form
 * accepts a data source only when its attribute has a UI control class and a replacement for the
 * tag's name. It then builds one renderer from that class, and every value change from the
 * renderer is written back into the tag and the data source.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using log4net;
using CMS.Business.Util;
using DevExpress.XtraEditors.Repository;

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : UserControl
    {
        /// <summary>
        /// View info whose text area is the content rectangle shrunk by one pixel inside a drawn
        /// border, with a separate memo rectangle used by the painter for the background fill.
        /// </summary>
        public class DataDrivenButtonEditViewInfo : PopupContainerEditViewInfo, IHeightAdaptable
        {
            /// <summary>
            /// Created once on first read through DefaultMemoTextOptions and shared by every
            /// instance.
            /// </summary>
            static DevExpress.Utils.TextOptions defaultMemoTextOptions;
            /// <summary>
            /// Equals ContentRect when a border is drawn, and is empty when the border painter is
            /// EmptyBorderPainter or after Reset.
            /// </summary>
            Rectangle memoBounds;
            public DataDrivenButtonEditViewInfo(RepositoryItem item)
                : base(item)
            {
            }
            public RepositoryItemDataDrivenButtonEdit Item { get { return (RepositoryItemDataDrivenButtonEdit)base.Item; } }

            /// <summary>
            /// Gets a value indicating the bounds of the memo area.
            /// </summary>
            public Rectangle MemoBounds { get { return memoBounds; } }

            #region IHeightAdaptable
            /// <summary>
            /// Measures the editor height for a given width using a scratch border box 100 pixels
            /// tall. The client rectangle's top and bottom insets are added back, so border and padding are
            /// counted once.
            /// </summary>
            int DevExpress.XtraEditors.ViewInfo.IHeightAdaptable.CalcHeight(GraphicsCache cache, int width)
            {
                // A fixed 100-pixel-high scratch box gives the border insets without depending on
                // the editor's current height.
                BorderObjectInfoArgs info = new BorderObjectInfoArgs(cache);
                info.Bounds = new Rectangle(0, 0, width, 100);
                Rectangle r = BorderPainter.GetObjectClientRectangle(info);
                // A drawn border takes one more pixel on each side, matching the mask box shrink
                // in CalcContentRect.
                if (!(BorderPainter is EmptyBorderPainter)) r.Inflate(-1, -1);
                string s = string.Empty;
                // With no fixed line count the real display text is measured; otherwise s stays
                // empty, so one line's height is measured.
                if (Item.LinesCount == 0)
                {
                    s = DisplayText;
                    if (s != null && s.Length > 0)
                    {
                        // A trailing line break gets a "W" appended so the empty last line is
                        // counted in the measured height.
                        switch (s[s.Length - 1])
                        {
                            case '\n':
                            case '\r':
                                s += "W";
                                break;
                        }
                    }
                }
                // One pixel is added per line. For example, a 14-pixel line gives 15, and with
                // LinesCount 3 this becomes 45.
                int res = (CalcTextSizeCore(cache, s, r.Width).Height + 1);
                if (Item.LinesCount != 0) res *= Item.LinesCount;
                // The border overhead is 100 minus r.Bottom plus r.Top. If r.Top is 2 and r.Bottom
                // is 98, a text height of 42 becomes 42 + 4 + 1 = 47.
                return res + 100 - r.Bottom + r.Top + 1;
            }

            #endregion

            protected override void CalcContentRect(Rectangle bounds)
            {
                base.CalcContentRect(bounds);
                // The mask box and the memo area both start as the full content rectangle.
                fMaskBoxRect = memoBounds = ContentRect;
                if (BorderPainter is EmptyBorderPainter)
                {
                    // An empty memo rectangle makes the painter fall back to the base text box
                    // drawing.
                    memoBounds = Rectangle.Empty;
                }
                else
                {
                    // Only the mask box shrinks, so the memo fill still covers the full content
                    // area.
                    fMaskBoxRect.Inflate(-1, -1);
                }
            }
            protected override int GetTextToolTipWidth()
            {
                // Tooltip width follows the shrunk text area rather than the whole content
                // rectangle.
                return MaskBoxRect.Width;
            }

            public override void Reset()
            {
                // Cleared before the base reset so no stale memo area survives a recalculation.
                memoBounds = Rectangle.Empty;
                base.Reset();
            }
            protected override bool AllowMaskBoxWhenDisabled
            {
                get { return true; }
            }
            public override bool DefaultAllowDrawFocusRect { get { return false; } }
            public override bool IsSupportIncrementalSearch { get { return false; } }

            static DevExpress.Utils.TextOptions DefaultMemoTextOptions
            {
                get
                {
                    if (defaultMemoTextOptions == null)
                    {
                        defaultMemoTextOptions = new DevExpress.Utils.TextOptions(DevExpress.Utils.HorzAlignment.Near,
                            DevExpress.Utils.VertAlignment.Center, DevExpress.Utils.WordWrap.NoWrap, DevExpress.Utils.Trimming.None);
                    }
                    return defaultMemoTextOptions;
                }
            }
            public override DevExpress.Utils.TextOptions DefaultTextOptions
            {
                get
                {
                    // Both branches give the same alignment, wrapping and trimming. A fresh
                    // instance is returned only for a standalone editor with horizontal scrolling,
                    // and every other case shares the static instance.
                    if (OwnerEdit == null || OwnerEdit.InplaceType != InplaceType.Standalone ||
                        (Item.ScrollBars != ScrollBars.Horizontal && Item.ScrollBars != ScrollBars.Both))
                        return DefaultMemoTextOptions;

                    return new DevExpress.Utils.TextOptions(
                        DevExpress.Utils.HorzAlignment.Near,
                        DevExpress.Utils.VertAlignment.Center,
                        DevExpress.Utils.WordWrap.NoWrap,
                        DevExpress.Utils.Trimming.None);
                }
            }
        }

        public class DataDrivenButtonEditPainter : ButtonEditPainter
        {
            /// <summary>
            /// Draws the display text into MaskBoxRect with DefaultTextOptions, so the text lands
            /// inside the one-pixel inset chosen by the view info.
            /// </summary>
            protected override void DrawText(ControlGraphicsInfoArgs info)
            {
                TextEditViewInfo vi = info.ViewInfo as DataDrivenButtonEditViewInfo;
                // Text is skipped when field bindings are shown and the editor has binding text.
                if (vi.AllowDrawText && (!BaseEditViewInfo.ShowFieldBindings || vi.GetDataBindingText() == string.Empty))
                {
                    Rectangle r = vi.MaskBoxRect;
                    info.Cache.DrawString(vi.DisplayText, vi.PaintAppearance.Font,
                        vi.PaintAppearance.GetForeBrush(info.Cache), r,
                        vi.PaintAppearance.GetStringFormat(vi.DefaultTextOptions));
                }
            }

            protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info)
            {
                DataDrivenButtonEditViewInfo vi = info.ViewInfo as DataDrivenButtonEditViewInfo;
                // The memo area is filled with the back brush only when the background should be
                // filled and a memo area exists; otherwise the base drawing runs.
                if (!vi.FillBackground || vi.MemoBounds.IsEmpty) base.DrawTextBoxArea(info);
                else
                    DrawRectangle(info, vi.PaintAppearance.GetBackBrush(info.Cache), vi.MemoBounds, 1);
            }
        }

        /// <summary>
        /// Delegate with the signature of a tree list cell-value-changed handler.
        /// </summary>
        private delegate void InvokeOnValueColumnValueChanging(DevExpress.XtraTreeList.CellValueChangedEventArgs e);
    }

    /// <summary>
    /// Pairs a tag with a chosen value and the text shown for it. ToString and GetHashCode both use
    /// only the display text.
    /// </summary>
    public class DataDrivenTagValueUpdate
    {
        public DataDrivenTagValueUpdate()
        {

        }
        public DataDrivenTagValueUpdate(CMS.Business.Tag.Language.ITag tag, object value, string display)
        {
            this.tag = tag;
            this.value = value;
            this.display = display;
        }

        /// <summary>
        /// The display text comes from the value's ToString, or is empty when the value is null.
        /// </summary>
        public DataDrivenTagValueUpdate(CMS.Business.Tag.Language.ITag tag, object value)
            : this(tag, value, value != null ? value.ToString() : string.Empty)
        {
        }

        public CMS.Business.Tag.Language.ITag Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        public override string ToString()
        {
            return display;
        }
        public override int GetHashCode()
        {
            // Hashes the display text, so two updates with the same display hash alike. Display
            // must be non-null here.
            return display.GetHashCode();
        }
        private CMS.Business.Tag.Language.ITag tag = null;
        private object value = null;
        private string display = string.Empty;
    }

    /// <summary>
    /// Edit-time wrapper around a tag. Name, Value, TagType and Source read straight through to the
    /// tag, so the tag must be set before they are used.
    /// </summary>
    public class TagDataSource
    {
        public TagDataSource(CMS.Business.Tag.Language.ITag tag)
        {
            this.tag = tag;
        }
        public CMS.Business.Tag.Language.ITag Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public string Name
        {
            get { return tag.Name; }
        }
        public TagOptions Options
        {
            get { return options; }
            set
            {
                // A null value keeps the current options. With exactly one choice, the tag's value
                // becomes that choice's value; with none, it becomes empty; with two or more, it
                // is left unchanged.
                options = value == null ? options : value;
                if (options.Values.Count == 1) Value = options.Values[0].Value;
                else if (options.Values.Count == 0) Value = string.Empty;
            }
        }
        public CMS.Business.Tag.TextReplacement Option
        {
            // Returns the first choice, so it needs at least one choice to be present.
            get { return options.Values[0]; }
            // Replaces all choices with this single one, which also sets the tag value through the
            // Options setter.
            set { Options = new TagOptions(value); }
        }
        public string Data
        {
            get { return data; }
            set { data = value; }
        }
        public object DataEx
        {
            // Only tags implementing ITagEx carry extra data; for other tags the getter gives null
            // and the setter does nothing.
            get { return tag is CMS.Business.Tag.Language.ITagEx ? (tag as CMS.Business.Tag.Language.ITagEx).DataEx : null; }
            set { if (tag is CMS.Business.Tag.Language.ITagEx) (tag as CMS.Business.Tag.Language.ITagEx).DataEx = value; }
        }
        public string Value
        {
            get { return tag.Value; }
            set { tag.Value = value; }
        }
        public bool Replace
        {
            get { return replace; }
            set { replace = value; }
        }
        public string TagType
        {
            get { return tag.Profile.ToString(); }
        }
        public string Source
        {
            get { return tag.Source; }
        }
        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }
        public NodeUpdate NodeUpdate
        {
            get { return nodeUpdate; }
            set { nodeUpdate = value; }
        }
        public object[] ToArray()
        {
            // Fixed column order: name, value, options, replace flag, tag type, source.
            return new object[] { Name, Value, Options, Replace, TagType, Source };
        }
        public List<string> PossibleValues
        {
            get { return possibleValues; }
            set { possibleValues = value; }
        }
        public override string ToString()
        {
            return Name;
        }

        protected CMS.Business.Tag.Language.ITag tag = null;
        protected TagOptions options = new TagOptions();
        protected string data = string.Empty;
        /// <summary>
        /// Defaults: replacement on, not mandatory, node updates linked to the tag name.
        /// </summary>
        protected bool replace = true;
        protected bool mandatory = false;
        protected NodeUpdate nodeUpdate = CMS.Ui.Tag.NodeUpdate.LinkedToTagName;
        protected List<string> possibleValues = new List<string>();
    }

    /// <summary>
    /// Adds a set of replacement objects keyed by info, plus the list of selected keys.
    /// </summary>
    public class CollectionTagDataSource : TagDataSource
    {
        public CollectionTagDataSource(CMS.Business.Tag.Language.ITag tag)
            : base(tag)
        {
        }
        public Dictionary<CMS.Business.Tag.InfoLite, CMS.Business.Tag.TextReplacementObject> TextReplacementObjects
        {
            get { return textReplacementObjects; }
            set
            {
                textReplacementObjects = value;
                // The first assignment seeds Selected with every key. Later assignments replace
                // the dictionary but leave the selection as it was.
                if (selected == null)
                {
                    selected = new List<CMS.Business.Tag.InfoLite>();
                    selected.AddRange(TextReplacementObjects.Keys);
                }
            }
        }
        public List<CMS.Business.Tag.InfoLite> Selected
        {
            get { return selected; }
        }
        private Dictionary<CMS.Business.Tag.InfoLite, CMS.Business.Tag.TextReplacementObject> textReplacementObjects = null;
        private List<CMS.Business.Tag.InfoLite> selected = null;
    }

    /// <summary>
    /// Set of replacement choices for a tag, with checks that compare another set against this one.
    /// </summary>
    public class TagOptions
    {
        public TagOptions()
        {
        }
        public TagOptions(CMS.Business.Tag.TextReplacement value)
            : this()
        {
            values.Add(value);
        }
        public TagOptions(List<CMS.Business.Tag.TextReplacement> values)
            : this()
        {
            // Stores the given list itself, so later changes to that list show up in Values.
            this.values = values;
        }
        public List<CMS.Business.Tag.TextReplacement> Values
        {
            get { return values; }
        }
        /// <summary>
        /// Returns true when every option in the other set has an option here with the same info
        /// id. Extra options here do not matter, and an empty other set gives true. For example,
        /// ids {1,2} checked against {1,2,3} gives true, but {4} gives false.
        /// </summary>
        public bool SameOptions(TagOptions options)
        {
            foreach (CMS.Business.Tag.TextReplacement option in options.Values)
            {
                bool found = false;
                foreach (CMS.Business.Tag.TextReplacement item in values)
                {
                    if (option.Info.infoId == item.Info.infoId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) return false;
            }
            return true;
        }
        /// <summary>
        /// Each option in the other set needs one option here whose context either matches ignoring
        /// case or is related by prefix. An empty other set gives true.
        /// </summary>
        public bool SameContext(TagOptions options)
        {
            foreach (CMS.Business.Tag.TextReplacement otherOption in options.values)
            {
                bool found = false;
                foreach (CMS.Business.Tag.TextReplacement option in values)
                {
                    // The ignore-case compare also treats two null contexts as equal.
                    if (string.Compare(otherOption.Context, option.Context, true) == 0)
                    {
                        found = true;
                        break;
                    }
                    bool otherOptionsNull = string.IsNullOrEmpty(otherOption.Context);
                    bool optionsNull = string.IsNullOrEmpty(option.Context);
                    // Because && binds tighter than ||, this is two tests: the other context
                    // starts with this one, or this one starts with the other, both non-empty. For
                    // example, "Sales/East" matches "sales".
                    if (!optionsNull && !otherOptionsNull
                        && otherOption.Context.StartsWith(option.Context, StringComparison.CurrentCultureIgnoreCase) ||
                        !otherOptionsNull && optionsNull == false
                        && option.Context.StartsWith(otherOption.Context, StringComparison.CurrentCultureIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) return false;
            }
            return true;
        }
        /// <summary>
        /// Uses no instance state. Returns true as soon as any non-empty context in A is a
        /// case-insensitive prefix of any context in B, for example "north" against "North/Depot".
        /// </summary>
        public bool SharesContext(List<string> contextsA, List<string> contextsB)
        {
            foreach (string contextA in contextsA)
            {
                if (string.IsNullOrEmpty(contextA)) continue;
                foreach (string contextB in contextsB)
                {
                    if (contextB.StartsWith(contextA, StringComparison.CurrentCultureIgnoreCase))
                        return true;
                }
            }
            return false;
        }
        public override String ToString()
        {
            if (values == null || values.Count == 0) return string.Empty;
            int count = 0;
            // Counts only choices that carry a non-null value.
            foreach (CMS.Business.Tag.TextReplacement val in values) count += (val.Value == null ? 0 : 1);
            // Shows a count when more than one choice has a value, or when some but not all do.
            // With 3 of 3 it shows "3 choices", with 1 of 3 "1 choice", and with 1 of 1 or 0 of
            // any it shows nothing.
            return count > 1 || (count != 0 && count != values.Count) ? string.Format("{0} choice{1}", count, (count > 1 ? "s" : string.Empty)) : string.Empty;
        }
        private List<CMS.Business.Tag.TextReplacement> values = new List<CMS.Business.Tag.TextReplacement>();
    }

    public class TagValueControlDataDrivenEditForm : Form
    {
        public TagValueControlDataDrivenEditForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }
        /// <summary>
        /// Fills the "{0}" in the designer title with the current domain, and maps Enter and Esc to
        /// the OK and Cancel buttons.
        /// </summary>
        private void CustomInitializeComponent()
        {
            Text = string.Format(Text, CMS.Business.Domain.DomainManager.Instance.Domain);
            bool enabled = true;
            acceptButton.Enabled = enabled;
            AcceptButton = acceptButton;
            CancelButton = cancelButton;
        }
        public CMS.Business.DataDriven.IDataDrivenAttributeModel Attribute
        {
            set
            {
                // The list holds at most the one renderer that AddAttribute builds.
                List<Control> attributes = new List<Control>();
                Control attributeControl = AddAttribute(value);
                if (attributeControl != null) attributes.Add(attributeControl);
                // The starting height is the button panel plus 35 pixels. For example, a 46-pixel
                // panel and a 24-pixel renderer with the 8-pixel spacer give 46 + 35 + 24 + 8 =
                // 113.
                int newHeight = southPanel.Height + 35;
                int maxLabelWidth = 0;
                foreach (CMS.Ui.DataDriven.IRenderer render in attributes)
                {
                    if (render.LabelWidth > maxLabelWidth) maxLabelWidth = render.LabelWidth;
                }
                // Renderers are added in reverse order because Windows Forms docks later-added Top
                // controls above earlier ones. This keeps the first attribute on top and puts the
                // spacer added below above all of them.
                for (int i = attributes.Count - 1; i >= 0; i--)
                {
                    Control r = attributes[i];
                    (r as CMS.Ui.DataDriven.IRenderer).LabelWidth = maxLabelWidth;
                    (r as CMS.Ui.DataDriven.IRenderer).Alignment = System.Drawing.ContentAlignment.MiddleLeft;
                    r.Dock = System.Windows.Forms.DockStyle.Top;
                    r.TabIndex = i;
                    fillPanel.Controls.Add(r);
                    newHeight += r.Height;
                    r.Focus();
                }
                Panel horizontalOffest = new Panel();
                horizontalOffest.Size = new Size(100, 8);
                horizontalOffest.Dock = DockStyle.Top;
                horizontalOffest.TabStop = false;
                fillPanel.Controls.Add(horizontalOffest);
                newHeight += horizontalOffest.Height;
                this.Size = new System.Drawing.Size(this.Width, newHeight);
            }
        }
        public TagDataSource DataSource
        {
            get { return ds; }
            set
            {
                // A null source or a tag that is not data-driven is ignored, and the stored source
                // stays as it was.
                if (value == null || !(value.Tag is CMS.Business.Tag.Language.IDataDrivenTag))
                {
                }
                else
                {
                    CMS.Business.DataDriven.IDataDrivenAttributeModel attribute = (value.Tag as CMS.Business.Tag.Language.IDataDrivenTag).Attribute;
                    // The source is stored only when the attribute names a UI control class and
                    // has a replacement keyed by this tag's name, which the value-change handler
                    // looks up later.
                    if (attribute.UiControl == null ||
                        string.IsNullOrEmpty(attribute.UiControl.ClassName) ||
                        attribute.Replacements == null ||
                        !attribute.Replacements.ContainsKey(value.Name))
                    {
                        return;
                    }
                    ds = value;
                    this.Attribute = attribute;
                }
            }
        }
        public string Value
        {
            // Requires DataSource to have been accepted; otherwise ds is still null.
            get { return ds.Value; }
        }
        /// <summary>
        /// Builds the renderer control named by the attribute's UI control class and wires its
        /// value changes to this form. It returns null for a null attribute, an unknown type, or a
        /// type that is not a renderer.
        /// </summary>
        public System.Windows.Forms.Control AddAttribute(CMS.Business.DataDriven.IDataDrivenAttributeModel attribute)
        {
            if (attribute == null)
            {
                return null;
            }
            string typeString = attribute.UiControl.ClassName;
            // A class name with no assembly part is looked up in CMSUiLibrary, so "A.B.Renderer"
            // becomes "A.B.Renderer,CMSUiLibrary".
            if (typeString.IndexOf(',') == -1) typeString = string.Format("{0},CMSUiLibrary", typeString);

            Type uiControlType = Type.GetType(typeString);
            if (uiControlType == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Cannot find datadriven renderer - " + attribute.UiControl?.ToString() + ". Failed to create datadriven attribute - " + attribute.Name);
                return null;
            }

            CMS.Ui.DataDriven.IRenderer renderer = Activator.CreateInstance(uiControlType) as CMS.Ui.DataDriven.IRenderer;
            if (renderer == null)
            {
                CMSLogger.Logger.Error("Failed to create datadriven attribute '" +
                                        attribute.Name +
                                        "' as create failed for renderer type - " +
                                        uiControlType);
                return null;
            }

            // Works on a copy so the model's own attribute table is not changed by the overrides
            // below.
            System.Collections.Hashtable attributeCopy = new System.Collections.Hashtable();
            foreach (string key in attribute.UiControl.Attributes.Keys)
            {
                attributeCopy[key] = attribute.UiControl.Attributes[key];
            }

            // Common overrides win over the model's settings, except the read-only and role keys,
            // which keep the model's values.
            foreach (string key in CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
            {
                if (string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.READONLY, true) == 0 ||
                     string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.EDIT_ROLE, true) == 0 ||
                     string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.CREATE_OR_EDIT_ROLE, true) == 0)
                {
                    // skip the readonly and role attributes
                    continue;
                }
                attributeCopy[key] = CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
            }

            // The label title is always the attribute name, whatever the copied table held.
            attributeCopy[CMS.Ui.DataDriven.Render.ADefaultRenderer.LABEL_TITLE] = attribute.Name;

            renderer.Initialise(attributeCopy);
            // The column's SQL size limits the value the renderer accepts.
            renderer.MaxValue = attribute.SqlSize;
            renderer.ValueChanged += OnRendererValueChanged;

            renderer.Label = attribute.Name;

            return renderer as System.Windows.Forms.Control;
        }
        private void OnRendererValueChanged(object sender, EventArgs e)
        {
            // Null values from the renderer are ignored, so the tag keeps its last value.
            CMS.Ui.DataDriven.IRenderer renderer = sender as CMS.Ui.DataDriven.IRenderer;
            if (renderer == null)
            {
                return;
            }
            object val = renderer.Value;
            if (val == null)
            {
                return;
            }
            (ds.Tag as CMS.Business.Tag.Language.DataDrivenTag).AttributeValue = val;

            // Uses the replacement keyed by the source's name, which the DataSource setter checked
            // is present.
            CMS.Business.DataDriven.ReplacementTag replacement = (ds.Tag as CMS.Business.Tag.Language.IDataDrivenTag).Attribute.Replacements[ds.Name] as CMS.Business.DataDriven.ReplacementTag;
            if (replacement == null)
            {
                return;
            }

            // The invalid date and any date at or before the minimum value clear the text value
            // instead of showing it.
            if (val is System.DateTime &&
                ((DateTime)val == CMS.Business.Util.DateTimeUtil.INVALID_DATE || (DateTime)val <= CMS.Business.Util.DateTimeUtil.MIN_VALUE))
            {
                ds.Value = string.Empty;
            }
            else
            {
                // A replacement with its own class name takes the raw ToString of the value;
                // otherwise its formatter builds the text from the tag's attribute, which has just
                // been given the new value.
                if (!string.IsNullOrEmpty(replacement.ClassName))
                {
                    ds.Value = val.ToString();
                }
                else
                {
                    CMS.Business.DataDriven.IReplacementFormatter formatter = replacement.GetReplacementFormatter();
                    ds.Value = (formatter == null ? val.ToString() :
                        formatter.FormatReplacement(ds.Name,
                                                    new CMS.Business.DataDriven.DataDrivenAttribute(string.Empty, (ds.Tag as CMS.Business.Tag.Language.IDataDrivenTag).Attribute)));
                }

            }

            // Any accepted change re-enables OK.
            acceptButton.Enabled = true;
        }
        private void OnRunClicked(object sender, EventArgs e)
        {
            // Both buttons only set the result and close. The caller reads Value and decides what
            // to do with it.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            // Releases designer components before the base form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagValueControlDataDrivenEditForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.southPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 218);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(482, 46);
            this.southPanel.TabIndex = 1;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(314, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnRunClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(395, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(482, 218);
            this.fillPanel.TabIndex = 0;
            // 
            // TagValueControlDataDrivenEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 264);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TagValueControlDataDrivenEditForm";
            this.Text = "{0} - Edit Value";
            this.southPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;
        /// <summary>
        /// Source whose tag and value the renderer's changes are written into; it is set only
        /// through the DataSource setter.
        /// </summary>
        private TagDataSource ds = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
