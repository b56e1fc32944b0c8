/*
 * Wraps an existing ITag and binds it to a data-driven attribute model, forwarding most ITag
 * members to the wrapped tag. Setting Attribute may fix the wrapped tag's ValueType by running the
 * model's SQL type factory on its default value. Setting AttributeValue stores the raw value and
 * writes display text into the wrapped tag's Value: empty for invalid dates, a formatter's output
 * when a replacement matches the tag name, or ToString otherwise. Attribute must be set before
 * AttributeValue, because the value setter reads the model's Replacements.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class DataDrivenTag : IDataDrivenTag
    {
        private ITag aggregate = null;
		private InfoLite info = null;
        private IDataDrivenAttributeModel attribute = null;
        private object attributeValue = null;

        public DataDrivenTag(ITag tag)
        {
            this.aggregate = tag;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DataDrivenTag"/> class.
		/// </summary>
        public DataDrivenTag(ITag tag, InfoLite info, IDataDrivenAttributeModel attribute)
			: this(tag)
		{
            // Attribute is assigned after this(tag) has stored the wrapped tag, because its setter
            // may write the wrapped tag's ValueType.
            this.Attribute = attribute;
            this.info = info;
		}

        public ITag Aggregate { get { return aggregate; } set { aggregate = value; } }

		/// <summary>
		/// Gets or sets the info.
		/// </summary>
		/// <value>The info.</value>
		public InfoLite Info
		{
			get{ return this.info;}
			set{ this.info = value;}
		}

        public IDataDrivenAttributeModel Attribute
        {
            get { return this.attribute; }
            set { 
                this.attribute = value;
                // Assumes a non-null model, since its SqlClass is read straight away. A missing
                // SqlClass or an empty class name leaves ValueType untouched.
                if(this.attribute.SqlClass != null && !
                    string.IsNullOrEmpty(this.attribute.SqlClass.ClassName))
                {
                    try
                    {
                        // Resolves the class by its type name and creates it through a
                        // parameterless constructor. If the type cannot be resolved or created,
                        // the exception is caught and ValueType stays as it was; an instance that
                        // is not an ISqlTypeFactoryEx has the same effect.
                        ISqlTypeFactoryEx sqlType = Activator.CreateInstance(Type.GetType(this.attribute.SqlClass.ClassName))
                            as ISqlTypeFactoryEx;

                        if(sqlType != null)
                        {
                            // The runtime type of the converted default value, not the declared
                            // SQL type, becomes the wrapped tag's ValueType. A null result changes
                            // nothing.
                            object v = sqlType.ToDefaultValue(this.attribute.DefaultValue);
                            if(v != null)
                            {
                                this.aggregate.ValueType = v.GetType();
                            }
                        }
                    }
                    catch(Exception)
                    {
                        
                    }
                }
            }
        }

        public object AttributeValue
        {
            get { return this.attributeValue; }
            set {
                // A null value is ignored entirely: the previous raw value, ValueType and display
                // text are all kept.
                if(value == null)
                {
                    return;
                }

                this.attributeValue = value;
                // The wrapped tag's ValueType follows the runtime type of the assigned value,
                // replacing any type derived from the attribute's default.
                this.aggregate.ValueType = value.GetType();
                // A date equal to the invalid-date marker, or at or before the minimum value, is
                // shown as empty text instead of being formatted.
                if (value is DateTime &&
                    ((DateTime)value == DateTimeUtil.INVALID_DATE || (DateTime)value <= DateTimeUtil.MIN_VALUE))
                {
                    this.Value = string.Empty;
                }
                else
                {
                    ReplacementTag replTag = null;
                    // Chooses a replacement by tag name. A case-insensitive exact key match wins
                    // at once. Otherwise, among keys the name ends with (compared
                    // case-sensitively), the key whose first occurrence comes earliest in the name
                    // wins, and ties keep the earlier key. Example: for the name "Amount.currency"
                    // with keys "currency" (found at index 7) and ".currency" (found at index 6),
                    // ".currency" is chosen.
                    int idx = this.Name.Length;
                    foreach(string key in this.attribute.Replacements.Keys)
                    {
                        if(string.Compare(key, this.Name, true) == 0)
                        {
                            // An entry that is not a ReplacementTag becomes null here, and the
                            // value then falls back to ToString.
                            replTag = this.attribute.Replacements[key] as ReplacementTag;
                            break;
                        }
                        else if(this.Name.EndsWith(key))
                        {
                            int tmp = this.Name.IndexOf(key);
                            if(tmp < idx)
                            {
                                idx = tmp;
                                replTag = this.attribute.Replacements[key] as ReplacementTag;
                            }
                        }
                    }

                    if(replTag == null)
                    {
                        this.Value = value.ToString();
                    }
                    else 
                    {
                        // A replacement without a class name does no formatting, so the value's
                        // ToString is used.
                        if(string.IsNullOrEmpty(replTag.ClassName))
                        {
                            this.Value = value.ToString();
                        }
                        else
                        {
                            IReplacementFormatter formatter = replTag.GetReplacementFormatter();
                            // The formatter receives the tag name and a new DataDrivenAttribute
                            // built from the model and holding the raw value. If no formatter is
                            // obtained, ToString is used.
                            DataDrivenAttribute da = new DataDrivenAttribute(string.Empty, this.attribute);
                            da.Value = this.attributeValue;
                            this.Value = formatter == null ? value.ToString() : formatter.FormatReplacement(this.Name, da); ;
                        }
                    }
                }
            }
        }

        public string UiControl
        {
            // Returns an empty string when the model, its UI control or the control's class name
            // is null.
            get { return this.attribute != null && this.attribute.UiControl != null &&
                this.attribute.UiControl.ClassName != null ? this.attribute.UiControl.ClassName : string.Empty; }
        }

		public object AggregateAttribute{get{return this.attribute != null ? this.attribute : null;}}

		public string AttributeName
		{
			// Returns null when no model is set, unlike UiControl and AttributeSqlSize, which
			// return empty strings.
			get{return this.attribute != null ? this.attribute.Name : null;}
		}

        public IDataDrivenAttributeModel AttributeModel { get { return this.attribute; } }

        public Hashtable UiControlAttributes
        {
            get
            {
                // Without a model or UI control, a new empty Hashtable is returned on each call,
                // so entries added to it are not kept.
                return this.attribute != null && this.attribute.UiControl != null ? this.attribute.UiControl.Attributes : new Hashtable();
            }
        }

        public string AttributeSqlSize
        {
            get { return this.attribute != null ? this.attribute.SqlSize : string.Empty; }
        }

        public TagProfile Profile { get { return this.aggregate.Profile; } }
        public TagId Id { get { return this.aggregate.Id; } set { this.aggregate.Id = value; } }
        public TagId TextId { get { return this.aggregate.TextId; } set { this.aggregate.TextId = value; } }
        public string Opening { get { return this.aggregate.Opening; } }
        public string Closing { get { return this.aggregate.Closing; } }
        public string Name { get { return this.aggregate.Name; } }
        public string Alias { get { return this.aggregate.Alias; } }
        public string Value { get { return this.aggregate.Value; } set { this.aggregate.Value = value; } }
        /// <summary>
        /// Reports the stored value's runtime type, or string before any value is set. The setter
        /// discards what it is given, so this changes only through AttributeValue.
        /// </summary>
        public Type ValueType { get { return this.attributeValue == null ? typeof(string) : this.attributeValue.GetType(); } set { } }
        public string Data { get { return this.aggregate.Data; } }
        public string Source { get { return this.aggregate.Source; } set { this.aggregate.Source = value; } }
        public List<ITag> Tags { get { return this.aggregate.Tags; } set { this.aggregate.Tags = value; } }
        public void AppendData(string data) { this.aggregate.AppendData(data); }
    }
}
