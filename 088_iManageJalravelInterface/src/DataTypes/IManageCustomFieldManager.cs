/*
 * Maps a custom field name to its value type and flags, using a fixed table of thirty entries.
 * GetFieldByName trims the name and checks the table, then a two-entry fallback list. When nothing
 * matches it returns a blank field rather than null. GetAllFields hands out the whole table. The
 * table is rebuilt on every access, so each caller gets its own copy and cannot alter what later
 * calls see.
 */
using iManage.Jalravel.Interface.Consts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace iManage.Jalravel.Interface.DataTypes
{
    public static class iManageCustomFieldManager
    {
        /// <summary>
        /// These are expression-bodied, so each read builds a new object. Unlike the matching table
        /// entries, these two leave Validated unset.
        /// </summary>
        public static iManageCustomField Custom1 => new iManageCustomField() { Name = CustomFields.Custom1, Type = iManageFieldType.String, NeedParent = false };
        public static iManageCustomField Custom2 => new iManageCustomField() { Name = CustomFields.Custom2, Type = iManageFieldType.String, NeedParent = true };

        /// <summary>
        /// This is expression-bodied too, so every use of _fields constructs all thirty entries
        /// anew, including each lookup in GetFieldByName. Types run String for custom1 to 16,
        /// Decimal for 17 to 20, DateTime for 21 to 24, Boolean for 25 to 28, and String for 29 and
        /// 30. Validated is set only on 1 to 12, 29 and 30, and NeedParent is true only on 2 and
        /// 30.
        /// </summary>
        static List<iManageCustomField> _fields => new List<iManageCustomField>()
        {
            new iManageCustomField() {Name = CustomFields.Custom1, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom2, Type = iManageFieldType.String, Validated = true, NeedParent = true },
            new iManageCustomField() {Name = CustomFields.Custom3, Type = iManageFieldType.String, Validated = true, NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom4, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom5, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom6, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom7, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom8, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom9, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom10, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom11, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom12, Type = iManageFieldType.String, Validated = true, NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom13, Type = iManageFieldType.String , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom14, Type = iManageFieldType.String , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom15, Type = iManageFieldType.String , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom16, Type = iManageFieldType.String , NeedParent = false},

            new iManageCustomField() {Name = CustomFields.Custom17, Type = iManageFieldType.Decimal , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom18, Type = iManageFieldType.Decimal , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom19, Type = iManageFieldType.Decimal , NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom20, Type = iManageFieldType.Decimal , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom21, Type = iManageFieldType.DateTime , NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom22, Type = iManageFieldType.DateTime , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom23, Type = iManageFieldType.DateTime , NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom24, Type = iManageFieldType.DateTime , NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom25, Type = iManageFieldType.Boolean , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom26, Type = iManageFieldType.Boolean , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom27, Type = iManageFieldType.Boolean , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom28, Type = iManageFieldType.Boolean , NeedParent = false},
            new iManageCustomField() {Name = CustomFields.Custom29, Type = iManageFieldType.String , Validated = true, NeedParent = false },
            new iManageCustomField() {Name = CustomFields.Custom30, Type = iManageFieldType.String , Validated = true, NeedParent = true }
        };
        /// <summary>
        /// name must not be null, since TrimEnd is called on it directly. Example: "custom17 "
        /// trims to "custom17", matches the table, and returns a Decimal field with NeedParent
        /// false.
        /// </summary>
        public static iManageCustomField GetFieldByName(string name)
        {
            //Some suppliers add trailing whitespace to the custom field name, so trim it.
            name = name.TrimEnd();

            // The branch is chosen by an exact, case-sensitive match. So "Custom5" fails this
            // check, also fails the fallback check, and ends up with a blank field. Only inside a
            // branch is the comparison case-insensitive.
            if (_fields.Where(f => f.Name == name).Any())
            {
                // Single throws unless exactly one entry matches ignoring case. The table's names
                // differ from each other even ignoring case, so one match is found for any name
                // that passed the exact check.
                return _fields.Where(f => string.Compare(f.Name, name, true) == 0).Single();
            }
            else if (_privateFields.Where(f => f.Name == name).Any())
            {
                return _privateFields.Where(f => string.Compare(f.Name, name, true) == 0).Single();
            }
            else
            {
                // An unknown name gets a freshly constructed field, not null. A miss therefore
                // cannot be detected by a null check; callers must look at the returned field's
                // properties.
                return new iManageCustomField();    
            }
        }

        /// <summary>
        /// Each call returns a newly built list, so adding or removing entries affects only that
        /// caller's copy.
        /// </summary>
        public static List<iManageCustomField> GetAllFields()
        {
            return _fields;
        }
        /// <summary>
        /// Unlike _fields, this is a real static field. It is filled once, when the class is
        /// initialised, from the Custom1 and Custom2 properties, and is not rebuilt afterwards.
        /// </summary>
        private static List<iManageCustomField> _privateFields = new List<iManageCustomField>
        {
            Custom1,Custom2
        };
    }
}
