/*
 * Wraps another property descriptor so a property can appear under a different label, while value
 * access, reset, serialization checks and type information all pass straight through to the
 * wrapped descriptor.
 */
using System;
using System.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
	public class ActivityPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Target of every delegated call; it must be non-null, since no member checks it before
        /// use.
        /// </summary>
        private PropertyDescriptor propertyDescriptor = null;
        private string displayName = String.Empty;

        /// <summary>
        /// Passing the wrapped descriptor to the base copies its name and attributes, so only
        /// DisplayName differs; the activity's GetProperties builds these wrappers with generated
        /// labels.
        /// </summary>
        public ActivityPropertyDescriptor(PropertyDescriptor propertyDescriptor, string displayName)
            : base(propertyDescriptor)
        {
            this.propertyDescriptor = propertyDescriptor;
            this.displayName = displayName;
        }

        /// <summary>
        /// Returns the label given at construction instead of the wrapped descriptor's own.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public override bool CanResetValue(object component)
        {
            return propertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return propertyDescriptor.ComponentType; }
        }

        public override object GetValue(object component)
        {
            return propertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return propertyDescriptor.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return propertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            propertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            propertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return propertyDescriptor.ShouldSerializeValue(component);
        }
    }
}
