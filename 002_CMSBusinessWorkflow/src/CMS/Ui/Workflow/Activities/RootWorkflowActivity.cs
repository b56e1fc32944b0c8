/*
 * Root sequential workflow activity that logs faults and controls which of its properties a
 * property grid shows. Most ICustomTypeDescriptor members forward to TypeDescriptor with
 * noCustomTypeDesc set to true, which returns default metadata instead of calling back into this
 * class and recursing. Both GetProperties overloads send their results through FilterProperties.
 * The Designer attribute attaches RootWorkflowActivityDesigner as the root designer.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using static CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Root activity of a sequential workflow; exposes only the activity and condition properties.
    /// </summary>
    [Designer(typeof(RootWorkflowActivityDesigner), typeof(IRootDesigner))]
    public class RootWorkflowActivity : SequentialWorkflowActivity, ICustomTypeDescriptor
    {
        #region Constructor

        public RootWorkflowActivity()
        {
        }

        #endregion Constructor

        protected override ActivityExecutionStatus HandleFault(ActivityExecutionContext executionContext, Exception exception)
        {
            // The exception is logged before the base class handles it, and the status from the
            // base class is returned unchanged.
            Logger.Error(exception);
            return base.HandleFault(executionContext, exception);
        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            // Passing true makes TypeDescriptor skip this custom descriptor and return the default
            // attributes.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(this, attributes, true);
            // The attribute filter runs first, then the category filter removes the rest.
            return FilterProperties(all);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(this, true);
            return FilterProperties(all);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every property descriptor is bound to the activity itself, so edits apply directly
            // to this instance.
            return this;
        }

        #endregion

        // Keeps only browsable properties of the "Activity" and "Conditions" categories
        private static PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection all)
        {
            // Passing null creates an empty collection that is filled below.
            PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor descriptor in all)
            {
                // Category names are compared exactly and case-sensitively, and a browsable
                // property in any other category is dropped.
                if ((descriptor.Category == "Activity" || descriptor.Category == "Conditions") && descriptor.IsBrowsable)
                {
                    // Each kept descriptor is wrapped in an ActivityPropertyDescriptor together
                    // with its display name.
                    filtered.Add(new ActivityPropertyDescriptor(descriptor, descriptor.DisplayName));
                }
            }
            return filtered;
        }
    }
}
