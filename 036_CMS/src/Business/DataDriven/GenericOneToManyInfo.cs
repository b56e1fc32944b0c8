/*
 * Represents one row of a generic one-to-many data driven entity, reading and writing its values
 * through the base class's role- and name-keyed GetValue and SetValue. Naming attributes are those
 * whose model carries a "namingattribute" entry that parses as true, and the display name prefers
 * a DisplayName value over Name. When a row is loaded through InfoReader, the ID is taken from the
 * row first, and for contact entities the category type is then rebuilt from the sorted business
 * types.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Doc.Impl;
using CMS.Business.Hooks;
using CMS.Business.Tag;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Data Driven One To Many implementation
    /// </summary>
    [Serializable]
    public class GenericOneToManyInfo : ADataDrivenInfo, IDataDrivenOneToManyInfo
    {
        private static readonly string TAG_ORDINAL_ALIGNMENT = "tagordinalalignment";
        private static readonly string TAG_PREFIX= "tagprefix";
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ddModel"></param>
        /// <param name="setDefaults"></param>
        public GenericOneToManyInfo(IDataDrivenModel ddModel, bool setDefaults, bool isPreview = false)
            : base(ddModel, setDefaults, isPreview)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ddModel"></param>
        public GenericOneToManyInfo(IDataDrivenModel ddModel)
            : base(ddModel, true, false)
        {
        }         

        /// <summary>
        /// Get/Set the foreign key id
        /// </summary>
        public int FKID
        {
            // A missing foreign key reads as -1; a stored value is unboxed to int, so it must be a
            // boxed int.
            get { object value = GetValue(OneToManyAttributeRoles.FKID); return null == value ? -1 : (int)value; }
            set { SetValue(OneToManyAttributeRoles.FKID, value); }
        }

        /// <summary>
        /// See <see cref="IDataDrivenInfo.NamingAttributes"/>
        /// </summary>
        public override ArrayList NamingAttributes
        {
            get
            {
                // Add the naming attributes
                ArrayList arr = new ArrayList();
                foreach (IDataDrivenAttribute attr in Attributes)
                {
                    try
                    {
                        // Attributes whose model lacks the entry are skipped, and so are those
                        // whose text bool.Parse rejects (for example "yes"), through the catch
                        // below.
                        string huh = attr.Model.Attributes.ContainsKey("namingattribute") ? attr.Model.Attributes["namingattribute"] : string.Empty;
                        if (string.IsNullOrEmpty(huh) || !bool.Parse(huh))
                            continue;

                        arr.Add(attr.Model.Name);
                    }
                    catch (Exception)
                    {
                        // Model it's self must not define the attribute
                    }
                }
                return arr;
            }
        }

        /// <summary>
        /// See <see cref="IDataDrivenInfo.Name"/>
        /// </summary>
        public override string Name
        {
            get
            {
                // DisplayName wins over Name; when neither has a value the result is an empty
                // string.
                object obj = GetValue("DisplayName");
                if (obj == null)
                    obj = GetValue("Name");

                return (obj == null ? string.Empty : obj.ToString());
            }
            set
            {
                // The setter writes DisplayName only if it already holds a value, so a row without
                // one keeps its name in Name.
                if (GetValue("DisplayName") != null)
                    SetValue("DisplayName", value);
                else
                    SetValue("Name", value);
            }
        }
        /// <summary>
        /// Display properties taken from the entity info descriptor
        /// </summary>
        public override Dictionary<String, String> DisplayProperties
        {
            get
            {
                // A new descriptor is built from this info on every read.
                DataDrivenEntityInfoDescriptor desc = new DataDrivenEntityInfoDescriptor(this);

                return desc.DisplayProperties;
            }
        }

        /// <summary>
        /// Required when info is a DDL/TreeList
        /// </summary>
        public override ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // The row's ID is read from the key formed from the model's SQL name plus ".id",
                // e.g. "contact.id" for a SQL name of "contact"; the value found there must be a
                // boxed int.
                ID = (int)value[Model.SqlName + ".id"];

                base.InfoReader = value;
                // Only the contact entity, matched case-insensitively, gets its category type
                // derived from the business types.
                if (string.Compare(ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                {
                    IDataDrivenAttribute catTypes = this[KnownContactAttributeRoles.CATEGORYTYPE];
                    IDataDrivenAttribute busTypes = this[KnownContactAttributeRoles.BUSINESSTYPE];

                    if (catTypes != null && busTypes != null)
                    {
                        List<string> values = ContactDataDrivenContextHook.BusinessTypes(busTypes);
                        // Sorting makes the joined text independent of load order: business types
                        // "Retail" and "Agency" give "Agency;Retail".
                        values.Sort();

                        StringBuilder separated = new StringBuilder();
                        foreach (string str in values)
                        {
                            if (separated.Length > 0)
                                separated.Append(";");

                            separated.Append(str);
                        }

                        catTypes.Value = separated.ToString();
                        // Clearing the dirty flag keeps this derived value from counting as an
                        // edit of the loaded row.
                        catTypes.IsDirty = false;
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="IDataDrivenInfo.ModelId"/>
        /// </summary>
        public override string ModelId
        {
            // Without a model the fixed id "oe.genericonetomany" is returned instead.
            get { return (null != Model) ? Model.ID : "oe.genericonetomany"; }
        }

        /// <summary>
        /// Return a generated name
        /// </summary>
        /// <returns>The id property</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Return the hashcode using the id
        /// </summary>
        /// <returns>The hashcode of this object</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
