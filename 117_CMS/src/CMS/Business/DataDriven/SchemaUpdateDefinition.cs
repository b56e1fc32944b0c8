/*
 * Describes one field to add to a data-driven model schema: the model and field names, the SQL
 * column name and size, the SQL and UI handler classes, replacement tags and extra attributes. The
 * base constructor derives the field role, SQL name, default field attributes and a single
 * replacement tag from the field name. Each builder subclass then sets the UI renderer and SQL
 * type factory for one kind of field, and may change the size or the replacements. ReadOnly and
 * LabelTitle write into UiClass's attributes, so they take effect only once UiClass is set, which
 * the builders do in their constructors.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class SchemaUpdateDefinition
    {
        /// <summary>
        /// Write-only. It stores the flag as text, "True" or "False", under readonly, creating the
        /// attribute dictionary if needed, and does nothing while UiClass is null.
        /// </summary>
        public bool ReadOnly
        {
            set {
                if (UiClass != null) {
                    if (UiClass.Attributes == null)
                        UiClass.Attributes = new Dictionary<string, string>();
                    this.UiClass.Attributes["readonly"] = value.ToString();
                }
            }
        }

        public bool Verify
        {
            get { return this.verify; }
            set
            {
                this.verify = value;
            }
        }

        private bool verify = false;

        /// <summary>
        /// Same pattern as ReadOnly, storing the text under label.title; a null value is stored as
        /// it is.
        /// </summary>
        public string LabelTitle
        {
            set {
                if (UiClass != null) {
                    if (UiClass.Attributes == null)
                        UiClass.Attributes = new Dictionary<string, string>();
                    this.UiClass.Attributes["label.title"] = value;
                }
            }
        }

        /// <summary>
        /// Falls back to FieldRole when FieldName is null; for example, model Case with field Due
        /// Date gives "Case Due Date".
        /// </summary>
        public override string ToString()
        {
            return ModelName + " " + (FieldName ?? FieldRole);
        }

        public string ModelName
        {
            get;
            set;
        }

        public string FieldRole
        {
            get;
            set;
        }

        public string FieldName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public SchemaFormatter Formatter
        {
            get;
            set;
        }

        public Dictionary<string, string> FieldAttributes
        {
            get;
            set;
        }

        public SchemaClass SqlClass
        {
            get;
            set;
        }

        public SchemaClass UiClass
        {
            get;
            set;
        }

        public List<SchemaReplacement> Replacements
        {
            get;
            set;
        }

        public string SqlSize
        {
            get;
            set;
        }

        public string SqlName 
        {
            get;
            set;
        }

        public bool MakeVisible
        {
            get;
            set;
        }

        public string AddToAttributeGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves every property null and Verify false, for callers that fill in the definition
        /// themselves.
        /// </summary>
        public SchemaUpdateDefinition () {
        }
        /// <summary>
        /// fieldName must not be null, since Replace is called on it.
        /// </summary>
        public SchemaUpdateDefinition(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false) {
            this.ModelName = modelName;
            // Every field built this way is marked as a replacement and as reportable;
            // summarydisplay is added only when requested.
            this.FieldAttributes = new Dictionary<string, string> {
                {"replacement", "true"},
                {"reportable", "true"}
            };
            if (summaryDisplay) {
                this.FieldAttributes.Add("summarydisplay", "true");
            }
            this.FieldName = fieldName;
            // Example: "Due Date" gives role and SQL name "duedate". The replacement tag is
            // "DueDate", or tagName with its spaces removed when one is given.
            this.FieldRole = this.SqlName = fieldName.Replace(" ", "").ToLower();
            Replacements = new List<SchemaReplacement> {
                new SchemaReplacement(string.IsNullOrEmpty(tagName)==true?fieldName.Replace(" ", ""):tagName.Replace(" ", ""))
            };            
        }
    }

    /// <summary>
    /// Two reserved string values, each beginning with a double underscore.
    /// </summary>
    public class SchemaUpdateConsts
    {
        public const string AllCases = "__ALLCASES";
        public const string FirstAttributeGroup = "__FIRSTGROUP";
    }

    /// <summary>
    /// Boolean field shown as a yes/no drop-down. The SQL factory string names its assembly after
    /// the comma, while the UI renderer string does not.
    /// </summary>
    [Serializable]
    public class YesNoDropDownDefinitionBuilder : SchemaUpdateDefinition
    {
        public YesNoDropDownDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.YesNoTypeRenderer") {
                Attributes = new Dictionary<string, string>{
                    {"format", "[1:Yes][0:]"}
                }
            };

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.BoolSqlTypeFactory,CMSDataDrivenServerLibrary");
            SqlName = fieldName.Replace(" ", "").ToLower();
            SqlSize = "1";
        }
    }

    /// <summary>
    /// Boolean field shown as a check box, stored through the same bool SQL factory as the yes/no
    /// drop-down, with size 1.
    /// </summary>
    [Serializable]
    public class CheckBoxDefinitionBuilder : SchemaUpdateDefinition
    {
        public CheckBoxDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.CheckBoxTypeRenderer");

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.BoolSqlTypeFactory,CMSDataDrivenServerLibrary");
            SqlSize = "1";
        }
    }

    /// <summary>
    /// User picker field, with SqlSize 1.
    /// </summary>
    [Serializable]
    public class UserComboDefinitionBuilder : SchemaUpdateDefinition
    {
        public UserComboDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.UserComboTypeRenderer");

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.UserSqlTypeFactory,CMSDataDrivenServerLibrary");
            SqlSize = "1";
        }
    }

    /// <summary>
    /// Guid field, with SqlSize 1.
    /// </summary>
    [Serializable]
    public class GuidDefinitionBuilder : SchemaUpdateDefinition
    {
        public GuidDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.GuidTypeRenderer");

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.GuidSqlTypeFactory,CMSDataDrivenServerLibrary");
            SqlSize = "1";
        }
    }

    /// <summary>
    /// Integer field; SqlSize is not set here, so it stays null.
    /// </summary>
    [Serializable]
    public class IntDefinitionBuilder : SchemaUpdateDefinition
    {
        public IntDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.IntTypeRenderer");

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.IntSqlTypeFactory,CMSDataDrivenServerLibrary");            
        }
    }

    [Serializable]
    public class CurrencyDefinitionBuilder : SchemaUpdateDefinition
    {
        public CurrencyDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            // ddkey repeats the base rule for the tag. The base's single replacement is discarded
            // and replaced by two: ddkey plus Text, and ddkey itself, each with its own formatter
            // class. For example, Fee Amount gives FeeAmountText and FeeAmount.
            string ddkey = string.IsNullOrEmpty(tagName) ? fieldName.Replace(" ", "") : tagName.Replace(" ", "");
            
            Replacements = new List<SchemaReplacement>
            {
                new SchemaReplacement(ddkey+"Text") {
                    Attributes = new Dictionary<string, string> {
                        {"class", "CMS.Business.DataDriven.Formatter.CurrencyTextTagFormatter, CMSDataDrivenServerLibrary"}
                    }
                },
                new SchemaReplacement(ddkey) {
                    Attributes = new Dictionary<string, string> {
                        {"class", "CMS.Business.DataDriven.Formatter.CurrencyTagFormatter, CMSDataDrivenServerLibrary"}
                    }
                }
            };
            
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.CurrencyTypeRenderer"){
                Attributes = new Dictionary<string, string>{
                    {"format", "c2"}
                }
            };

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.DecimalSqlTypeFactory,CMSDataDrivenServerLibrary");
            // The size 12.2 is passed as text alongside the decimal SQL factory.
            SqlSize = "12.2";            
        }
    }

    [Serializable]
    public class ComboDefinitionBuilder : SchemaUpdateDefinition
    {
        /// <summary>
        /// elements is stored unchanged as the combo's element list.
        /// </summary>
        public ComboDefinitionBuilder(string modelName, string fieldName, string elements, bool usesDataSource, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            //Ui
            UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.ComboTypeRenderer") {
                Attributes = new Dictionary<string, string> {
                    {"dropdownstyle", "DropDownList"},
                    {"elements", elements}
                }
            };
            // FieldRole is already set because the base constructor runs first, so the data source
            // key is the lower-case, space-free field name.
            if (usesDataSource)
                UiClass.Attributes.Add("datasource", FieldRole);

            //Sql
            SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary");
            // String column of size 250.
            SqlSize = "250";
        }
    }
}
