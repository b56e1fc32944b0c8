using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace CMS.Ui.Workflow.Designer
{
    /// <summary>
    /// The design surface's property value UI service: keeps the handlers that give a property's
    /// UI items and raises PropertyUIValueItemsChanged when they change, which WorkflowLoader
    /// takes as a change of the workflow.
    /// </summary>
    public class PropertyValueUIService : IPropertyValueUIService
    {
        private PropertyValueUIHandler handlers = null;

        public event EventHandler PropertyUIValueItemsChanged;

        public void AddPropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            handlers += newHandler;
        }

        public void RemovePropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            handlers -= newHandler;
        }

        public PropertyValueUIItem[] GetPropertyUIValueItems(ITypeDescriptorContext context, PropertyDescriptor propDesc)
        {
            ArrayList items = new ArrayList();
            if (handlers != null)
            {
                handlers(context, propDesc, items);
            }
            return (PropertyValueUIItem[])items.ToArray(typeof(PropertyValueUIItem));
        }

        public void NotifyPropertyValueUIItemsChanged()
        {
            if (PropertyUIValueItemsChanged != null)
            {
                PropertyUIValueItemsChanged(this, EventArgs.Empty);
            }
        }
    }
}
