/*
 * Describes a multi-row table field that stores through the one-to-many factory and renders as a
 * list view of another model. The model comes from the edit form's current selection, read at
 * every access, so the SQL and UI attribute dictionaries always reflect the latest pick. The field
 * is valid only once a model is selected, and its heights are fixed instead of read from
 * configuration.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class CollectionAttributeType : AAttributeType
    {
        /// <summary>
        /// The owning edit form supplies the current attribute's SQL name and the selected model ID
        /// each time a property is read.
        /// </summary>
        private FieldEditForm form { get; }

        public CollectionAttributeType(FieldEditForm form) : base("Table")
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

        public override String SqlName
        {
            get
            {
                // Adds the fk_ prefix only when it is missing. For example, "orders" becomes
                // "fk_orders", while "fk_orders" stays the same and does not become
                // "fk_fk_orders".
                return form.Attribute.SqlName.StartsWith("fk_") ? form.Attribute.SqlName
                    : "fk_" + form.Attribute.SqlName;
            }
        }

        public override Dictionary<string, string> SqlClassAttributes
        {
            get
            {
                // The same selected model ID is passed to both the persistence factory here and
                // the renderer in UiClassAttributes.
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
                return "CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary";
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

        public override bool Validated
        {
            get
            {
                // Blocks validation until the form has a non-empty model selection.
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

        /// <summary>
        /// Fixed values that replace the configured minimum and default; ValidateHeight therefore
        /// rejects anything below 120.
        /// </summary>
        public override int MinHeight
        {
            get
            {
                return 120;
            }
        }

        public override int DefaultHeight
        {
            get
            {
                return 160;
            }
        }
    }
}
