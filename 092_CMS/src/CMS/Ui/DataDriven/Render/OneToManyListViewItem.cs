/*
 * Fills the cells of a list view row from a data-driven record. The first time Info is set, the
 * item walks the record's model, including contact and linked sub-models. It records a display
 * format string for each summary-display column and pads its sub-items to the column count. Every
 * later set of Info clears the cell text. It then walks the record's attributes, following contact
 * and linked entity values and collections, and writes formatted text into the column the View
 * maps each attribute to. View and the owning ListView must both be present before Info is set,
 * because column lookup reads View's column names and ListView.Columns. When several distinct
 * values land in one column, they are joined with a backslash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Images;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using log4net;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// base class used for populating the <see cref="IDataDrivenOneToManyCollectionView"/>
    /// </summary>
    public class OneToManyListViewItem : ListViewItem
    {
        /// <summary>
        /// Keys looked up in a model's UiControl.Attributes by SetFormatting to build a column's
        /// display format; "dataformat" and "timeformat" are used there as literals.
        /// </summary>
        private static readonly string DATEFORMAT = "dateformat";
        private static readonly string FORMAT = "format";
        private static readonly string PERCISION_ATTR = "decimal.places";
        private static readonly string MONEYPERCISION_ATTR = "money.decimal.places";
        /// <summary>
        /// Maps a column header to the format string applied to values shown in it. It stays null
        /// until the first Info set, and SetColumnValue falls back to plain ToString for any column
        /// without an entry.
        /// </summary>
        private Dictionary<ColumnHeader, string> formatting = null;
        /// <summary>
        /// Ensures Initialize runs once per item, so later Info sets keep the formatting built from
        /// the first record's model.
        /// </summary>
        private bool initialised = false;
        private bool readOnly = false;
        /// <summary>
        /// Supplies the attribute-to-column mapping that every column lookup depends on; a null
        /// view makes those lookups throw.
        /// </summary>
        private IDataDrivenOneToManyView view = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">An instance of an <see cref="IDataDrivenOneToManyView"/></param>
        public OneToManyListViewItem(IDataDrivenOneToManyView view)
        {
            this.view = view;
            // Lets each sub-item keep its own style instead of taking the item's font and colours.
            this.UseItemStyleForSubItems = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OneToManyListViewItem()
        {
            UseItemStyleForSubItems = false;
        }

        ///<summary>
        /// Represents the <see cref="IDataDrivenOneToManyInfo"/> attached to this item.
        /// <para>
        /// Intialisation size of listview columns happens on setting of this property.
        /// </para>
        ///</summary>
        public IDataDrivenOneToManyInfo Info
        {
            // Returns null whenever Tag holds something that is not an IDataDrivenOneToManyInfo.
            get { return Tag as IDataDrivenOneToManyInfo; }
            set
            {
                // The formatting map is built from the model of the first value assigned, which
                // must be non-null.
                if(!initialised)
                {
                    formatting = new Dictionary<ColumnHeader, string>();
                    initialised = true;
                    Initialize(value.Model);
                }
                // Tag is set before the cells are rebuilt so the Info getter already returns the
                // new record.
                Tag = value;
                // Clearing is required because SetColumnValue appends to non-empty cells with a
                // backslash. Without it, re-assigning Info would concatenate the old and new text.
                ClearColumnValues();
                SetColumnValues(value);
                // The image is assigned only for known entities; for other records ImageIndex
                // keeps whatever value it had.
                if(EntityUtil.IsKnownEntity(value))
                {
                    ImageIndex = CMSImageList.Instance.Contact;
                }
            }
        }
        ///<summary>
        /// Overrides the inherited method
        ///<code>base.Clone</code> to ensure that the property value
        /// for the <see cref="View"/> property is maintained.
        /// </summary>
        public override object Clone()
        {
            // The item's own fields are copied onto the clone so it keeps the column formatting
            // and, with initialised set, never re-runs Initialize. The formatting dictionary is
            // shared by reference rather than copied.
            var retVal = base.Clone() as OneToManyListViewItem;
            retVal.view = this.view;
            retVal.initialised = this.initialised;
            retVal.readOnly = this.readOnly;
            retVal.formatting = this.formatting;
            retVal.Tag = this.Tag;
            return retVal;
        }

        /// <summary>
        /// Gets and sets an instance of an <see cref="IDataDrivenOneToManyView"/>
        /// used for working out item details to display.
        /// </summary>
        public IDataDrivenOneToManyView View
        {
            get { return view; }
            set { view = value; }
        }

        /// <summary>
        /// Gets and sets a flag indicating whether certain columns in the view's 
        /// 'Summary Display' should be turned off.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Scans View.AttributeColumnNames and returns the first key whose name
        /// EntityUtil.IsAttribute matches to the model, or -1 when none does. GetColumn treats that
        /// key as a column display index.
        /// </summary>
        private int GetAttributeColumnIndex(IDataDrivenAttributeModel attributeModel)
        {
            foreach(int key in View.AttributeColumnNames.Keys)
            {
                if(EntityUtil.IsAttribute(View.AttributeColumnNames[key], attributeModel, true))
                {
                    return key;
                }
            }
            return -1;
        }

        /// <summary>
        /// Prepares this item for display by locating which model summary display setting
        /// are available to ensure column population is correct.
        /// </summary>
        private void Initialize(IDataDrivenModel model)
        {
            // Mirrors the branching of SetColumnValues. An attribute flagged as a contact pulls in
            // the cached contact model. An attribute flagged as a summary-display entity with a
            // model name pulls in that sub-model. Any other summary-display attribute gets a
            // format recorded for its column.
            foreach(var attributeModel in model.AttributeModels)
            {
                // The flag counts only when its text equals "True" ignoring case, so "true" or
                // "TRUE" also qualify.
                if(attributeModel.Attributes.ContainsKey(OneToManyConstants.SUMMARY_DISPLAY_CONTACT) &&
                    string.Equals(attributeModel.Attributes[OneToManyConstants.SUMMARY_DISPLAY_CONTACT], Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                {
                    var contactModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
                    if (null != contactModel)
                    {
                        Initialize(contactModel);
                    }
                }
                else if(string.Equals(attributeModel.Attributes.GetString(OneToManyConstants.SUMMARY_DISPLAY_ENTITY), Boolean.TrueString, StringComparison.OrdinalIgnoreCase) &&
                    null != attributeModel.UiControl &&
                    attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                {
                    // The sub-model name comes from the UiControl's model attribute; a name
                    // missing from the cache yields null and the branch is skipped.
                    var subModel = DDMdlCache.Instance.GetModel(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL]));
                    if(null != subModel)
                    {
                        Initialize(subModel);
                    }
                }
                else if(EntityUtil.IsSummaryDisplay(attributeModel))
                {
                    SetFormatting(attributeModel);
                }
            }

            // Pads SubItems with empty strings until there is one per column, so SetColumnValue
            // can index SubItems[col.Index] for any column. Example: 5 columns and an item holding
            // only its own text get 4 empty sub-items. Nested calls repeat the loop harmlessly
            // because it starts from the current count.
            for(var i = SubItems.Count; i < ListView.Columns.Count; i++)
            {
                SubItems.Add(string.Empty);
            }
        }

        /// <summary>
        /// Locates the column index for the attribute details.
        /// </summary>
        private int GetAttributeColumnIndex(IDataDrivenEntityDescriptorAttribute attribute)
        {
            // Delegates to View by attribute name; GetColumn treats -1 as no matching column.
            return View.GetColumnIndex(attribute.Name);
        }

        /// <summary>
        /// Clears column values in preparation for a rebuild.
        /// </summary>
        private void ClearColumnValues()
        {
            // Only the text is reset; the number of sub-items stays as padded by Initialize.
            foreach(ListViewSubItem subitem in this.SubItems)
            {
                subitem.Text = string.Empty;
            }
        }

        /// <summary>
        /// Sets column values based on the 'summary display' columns setting.
        /// </summary>
        private void SetColumnValues(IDataDrivenInfo info)
        {
            // populate known columns specified by attributes set on a LITE entity descriptor
            if(info is OneToManyCollection.LiteDataDrivenInfo)
            {
                // Records columns already written from the lite descriptor, so only the first
                // descriptor attribute that maps to a given column writes there. Later ones cannot
                // add backslash-joined duplicates.
                var liteDescriptorUpdatedColumnHeaders = new List<ColumnHeader>();
                foreach(var descriptorAttribute in (info as OneToManyCollection.LiteDataDrivenInfo).Descriptor.Attributes)
                {
                    var colHeader = GetColumn(descriptorAttribute);
                    if(!liteDescriptorUpdatedColumnHeaders.Contains(colHeader))
                    {
                        SetColumnValue(descriptorAttribute);
                        liteDescriptorUpdatedColumnHeaders.Add(colHeader);
                    }
                }
            }


            // Each attribute takes one of three paths in order: contact value, linked entity
            // value, or plain summary-display value.
            foreach(var attribute in info.Attributes)
            {
                if(attribute.Model.Attributes.ContainsKey(OneToManyConstants.SUMMARY_DISPLAY_CONTACT) &&
                    string.Equals(attribute.Model.Attributes[OneToManyConstants.SUMMARY_DISPLAY_CONTACT], Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                {
                    // A contact-flagged attribute whose value is not a data-driven record
                    // contributes nothing.
                    var infoAttribute = attribute.Value as IDataDrivenInfo;
                    if (null == infoAttribute)
                    {
                        continue;
                    }
                    // Within the contact record, linked entities are recursed into and plain
                    // summary-display attributes are written directly.
                    foreach(var subattribute in infoAttribute.Attributes)
                    {
                        if(string.Equals(subattribute.Model.Attributes.GetString(OneToManyConstants.SUMMARY_DISPLAY_ENTITY), Boolean.TrueString, StringComparison.OrdinalIgnoreCase) &&
                            null != subattribute.Model.UiControl &&
                            subattribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                        {
                            if(subattribute.Value is OneToManyCollection)
                            {
                                foreach(var subinfo in (subattribute.Value as OneToManyCollection))
                                {
                                    SetColumnValues(subinfo);
                                }
                            }
                            else
                            {
                                if(subattribute.Value is IDataDrivenInfo)
                                {
                                    SetColumnValues(subattribute.Value as IDataDrivenInfo);
                                }
                            }
                        }
                        else if(EntityUtil.IsSummaryDisplay(subattribute.Model))
                        {
                            SetColumnValue(subattribute);
                        }
                    }
                    // Follows a chain of single entries: the contact's ENTITIES collection, then
                    // its PARTIES collection, then that party's ENTITY record, which is rendered
                    // recursively. If any collection has zero or more than one element, the chain
                    // stops. Example: a contact with two entities adds nothing from this path.
                    var primary = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, infoAttribute);
                    if (primary != null && primary.Value is OneToManyCollection && (primary.Value as OneToManyCollection).Count == 1)
                    {
                        primary = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (primary.Value as OneToManyCollection)[0]);
                        if (primary != null && primary.Value is OneToManyCollection && (primary.Value as OneToManyCollection).Count == 1)
                        {
                            var contactType = (primary.Value as OneToManyCollection)[0];
                            primary = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, contactType);
                            if (primary != null && primary.Value is IDataDrivenInfo)
                            {
                                var dataAttr = primary.Value as IDataDrivenInfo;
                                if (dataAttr != null)
                                {
                                    SetColumnValues(dataAttr);
                                }
                            }
                        }
                    }
                }
                else if(string.Equals(attribute.Model.Attributes.GetString(OneToManyConstants.SUMMARY_DISPLAY_ENTITY), Boolean.TrueString, StringComparison.OrdinalIgnoreCase) &&
                    null != attribute.Model.UiControl &&
                    attribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                {
                    // Every element of a collection is written into this same row. Example: two
                    // linked records showing "A" and "B" in one column give "A\B".
                    if(attribute.Value is OneToManyCollection)
                    {
                        foreach(var subinfo in (attribute.Value as OneToManyCollection))
                        {
                            SetColumnValues(subinfo);
                        }
                    }
                    else
                    {
                        if(attribute.Value is IDataDrivenInfo)
                        {
                            SetColumnValues(attribute.Value as IDataDrivenInfo);
                        }
                    }
                }
                else if(EntityUtil.IsSummaryDisplay(attribute.Model))
                {
                    SetColumnValue(attribute);
                }
            }
        }
        /// <summary>
        /// Sets column values based on the 'summary display' columns setting.
        /// </summary>
        private void SetColumnValue(IDataDrivenAttribute attribute)
        {
            // Attributes with no visible column are ignored.
            var col = GetColumn(attribute.Model);
            if (null == col)
            {
                // column doesn't exist therefore it can't be shown to the user
                return;
            }
            var attributeValue = string.Empty;
            // A value is formatted only when its column has a format entry; otherwise it is shown
            // via ToString, with null giving an empty cell.
            if(null != formatting && formatting.ContainsKey(col))
            {
                // if the display setting exists the first check should always
                // be against a date - why? because a date can be cast to a long
                if(attribute.Value is DateTime)
                {
                    // Dates on or beyond the DateTimeUtil bounds show as blank. Unspecified-kind
                    // values go through AsLocalDt and others through ToLocalDt. The bounds are
                    // checked again after conversion before formatting with the column's pattern.
                    var dt = (DateTime)attribute.Value;
                    if(dt <= DateTimeUtil.MIN_VALUE || dt >= DateTimeUtil.MAX_VALUE)
                    {
                        attributeValue = string.Empty;
                    }
                    else
                    {
                        dt = dt.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsLocalDt(dt) : DateTimeUtil.ToLocalDt(dt);
                        attributeValue = dt <= DateTimeUtil.MIN_VALUE || dt >= DateTimeUtil.MAX_VALUE ? string.Empty : dt.ToString(formatting[col]);
                    }
                }
                else if(attribute.Value is Boolean)
                {
                    // The format string holds bracketed segments keyed by 1 or 0. The regex takes
                    // the first segment for the value, up to its closing bracket. Example: format
                    // "[1:Yes][0:No]" with false matches "[0:No]", which trims and strips to "No".
                    // With no matching segment, Match.Value is empty and the cell gets no text.
                    var r = new System.Text.RegularExpressions.Regex(string.Format(@"\[{0}:.*?\]", ((Boolean)attribute.Value) ? "1" : "0"), System.Text.RegularExpressions.RegexOptions.IgnoreCase
                        | System.Text.RegularExpressions.RegexOptions.ExplicitCapture
                        | System.Text.RegularExpressions.RegexOptions.Singleline,
                        CMSConfigurationSettings.RegexTimeout);
                    var m = r.Match(formatting[col]);
                    attributeValue = m.Value.Trim('[', ']').Replace(string.Format("{0}:", ((Boolean)attribute.Value) ? "1" : "0"), string.Empty);
                }
                else
                {
                    // Numbers and other values are formatted by a DevExpress TextEdit that is
                    // never displayed. Its Text returns the value rendered through the column's
                    // mask, because UseMaskAsDisplayFormat is set.
                    var tester = new TextEdit
                    {
                        EditValue = attribute.Value,
                    };
                    tester.Properties.Mask.EditMask = formatting[col];
                    if(attribute.Value is double || attribute.Value is decimal ||
                        attribute.Value is short || attribute.Value is int ||
                        attribute.Value is long || attribute.Value is float ||
                        attribute.Value is ushort || attribute.Value is uint || attribute.Value is ulong)
                    {
                        // Numeric types get a numeric mask; any other type keeps the editor's
                        // default mask type.
                        tester.Properties.Mask.MaskType = MaskType.Numeric;
                    }
                    else if(attribute.Value is DateTime)
                    {
                        tester.Properties.Mask.MaskType = MaskType.DateTime;
                    }
                    tester.Properties.Mask.UseMaskAsDisplayFormat = true;
                    attributeValue = tester.Text;
                }
            }
            else
            {
                attributeValue = attribute.Value == null ? string.Empty : attribute.Value.ToString();
            }


            // If the cell and the new value are both non-empty and differ ignoring case, they are
            // joined as "old\new". Otherwise a non-blank value replaces the cell, so a
            // case-insensitive repeat overwrites rather than duplicates. A blank value leaves the
            // cell unchanged.
            if(!string.IsNullOrEmpty(SubItems[col.Index].Text) && !string.IsNullOrEmpty(attributeValue) &&
                string.Compare(SubItems[col.Index].Text, attributeValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                SubItems[col.Index].Text = String.Format("{0}\\{1}", SubItems[col.Index].Text, attributeValue);
            }
            else if(!String.IsNullOrWhiteSpace(attributeValue))
            {
                SubItems[col.Index].Text = attributeValue;
            }
        }
        /// <summary>
        /// Sets column values based on the 'summary display' columns setting given an entity descriptor attribute.
        /// </summary>
        private void SetColumnValue(IDataDrivenEntityDescriptorAttribute attribute)
        {
            var col = GetColumn(attribute);
            if (null == col)
            {
                // column doesn't exist therefore it can't be shown to the user
                return;
            }
            // Descriptor values are already strings and are written without any column formatting.
            var attributeValue = attribute.Value;

            if (!string.IsNullOrEmpty(SubItems[col.Index].Text) && !string.IsNullOrEmpty(attributeValue) &&
                string.Compare(SubItems[col.Index].Text, attributeValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                SubItems[col.Index].Text = String.Format("{0}\\{1}", SubItems[col.Index].Text, attributeValue);
            }
            else
            {
                // When not joining, text that parses as a date on or before DateTimeUtil.MIN_VALUE
                // blanks the cell. Any other non-blank text replaces it.
                var convertedDate = DateTime.MaxValue;
                if (DateTime.TryParse(attributeValue, out convertedDate) && convertedDate <= DateTimeUtil.MIN_VALUE)
                {
                    SubItems[col.Index].Text = string.Empty;
                }
                else if (!String.IsNullOrWhiteSpace(attributeValue))
                {
                    SubItems[col.Index].Text = attributeValue;
                }
            }
        }

        /// <summary>
        /// Locates the <see cref="ColumnHeader"/> for a given <see cref="IDataDrivenAttributeModel"/>.
        /// </summary>
        private ColumnHeader GetColumn(IDataDrivenAttributeModel attribute)
        {
            // The index from the View is matched against each header's DisplayIndex, while callers
            // write to SubItems[col.Index]. Index is the header's own position, so the value
            // follows the header when columns are reordered.
            var index = GetAttributeColumnIndex(attribute);
            if (index == -1)
            {
                return null;
            }
            foreach (ColumnHeader header in ListView.Columns)
            {
                if (header.DisplayIndex == index)
                {
                    return header;
                }
            }
            return null;
        }

        /// <summary>
        /// Locates the <see cref="ColumnHeader"/> for a given <see cref="IDataDrivenEntityDescriptorAttribute"/>.
        /// </summary>
        private ColumnHeader GetColumn(IDataDrivenEntityDescriptorAttribute attribute)
        {
            var index = GetAttributeColumnIndex(attribute);
            if (index == -1)
            {
                return null;
            }
            // Same DisplayIndex matching as the model overload; null when the View has no column
            // for the name or no header sits at that display position.
            foreach (ColumnHeader header in ListView.Columns)
            {
                if (header.DisplayIndex == index)
                {
                    return header;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the 'summary display' formatting (if any) 
        /// </summary>
        private void SetFormatting(IDataDrivenAttributeModel model)
        {
            // Without UiControl attributes no format is recorded, so the column's values are shown
            // with ToString.
            if(null == model.UiControl || null == model.UiControl.Attributes)
            {
                return;
            }
            var column = GetColumn(model);
            if(null == column)
            {
                return;
            }
            // dateformat is applied first and can be replaced by the chain below. From that chain
            // only the first present key applies, in the order decimal places, money places,
            // dataformat, format, timeformat, then the time renderer class.
            if(model.UiControl.Attributes.Contains(DATEFORMAT))
            {
                formatting[column] = (string)model.UiControl.Attributes[DATEFORMAT];
            }
            if(model.UiControl.Attributes.Contains(PERCISION_ATTR))
            {
                // Convert.ToInt32 throws if the configured decimal-places value is not numeric.
                int percision = Convert.ToInt32(model.UiControl.Attributes[PERCISION_ATTR]);

                StringBuilder formatString = new StringBuilder();
                // Builds one optional '#' per decimal place after a point. Example: 2 gives ".##",
                // so a plain column gets "############################0.##" and a percentage
                // control gets "##0.## %%;"; 0 gives no fractional part.
                if(percision != 0)
                {
                    formatString.Append('.');
                    for(int i = 0; i < percision; i++)
                    {
                        formatString.Append('#');
                    }
                }

                formatting[column] = model.UiControl.ClassName.Contains("Percentage")
                                         ? string.Format("##0{0} %%;", formatString)
                                         : string.Format("############################0{0}", formatString);
            }
            else if(model.UiControl.Attributes.Contains(MONEYPERCISION_ATTR))
            {
                // Money columns use "c" followed by the configured digit count. Example: "2" gives
                // "c2", which becomes the TextEdit's numeric mask.
                formatting[column] = string.Format
                    ("c{0}", (string)model
                                .
                                UiControl
                                .Attributes
                                [
                                    MONEYPERCISION_ATTR
                                ]);
            }
            else if(model.UiControl.Attributes.Contains("dataformat"))
            {
                formatting[column] = (string)model.UiControl.Attributes["dataformat"];
            }
            else if(model.UiControl.Attributes.Contains(FORMAT))
            {
                formatting[column] = (string)model.UiControl.Attributes[FORMAT];
            }
            else if(model.UiControl.Attributes.Contains("timeformat"))
            {
                formatting[column] = (string)model.UiControl.Attributes["timeformat"];
            }
            else if(string.Compare(model.UiControl.ClassName, "CMS.Ui.DataDriven.Render.TimeTypeRenderer", true) == 0)
            {
                // A time renderer with no explicit format falls back to "t", the short time
                // pattern.
                formatting[column] = "t";
            }
        }
    }
}
