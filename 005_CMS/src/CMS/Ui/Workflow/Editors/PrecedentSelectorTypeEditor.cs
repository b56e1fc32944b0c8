/*
 * Lets the property grid pick one or more document library templates for an activity property.
 * EditValue hands the current TemplateAttributeCollection to SelectFromLibrary. SelectFromLibrary
 * opens the library form with the IDs of the templates already chosen and turns the returned
 * IDocumentInfo list into a new collection. The result is then shaped to the property's type: a
 * single TemplateAttribute or the whole collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Doc;

namespace CMS.Ui.Workflow.Editors
{
    public class PrecedentSelectorTypeEditor : UITypeEditor
    {
        private const string LIBRARY_UI = "CMS.Ui.Workflow.Editors.Forms.DocumentLibraryAttributeEditor, IxvoTor";

        public PrecedentSelectorTypeEditor() { }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            TemplateAttributeCollection currentTemplates = value as TemplateAttributeCollection;
            // When the form cannot be loaded or is dismissed, SelectFromLibrary returns
            // currentTemplates, so the old selection comes back.
            TemplateAttributeCollection newTemplates = SelectFromLibrary(currentTemplates) as TemplateAttributeCollection;

            // A TemplateAttribute property accepts the pick only when exactly one template was
            // chosen. With two chosen, for example, this branch is skipped and the old value is
            // kept.
            if (context.PropertyDescriptor.PropertyType == typeof(TemplateAttribute)
                && newTemplates != null
                && newTemplates.Templates.Length == 1)
            {
                return newTemplates.Templates[0];
            }
            else if (context.PropertyDescriptor.PropertyType == typeof(TemplateAttributeCollection))
            {
                // A collection property takes the result as it is. When value was not a collection
                // and the form fails or is dismissed, that result is null.
                return newTemplates;
            }

            // Any other property type keeps its value.
            return value;
        }

        private object SelectFromLibrary(TemplateAttributeCollection currentTemplates)
        {
            Type type = Type.GetType(LIBRARY_UI);
            IActivityAttributeEditor editor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

            if (editor == null)
            {
                CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", LIBRARY_UI));
                return currentTemplates;
            }

            // Only TemplateID values are sent, so the form identifies existing picks by ID. A null
            // collection sends an empty list.
            List<int> _currentTemplates = new List<int>();
            if (currentTemplates != null)
            {
                foreach (TemplateAttribute t in currentTemplates.Templates)
                {
                    _currentTemplates.Add(t.TemplateID);
                }
            }

            object _value = null;
            if (!editor.Invoke(new object[] { _currentTemplates }, ref _value)) {
                return currentTemplates;
            }

            // The form returns documents, and each becomes a TemplateAttribute carrying its ID and
            // Name in the order given.
            List<IDocumentInfo> newTemplates = _value as List<IDocumentInfo>;

            List<TemplateAttribute> _newTemplates = new List<TemplateAttribute>();
            foreach (IDocumentInfo doc in newTemplates)
            {
                TemplateAttribute d = new TemplateAttribute();
                d.TemplateID = doc.ID;
                d.TemplateName = doc.Name;

                _newTemplates.Add(d);
            }

            TemplateAttributeCollection t1 = new TemplateAttributeCollection();
            t1.Templates = _newTemplates.ToArray();

            return t1;
        }
    }
}
