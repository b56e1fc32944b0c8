/*
 * Maps a boolean attribute to a SQL Server bit column. It emits the column definition used when a
 * table is created and the alter statement used when the column is added later, builds a Bit
 * SqlParameter from an attribute value, and turns values read back and default-value strings into
 * .NET bools. The private DefaultValue helper reduces the attribute's configured default to "0" or
 * "1", so both DDL methods write the same default clause.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Helper for Bool fields
    /// </summary>
    public class BoolSqlTypeFactory : ASqlTypeFactoryEx
    {
        public BoolSqlTypeFactory()
        {
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // Example: SqlName "Active" with default "true" gives " [Active] bit not null
            // default(1)". The leading space lets the fragment be appended straight into a column
            // list.
            return string.Format(" [{0}] bit not null default({1})", attributeModel.SqlName, DefaultValue(attributeModel));
        }

        /// <summary>
        /// Generates output string for addition Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attributeModel">Attribute for Add</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("alter table [{0}] add [{1}] bit not null default({2})", schemaInfo.SqlName, attributeModel.SqlName, DefaultValue(attributeModel));
        }

        /// <summary>
        /// Generates <see cref="SqlParameter">SqlParameter</see> value for Bool attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // The size comes from SqlSize when it is set and is 1 otherwise. A non-numeric SqlSize
            // makes Convert.ToInt32 throw.
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Bit, string.IsNullOrEmpty(attribute.Model.SqlSize) ? 1 : Convert.ToInt32(attribute.Model.SqlSize));

            if (attribute.Value == null)
            {
                // A null value falls back to the model's default string, or to "False" when there
                // is none. The string is then converted by the block below.
                parameter.Value = String.IsNullOrEmpty (attribute.Model.DefaultValue) ? "False" : attribute.Model.DefaultValue;
            }
            else
            {
                parameter.Value = attribute.Value;
            }

            // Only string values are converted here. A value of any other type, for example a
            // bool, is passed through unchanged.
            if (parameter.Value is string)
            {
                if  ((parameter.Value as string) == ZERO_STRING)
                {
                    parameter.Value = false;
                }
                else if  ((parameter.Value as string) == ONE_STRING)
                {
                    parameter.Value = true;

                }
                else try
                {
                    // bool.Parse accepts "True" and "False" in any case. Any other text is logged,
                    // and the original string is left in parameter.Value.
                    parameter.Value = bool.Parse(parameter.Value as string);
                }
                catch (FormatException exception)
                    {
                        CMSLogger.Logger.Warn ("Failed to parse parameter value", exception);
                    }
                catch (Exception exception)
                    {
                        CMSLogger.Logger.Warn ("Failed to parse parameter value", exception);
                    }

             }

            return parameter;
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (!(sqlObject is bool))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a Bool", sqlObject);
            }
            // Any non-bool input, including DBNull, is logged above and read as false.
            return sqlObject is bool ? (bool)sqlObject : false;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            // "0", "1" and "yes" (any case) are rewritten to Boolean strings before TryParse.
            // Example: "YES" becomes "True", which returns true. Text that TryParse rejects, such
            // as "no", returns false.
            if (defaultValue == "0")
            {
                defaultValue = Boolean.FalseString;
            }
            else if (string.Compare(defaultValue, "yes", true) == 0)
            {
                defaultValue = Boolean.TrueString;
            }
            else if (defaultValue == "1")
            {
                defaultValue = Boolean.TrueString;
            }

            if (string.IsNullOrEmpty(defaultValue))
                return false;

            Boolean value = false;
            return Boolean.TryParse(defaultValue, out value) ? value : false;
        }

        private string DefaultValue(IDataDrivenAttributeModel attributeModel)
        {
            // Examples: empty becomes "0"; "TRUE" becomes "1"; "maybe" is unchanged by the two
            // comparisons and then forced to "0" below.
            var defaultValue = string.IsNullOrEmpty(attributeModel.DefaultValue) ? "0" : attributeModel.DefaultValue;

            if (string.Compare(defaultValue, Boolean.TrueString, true) == 0)
            {
                defaultValue = "1";
            }
            else if (string.Compare(defaultValue, Boolean.FalseString, true) == 0)
            {
                defaultValue = "0";
            }

            // The comparison is exact, so whatever reaches the SQL default clause is only ever "0"
            // or "1".
            if (string.Compare(defaultValue, "0") != 0 && string.Compare(defaultValue, "1") != 0)
            {
                defaultValue = "0";
            }

            return defaultValue;
        }

        /// <summary>
        /// These are compared with a string parameter value in ToSqlParameter, so "0" and "1"
        /// become false and true without going through bool.Parse.
        /// </summary>
        private static string ZERO_STRING = "0";
        private static string ONE_STRING = "1";
    }
}
