/*
 * Settings page for property definitions that is also committable. It loads properties for an
 * optional PropertyType, shows them as a binding list of tree rows, and takes data type lookups.
 */
using System.ComponentModel;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Interface for tag editing view.
    /// </summary>
    public interface IPropertyEditView : ISettingsItemView, ICommitableView
    {
        void LoadProperties(PropertyType? propertyType);
        void UpdateProperties(BindingList<UIPropertyTreeData> properties);
        void OnUpdateLookUp(IList<PropertyDataTypeInfo> dataTypes);
    }
}
