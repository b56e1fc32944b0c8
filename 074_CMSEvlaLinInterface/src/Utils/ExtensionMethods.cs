/*
 * Extension helpers for reading and writing data-driven entity attributes by name or role, and for
 * walking nested collections. Attribute lookups return null or the type's default, or do nothing,
 * when an attribute is missing, so callers cannot tell a missing attribute from an empty one.
 * Writes go through one private SetValue, which coerces dates and decimals from the attribute's
 * SQL type factory name. Two byte array helpers convert to a number and compare contents.
 */
using System;
using System.Collections;
using System.Linq;

using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.EvlaLin.Interface;

namespace CMS.EvlaLin.Interface.Utils
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Tries to find an attribute value. When the attribute holds a one-to-many collection
        /// and a single value is expected, the first item of the collection is returned.
        /// </summary>
        /// <returns>null if attribute not found</returns>
        public static Object GetAttributeValue(this IDataDrivenInfo info, string attributeName, Type expected)
        {
            if (info == null || attributeName == null) return null;
            var attr = EntityUtil.GetAttribute(attributeName, info);
            if (null == attr) return null;

            // A collection read where a single value is expected gives its first item, or null
            // when the collection is empty.
            if (attr.Value is OneToManyCollection && !typeof(OneToManyCollection).IsAssignableFrom(expected))
            {
                // this is a collection, and we were expecting a single value
                return ((OneToManyCollection)attr.Value).FirstOrDefault();
            }

            return attr.Value;
        }

        public static bool HasUpdate(this IDataDrivenInfo info, string attributeName)
        {
            var attr = EntityUtil.GetAttribute(attributeName, info);
            return attr != null && attr.Value != null;
        }

        public static T GetAttributeValue<T>(this IDataDrivenInfo info, string attributeName)
        {
            // A missing attribute or null value gives default(T), so GetAttributeValue<int>
            // returns 0 in both cases.
            Object val = GetAttributeValue(info, attributeName, typeof(T));
            if (null == val) return default(T);
            try
            {
                // This is an unboxing cast, so a boxed int read as long throws; the rethrown
                // exception adds the attribute name.
                return (T)val;
            }
            catch (InvalidCastException ex)
            {
                throw new InvalidCastException(string.Format("Unexpected type for attribute name '{0}'", attributeName), ex);
            }
        }

        public static System.Collections.Generic.IEnumerable<IDataDrivenInfo> GetAttributeCollection(this IDataDrivenInfo info, string collectionAttributeName)
        {
            System.Collections.Generic.List<IDataDrivenOneToManyInfo> list = null;
            // Only a value that is a List of one-to-many infos is returned; any other value, or a
            // missing attribute, gives an empty sequence.
            if (info[collectionAttributeName] != null)
                list = info[collectionAttributeName].Value as System.Collections.Generic.List<IDataDrivenOneToManyInfo>;

            if (list != null)
                return list.Cast<IDataDrivenInfo>();

            return new IDataDrivenInfo[] { };
        }

        public static bool ContainsRole(this IDataDrivenInfo info, string roleName)
        {
            if (null == info || roleName == null)
                return false;

            // Checks only whether the model declares the role, not whether its attribute has a
            // value.
            return info.Model.AttributeRoles.ContainsKey(roleName);
        }

        public static T GetAttributeValueForRole<T>(this IDataDrivenInfo info, string roleName)
        {
            if (info == null || string.IsNullOrEmpty(roleName))
                return default(T);

            IDataDrivenAttribute attr = EntityUtil.GetAttributeByRole(roleName, info);
            if (null == attr || attr.Value == null)
                return default(T);

            // The value is tested with "is" before casting, so a mismatch reports both the
            // expected and the actual type names.
            if (!(attr.Value is T))
                throw new InvalidCastException(string.Format("Expecting type {0} for attribute with role '{1}', but got {2}", typeof(T).Name, roleName, attr.Value.GetType().Name));

            return ((T)attr.Value);
        }

        /// <summary>
        /// A missing attribute is ignored without any error.
        /// </summary>
        public static void SetAttributeValue<T>(this IDataDrivenInfo info, string attributeName, T value)
        {
            IDataDrivenAttribute attr = info[attributeName];
            if (null == attr)
                return;

            attr.SetValue(value);
        }

        public static void SetAttributeRoleValue<T>(this IDataDrivenInfo info, string attributeRole, T value)
        {
            // The role is first mapped to an attribute name through the model's role table; an
            // unknown role is ignored.
            if (!info.Model.AttributeRoles.ContainsKey(attributeRole))
                return;

            IDataDrivenAttribute attr = info[info.Model.AttributeRoles[attributeRole]];
            if (null == attr)
                return;

            attr.SetValue(value);
        }

        private const string ROLE = "role";

        private static void SetValue(this IDataDrivenAttribute attr, Object value)
        {
            string sqlTypeFactory = attr.Model.SqlClass.ClassName;

            // Null always clears the value. Otherwise the factory name decides whether the value
            // is coerced to a DateTime, coerced to a decimal, or stored as given.
            if (value == null)
                attr.Value = null;
            else if (sqlTypeFactory.Contains("SmallDateTimeSqlTypeFactory"))
            {
                if (value is DateTime)
                {
                    DateTime val = (DateTime)value;
                    // Local and UTC DateTime values are stored as UTC, while Unspecified values
                    // are stored unchanged.
                    if (val.Kind != DateTimeKind.Unspecified)
                        val = val.ToUniversalTime();
                    attr.Value = val;
                }
                else
                {
                    DateTime parsed;
                    // Strings are parsed with the current culture. A parsed value without a zone
                    // has Unspecified kind, and ToUniversalTime treats it as local time. Any
                    // non-string, non-DateTime value fails the parse and throws.
                    if (DateTime.TryParse((value as string) ?? "", out parsed))
                        attr.Value = parsed.ToUniversalTime();
                    else
                        throw new ArgumentException("Cannot coerce value into a DateTime for " + attr.Model.Name, "value");
                }
            }
            else if (sqlTypeFactory.Contains("DecimalSqlTypeFactory"))
            {
                // Only a decimal or a parsable string is accepted, so passing the int 5 throws
                // ArgumentException instead of being widened.
                if (value is Decimal)
                    attr.Value = (Decimal)value;
                else
                {
                    Decimal parsed;
                    if (decimal.TryParse((value as string) ?? "", out parsed))
                        attr.Value = parsed;
                    else
                        throw new ArgumentException("Cannot coerce value into a Decimal for " + attr.Model.Name, "value");
                }
            }
            else
                attr.Value = value;
        }

        /// <summary>
        /// Searches each party's roles in order and returns the Entity of the first party that has
        /// a role whose name matches partyRoleName in any case. It returns null when nothing
        /// matches. One attr variable is reused at each level.
        /// </summary>
        public static IDataDrivenInfo GetPartyByRoleName(this IDataDrivenInfo ddInfo, string partyRoleName)
        {
            IDataDrivenAttribute attr = EntityUtil.GetAttribute("parties", ddInfo);

            if (attr != null && attr.Value is OneToManyCollection)
            {
                foreach (IDataDrivenInfo partyInfo in attr.Value as OneToManyCollection)
                {
                    attr = EntityUtil.GetAttribute("roles", partyInfo);

                    if (attr != null && attr.Value is OneToManyCollection)
                    {
                        foreach (IDataDrivenInfo roleInfo in attr.Value as OneToManyCollection)
                        {
                            attr = EntityUtil.GetAttribute("name", roleInfo);

                            // Convert.ToString turns a null role name into an empty string, so it
                            // matches only an empty partyRoleName.
                            if (attr != null && string.Compare(Convert.ToString(attr.Value), partyRoleName, true) == 0)
                            {
                                attr = EntityUtil.GetAttribute("Entity", partyInfo);

                                if (attr != null)
                                    return attr.Value as IDataDrivenInfo;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new collection with the same foreign key ID and the same item references, so
        /// items can be added or removed without touching the attribute's own collection until the
        /// result is assigned back. A missing or null attribute gives an empty collection keyed by
        /// INVALID_ID.
        /// </summary>
        public static OneToManyCollection GetCollectionForUpdate(this IDataDrivenInfo ddinfo, string collectionAttrName)
        {
            OneToManyCollection returnCollection = new OneToManyCollection(Business.Util.InfoBase.INVALID_ID);

            if (ddinfo[collectionAttrName] == null || ddinfo[collectionAttrName].Value == null)
                return returnCollection;

            OneToManyCollection currentCollection = (ddinfo[collectionAttrName].Value as OneToManyCollection);
            returnCollection = new OneToManyCollection(currentCollection.FKId);
            foreach (IDataDrivenOneToManyInfo retainedInfo in currentCollection)
            {
                returnCollection.Add(retainedInfo);
            }

            return returnCollection;
        }

        /// <summary>
        /// Creates an instance of the named model from the cache, appends it, and returns it so the
        /// caller can fill in its attributes.
        /// </summary>
        public static IDataDrivenOneToManyInfo Add(this OneToManyCollection collection, string modelName)
        {
            IDataDrivenOneToManyInfo newInfo = (IDataDrivenOneToManyInfo)DDMdlCache.Instance.GetModel(modelName).MakeInstance(true);
            collection.Add(newInfo);
            return newInfo;
        }

        /// <summary>
        /// Reads bits in BitArray order, lowest bit of the first byte first, and gives the first
        /// bit read the highest power; for example { 1 } sets bit 0 of 8, which counts as 2^7 and
        /// gives 128.
        /// </summary>
        public static long ToInt64(this byte[] value)
        {
            var bits = new BitArray(value);

            long result = 0;
            for (int i = 0; i < bits.Length; ++i)
            {
                int pow = (bits.Length - i - 1);
                result += (bits[i] ? 1 : 0) * (long)Math.Pow(2, pow);
            }

            return result;
        }

        public static bool SameAs(this byte[] x, byte[] y)
        {
            // Two null arrays count as equal and one null array does not; otherwise arrays are
            // equal when their lengths and each byte match.
            if ((x == null) ^ (y == null))
                return false;

            if (x == null)
                return true;

            if (x.Length != y.Length)
                return false;

            for (int i = 0; i < x.Length; ++i)
            {
                if (x[i] != y[i])
                    return false;
            }

            return true;
        }
    }
}
