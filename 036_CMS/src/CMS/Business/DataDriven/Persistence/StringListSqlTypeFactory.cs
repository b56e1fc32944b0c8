using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Helper for String List fields
    /// This is a nvarchar field containing a list of strings separated by ;  e.g abc;def;ghi
    /// </summary>
    public class StringListSqlTypeFactory : ASqlTypeFactoryEx
    {
        private string separator = ";";
        private static readonly string SEPARATOR = "separator";

        /// Initialise the SQL string factory, from the specified attributes.

        public override bool Initialise(Hashtable initAttributes)
        {
            if (initAttributes.ContainsKey(SEPARATOR))
            {
                // A separator given in the init attributes replaces ";". This affects both writing
                // and reading, so changing it on existing data would split that data differently.
                separator = (string)initAttributes[SEPARATOR];
            }
            return base.Initialise(initAttributes);
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attribute">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attribute)
        {
            if (attribute.SqlSize == null || attribute.SqlSize.Length == 0)
            {
                throw new ArgumentException("SQL string attribute size must be set for attribute " + attribute.Name);
            }

            var stringBuilder = new StringBuilder();

            stringBuilder.Append(" [");
            stringBuilder.Append(attribute.SqlName);
            stringBuilder.Append("] nvarchar (");
            // Unlike the plain string type, the size goes in as given, with no MAX mapping. A size
            // of -1 would produce nvarchar(-1).
            stringBuilder.Append(attribute.SqlSize);
            stringBuilder.Append(") not null default('')");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates output string for addition Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attribute">Attribute for Add</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.Append("alter table [");
            stringBuilder.Append(schemaInfo.SqlName);
            stringBuilder.Append("] add ");
            stringBuilder.Append("[");
            stringBuilder.Append(attribute.SqlName);
            stringBuilder.Append("] nvarchar (");
            stringBuilder.Append(attribute.SqlSize);
            stringBuilder.Append(") not null default('')");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            return ReadValues(sqlObject as string);
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for string list attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // A list value is used as given, so Sort reorders the caller's own list. A single
            // string becomes a one-element list, and any other value becomes an empty string.
            var tags = (attribute.Value as List<string>);

            if (tags == null)
            {
                tags = new List<string>();
                if (attribute.Value is string)
                {
                    tags.Add(attribute.Value as string);
                }
            }

            // Sorting gives the stored text the same order that ReadValues returns. For example,
            // ["b","a"] is stored as "a;b".
            tags.Sort();

            var stringBuilder = new StringBuilder();
            foreach (string tag in tags)
            {
                // The separator goes between items only, so there is none at either end.
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append(separator);
                }

                stringBuilder.Append(tag);
            }
            // SqlSize must be numeric here, or Convert throws. Null converts to 0.
            var sqlParameter = new SqlParameter(string.Format("@{0}", attribute.Model.SqlName), System.Data.SqlDbType.NVarChar, Convert.ToInt32(attribute.Model.SqlSize));

            sqlParameter.Value = stringBuilder.ToString();

            return sqlParameter;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            return ReadValues(defaultValue);
        }

        // Create the list of elements, from the separated string (and sort it).

        private List<string> ReadValues (string value)
        {
            var elements = new List<string> ();

            // Null or empty text gives an empty list, never a list holding one empty element.
            if (string.IsNullOrEmpty(value))
            {
                return elements;
            }

            var index = 0;
            var breakpoint = value.IndexOf(separator, index);
            if (breakpoint == -1)
            {
                elements.Add(value);
            }
            else
            {
                while (breakpoint != -1)
                {
                    elements.Add(value.Substring(index, (breakpoint - index)));
                    index = breakpoint + separator.Length;
                    breakpoint = value.IndexOf (separator, index);
                }
                // The text after the last separator is always added, so a trailing ";" adds an
                // empty element. For example, "b;a;" gives ["", "a", "b"] after sorting.
                elements.Add(value.Substring(index, value.Length - index));
            }

            elements.Sort();

            return elements;
        }
    }
}
