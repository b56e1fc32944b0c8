/*
 * Prepares the person table for migration and finds data-driven attributes by role metadata.
 * ValidateDatabase checks for a migrated column through sp_columns and, if it is missing, adds it
 * as a non-null bit defaulting to 0; Migrate runs that check and then returns true.
 * GetAttributeByRole searches an entity's attributes, or a case model's attribute models, for a
 * role key whose semicolon-separated value list contains the wanted value.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.RENBELIX
{
    public class PersonMigration
    {
        public PersonMigration()
        {
        }

        /// <summary>
        /// Returns true whenever it finishes, and database errors propagate as exceptions.
        /// sp_columns returns a row only when the column exists, so the ALTER runs only the first
        /// time.
        /// </summary>
        public bool ValidateDatabase()
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            bool found = false;
            SqlCommand cmd = new SqlCommand("sp_columns [person], @column_name=[migrated]", conn);

            cmd.Connection.Open();

            SqlDataReader reader = cmd.ExecuteReader();

            found = reader.Read();
            reader.Close();

            cmd.Connection.Close();

            if (!found)
            {
                // Existing rows take the default 0.
                cmd = new SqlCommand("alter table [person] add [migrated] bit not null default('0')", conn);
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            return true;
        }

        public bool Migrate(IDataDrivenOneToManyMgmtSession session)
        {
            if(!ValidateDatabase())
            {
                return false;
            }

            return true;
        }

        private class Person
        {
            public int id;
            public string title;
            public string reference;
            public string name;
            public string context;
            public string address1;
            public string address2;
            public string address3;
            public string address4;
            public string address5;
            public string phone;

            public void Populate(IDataDrivenInfo info,
                PersonMigration migration,
                IDataDrivenOneToManyMgmtSession session)
            {
                migration.GetAttributeByRole("role", "title", info).Value = title;
                migration.GetAttributeByRole("role", "reference", info).Value = reference;
                migration.GetAttributeByRole("role", "name", info).Value = name;
                migration.GetAttributeByRole("role", "address1", info).Value = address1;
                migration.GetAttributeByRole("role", "address2", info).Value = address2;
                migration.GetAttributeByRole("role", "address3", info).Value = address3;
                migration.GetAttributeByRole("role", "address4", info).Value = address4;
                migration.GetAttributeByRole("role", "address5", info).Value = address5;
                migration.GetAttributeByRole("role", "phone", info).Value = phone;

                IDataDrivenAttribute mgAttribute = migration.GetAttributeByRole("context", "true", info);
                if (mgAttribute != null && mgAttribute.Model != null && mgAttribute.Model.UiControl != null &&
                    mgAttribute.Model.UiControl.Attributes.ContainsKey("model"))
                {
                    IDataDrivenOneToManyInfo linked = DDMdlCache.Instance.MakeInstance(
                        mgAttribute.Model.UiControl.Attributes["model"] as String, true) as IDataDrivenOneToManyInfo;
                    migration.GetAttributeByRole("role", "name", linked).Value = context;
                    mgAttribute.Value = new List<IDataDrivenOneToManyInfo>() { linked };
                }
            }
        }

        /// <summary>
        /// Searches in three stages and returns the first hit, or null. The first stage checks each
        /// attribute's model metadata for a key equal to role, ignoring case, whose value split on
        /// ';' contains value, also ignoring case; metadata role = "Title;Salutation" matches value
        /// "salutation". The second stage checks the entity's AttributePairs the same way. In the
        /// third stage, a value containing '.' is treated as a path.
        /// </summary>
        protected IDataDrivenAttribute GetAttributeByRole(String role, string value, IDataDrivenInfo info)
        {
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                foreach (string s in attribute.Model.Attributes.Keys)
                {
                    if (string.Compare(s, role, true) != 0)
                    {
                        continue;
                    }

                    // Calling ToString on the metadata value lets entries that are not strings be
                    // matched by their text.
                    String[] values = attribute.Model.Attributes[s].ToString().Split(';');
                    foreach (string val in values)
                    {
                        if (string.Compare(val, value, true) == 0)
                        {
                            return attribute;
                        }
                    }
                }
            }

            foreach (string s in info.AttributePairs.Keys)
            {
                if (string.Compare(s, role, true) != 0)
                {
                    continue;
                }

                // Here the pair itself is split, so the match depends on the attribute's ToString
                // text, and the pair keyed by role is returned.
                String[] values = info.AttributePairs[s].ToString().Split(';');
                foreach(string val in values)
                {
                    if (string.Compare(val, value, true) == 0)
                    {
                        return info.AttributePairs[s];
                    }
                }
            }

            // A dotted value reaches this stage only after the whole string has failed the first
            // two stages. Each segment is then resolved on the entity held by the previous
            // segment's Value. For "address.street", address is found on info, its Value must be
            // an IDataDrivenInfo, and street is looked up on that entity; the last attribute found
            // is returned.
            if (value.IndexOf('.') != -1)
            {
                IDataDrivenAttribute attribute = null;
                IDataDrivenInfo infoAttribute = info;
                String[] values = value.Split('.');
                for (int i = 0; i < values.Length; i++)
                {
                    if (infoAttribute == null)
                    {
                        return null;
                    }
                    attribute = GetAttributeByRole(role, values[i], infoAttribute);
                    // A segment that is not found returns null here, which ends the walk with null.
                    if (attribute == null)
                    {
                        return null;
                    }
                    // A Value that is not an IDataDrivenInfo leaves infoAttribute null. That ends
                    // the walk with null on the next segment, but not after the last segment.
                    infoAttribute = attribute.Value as IDataDrivenInfo;
                }
                return attribute;
            }
            return null;
        }

        /// <summary>
        /// Works like the first stage only, applied to the case model's attribute models, with no
        /// AttributePairs or path lookup. A dotted value therefore matches only if it appears
        /// literally in the metadata.
        /// </summary>
        protected IDataDrivenAttributeModel GetAttributeByRole(String role, string value, DataDriven.Case.IDataDrivenCaseModel model)
        {
            foreach (IDataDrivenAttributeModel attribute in model.AttributeModels)
            {
                foreach (string s in attribute.Attributes.Keys)
                {
                    if (string.Compare(s, role, true) != 0)
                    {
                        continue;
                    }

                    String[] values = attribute.Attributes[s].ToString().Split(';');
                    foreach (string val in values)
                    {
                        if (string.Compare(val, value, true) == 0)
                        {
                            return attribute;
                        }
                    }
                }
            }
            return null;
        }
    }
}
