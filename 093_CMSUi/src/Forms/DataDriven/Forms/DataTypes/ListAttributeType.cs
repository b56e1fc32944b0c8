/*
 * Describes a drop-down list field stored as a string of size "1000" and rendered by the combo
 * renderer. Its element list is read from the edit form's drop-down values text box at each
 * access. The edit form also supplies the datasource property item, which goes ahead of the base
 * property list.
 */
using CMS.Ui.DataDriven.Render;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class ListAttributeType : AAttributeType
    {
        /// <summary>
        /// The owning edit form is the source of the element values and is passed on to
        /// HasDatasourceProperty.
        /// </summary>
        private FieldEditForm form { get; }

        public ListAttributeType(FieldEditForm form) : base("List")
        {
            this.form = form;
        }

        public override String SqlSize
        {
            get
            {
                return "1000";
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.ComboTypeRenderer";
            }
        }

        public override Dictionary<String, string> UiClassAttributes
        {
            get
            {
                Dictionary<String, string> attr = base.UiClassAttributes;
                // Reads the form's current text box content on every access, so later edits there
                // are reflected without re-creating this type.
                attr["elements"] = form.DropDownValuesTextBoxValues;
                // Both the key and the value are constants defined on ComboTypeRenderer, so the
                // key name stays in step with the renderer.
                attr[ComboTypeRenderer.DROPDOWN_STYLE_HIDE] = ComboTypeRenderer.DROPDOWN_STYLE_DROPDOWN;
                return attr;
            }
        }

        public override bool ShowElementListEditPanels
        {
            get
            {
                return true;
            }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                // List-specific items come first, then a separator, then the full base list.
                List<APropertyListItem> proplist = new List<APropertyListItem>()
                {
                    new CanEditProperty(),
                    new HasDatasourceProperty(form),
                    new SeparatorPropertyItem()
                };
                proplist.AddRange(base.Properties);

                return proplist;
            }
        }
    }
}
