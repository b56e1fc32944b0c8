/*
 * Adapts a PropertyValue to a virtual tree list as a child of a UIPropertyTreeData. Nested values
 * become a tracked binding list, and each nested value is paired with the child property of the
 * owner that has the same PropertyID. The constructor builds that list once _property is set.
 * Later decorate calls rebuild it, and edits to the Name and Value columns are written straight
 * back to the wrapped value.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class UIPropertyValueTreeData : UIPropertyValue, IVirtualTreeListData
    {
        #region Private Fields

        /// <summary>
        /// Guards OnDecorate so that a call arriving before the constructor body has run DoDecorate
        /// does nothing; DoDecorate needs _property, which is only assigned in the constructor.
        /// </summary>
        private bool hasDecorated = false;
        private BindingList<UIPropertyValueTreeData> _propertyValues;
        private readonly UIPropertyTreeData _property;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UIPropertyValueTreeData"/> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="inner">The inner.</param>
        public UIPropertyValueTreeData(UIPropertyTreeData property, PropertyValue inner)
            : base(property, inner)
        {
            _property = property;
            DoDecorate();
        }

        protected override void OnDecorate(PropertyValue inner)
        {
            // Once the first decoration has happened, each later call rebuilds the nested list
            // from the current inner values.
            if (hasDecorated)
            {
                DoDecorate();
            }
        }

        void DoDecorate()
        {
            // ToDictionary throws if two child properties share a PropertyID, and the indexer
            // below throws if a nested value names a PropertyID the owner has no child property
            // for.
            var childProps = Property.Properties.ToDictionary(cp => cp.PropertyID);
            _propertyValues = new DecoratedItemTrackingList<PropertyValue, UIPropertyValueTreeData>(Inner.PropertyValues, cpv => new UIPropertyValueTreeData(childProps[cpv.PropertyID], cpv));
            // List changes are forwarded as property-change notifications, as in
            // UIPropertyTreeData.
            _propertyValues.ListChanged += (s, e) => NotifyPropertyChanged("PropertyValues");
            hasDecorated = true;
        }

        public UIPropertyTreeData Property
        {
            get { return _property; }
        }

        /// <summary>
        /// Gets the name value in this property. This may be blank
        /// </summary>
        /// <value>The property value.</value>
        public override string Name
        {
            get
            {
                return Inner.Name;
            }
        }

        /// <summary>
        /// Gets the underlying value of this property value.
        /// </summary>
        /// <value>The property value.</value>
        public override object Value
        {
            // Returns the unwrapped content, whereas the tree's Value cell shows the wrapped
            // Inner.Value itself.
            get { return Inner.Value.Value; }
        }

        public BindingList<UIPropertyValueTreeData> PropertyValues
        {
            get { return _propertyValues; }
        }

        #region IVirtualTreeListData Members

        void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            if (info.Column.FieldName == "Name")
            {
                info.CellData = Inner.Name;
            }
            else if (info.Column.FieldName == "Value")
            {
                info.CellData = Inner.Value;
            }
        }

        void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Children are the nested values whose properties come from the owner's child
            // properties.
            info.Children = _propertyValues;
        }

        void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            if (info.Column.FieldName == "Name")
            {
                Inner.Name = info.NewCellData as string;
            }
            else if(info.Column.FieldName == "Value")
            {
                // Grid input is wrapped with SqlVariant.Wrap before being stored, which mirrors
                // the unwrapping done by the Value getter.
                Inner.Value = SqlVariant.Wrap(info.NewCellData);
            }
        }

        #endregion
    }
}
