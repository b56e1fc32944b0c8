/*
 * Describes a one-row table field that stores through the one-to-many factory, like the multi-row
 * table, but renders with the one-to-one renderer. The edit form's selected model feeds both
 * attribute dictionaries and gates validation. Type matching also excludes definitions whose
 * renderer model is "Entity". Heights are not overridden, so the configured defaults apply.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class OneItemCollectionAttributeType : AAttributeType
    {
        /// <summary>
        /// The owning edit form supplies the selected model ID and the attribute's SQL name at each
        /// read.
        /// </summary>
        private FieldEditForm form { get; }

        public OneItemCollectionAttributeType(FieldEditForm form) : base("One Row Table")
        {
            this.form = form;
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary";
            }
        }

        public override Dictionary<string, string> SqlClassAttributes
        {
            get
            {
                return new Dictionary<String, string>()
                {
                    { "model", form.SelectedModelID }
                };
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.OneToOneTypeRenderer,CMSOneToManyRendererLibrary";
            }
        }

        public override Dictionary<String, string> UiClassAttributes
        {
            get
            {
                var attr = base.UiClassAttributes;
                attr["model"] = form.SelectedModelID;
                return attr;
            }
        }

        /// <summary>
        /// This needs a non-null attribute with a non-null UiControl whenever the prefix matches. A
        /// matching renderer whose model attribute equals "Entity" in any letter case returns
        /// false; a missing model key or any other model value returns true. For example, a model
        /// of "ENTITY" gives false and a model of "Order" gives true.
        /// </summary>
        public override bool IsType(String type, IDataDrivenAttributeModel att)
        {
            if (this.UiClass.StartsWith(type))
            {
                if (att.UiControl.Attributes.ContainsKey("model") && String.Compare(att.UiControl.Attributes["model"].ToString(), "Entity", StringComparison.OrdinalIgnoreCase) == 0)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        public override bool Validated
        {
            get
            {
                return !String.IsNullOrEmpty(form.SelectedModelID);
            }
        }

        public override bool ShowModelListPanel
        {
            get
            {
                return true;
            }
        }

        public override String SqlName
        {
            get
            {
                // Adds the fk_ prefix only when it is missing, so "customer" becomes "fk_customer"
                // and "fk_customer" stays unchanged.
                return form.Attribute.SqlName.StartsWith("fk_") ? form.Attribute.SqlName
                    : "fk_" + form.Attribute.SqlName;
            }
        }
    }
}
