/*
 * Supplies the property-grid editor for the template list. It opens a modal picker from the
 * separately loaded VelraFens editor and turns the chosen precedents into TemplateAttribute
 * entries. If the editor cannot be loaded or the user cancels, the current value is kept.
 * EditValue then returns a single template or the whole collection, depending on the type of the
 * property being edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.VelraFens.Models;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors
{
    /// <summary>
    /// Design-time picker for the template list; it loads the VelraFens UI editor by type name at
    /// run time, so the editor assembly has to be resolvable when the picker opens.
    /// </summary>
    public class VelraFensSelectorTypeEditor : UITypeEditor
    {
        private int workFlowInstanceId = 0;
        private const string VELRAFENS_UI = "CMS.Ui.VelraFens.VelraFensDocumentEditor, VelraFensUiLibrary";

        /// <summary>
        /// The editor is modal only when a real component instance is being edited; otherwise the
        /// base style applies.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the original value when there is no context, instance or provider, or when
        /// nothing new was selected.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null ||
                context.Instance == null ||
                provider == null)
            {
                return value;
            }

            TemplateAttributeCollection collection = (this.SelectFromLibrary(value as TemplateAttributeCollection) as TemplateAttributeCollection);
            if (collection == null)
            {
                return value;
            }
            // A property of type TemplateAttribute takes the choice only when exactly one template
            // was picked. A collection property takes the whole result, and any other property
            // type keeps its value.
            if (context.PropertyDescriptor.PropertyType == typeof(TemplateAttribute) &&
                collection.Templates.Length == 1)
            {
                return collection.Templates[0];
            }

            if (context.PropertyDescriptor.PropertyType == typeof(TemplateAttributeCollection))
            {
                return collection;
            }

            return value;

        }

        public void SetWorkFlowId(int id)
        {
            this.workFlowInstanceId = id;
        }

        private object SelectFromLibrary(TemplateAttributeCollection currentTemplates)
        {
            // Type.GetType returns null when the assembly cannot be found; the null check below
            // handles that.
            Type type = Type.GetType(VELRAFENS_UI);
            IActivityAttributeEditorForVelraFens velraFensEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditorForVelraFens;

            // Reached when the type is missing or does not implement the VelraFens editor
            // interface; the current selection is returned unchanged.
            if (velraFensEditor == null)
            {
                CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", VELRAFENS_UI));
                return currentTemplates;
            }

            List<Int32> selectedTemplates = new List<Int32>();
            if (null != currentTemplates)
            {
                foreach (TemplateAttribute velraFen in currentTemplates.Templates)
                {
                    selectedTemplates.Add(velraFen.TemplateID);
                }
            }

            object selectedVelraFens = null;
            object objId = null;
            // Invoke is given a null object ID and fills selectedVelraFens by reference. A false
            // result means the selection was cancelled or failed, and the current templates are
            // kept.
            Boolean result = velraFensEditor.Invoke(objId, ref selectedVelraFens);
            if (false == result)
            {
                return currentTemplates;
            }

            // Each chosen precedent becomes a TemplateAttribute named by its FormName, and they
            // are kept in the order the editor returned them.
            List<VelraFensPrecedent> doclist = selectedVelraFens as List<VelraFensPrecedent>;
            List<TemplateAttribute> templates = new List<TemplateAttribute>();
            foreach (var f in doclist)
            {
                TemplateAttribute newTempate = new TemplateAttribute();
                newTempate.TemplateName = f.FormName;
                templates.Add(newTempate);

            }

            TemplateAttributeCollection templateCollection = new TemplateAttributeCollection();
            templateCollection.Templates = templates.ToArray();
            return templateCollection;
        }

    }
}
