/*
 * Adapts a Property to a virtual tree list. Its child properties and its property values are
 * exposed as tracked binding lists built from the wrapped item's own collections. Any change in
 * either list is raised as a property-change notification. The tree reads and writes only the
 * PropertyDisplayName column, and children are taken from the child property list.
 */
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using static DevExpress.XtraTreeList.TreeList;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraTreeList;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Wraps a Property in order to support editing within a tree list.
    /// </summary>
    public class UIPropertyTreeData : UIProperty, IVirtualTreeListData
    {
        #region Private Fields
        private BindingList<UIPropertyValueTreeData> _propertyValues;
        private BindingList<UIPropertyTreeData> _childProperties;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UIPropertyTreeData"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public UIPropertyTreeData(Property inner)
            : base(inner)
        {
        }
        #endregion
        #region Behavior Overrides

        /// <summary>
        /// Child properties are built before property values on purpose, because each
        /// UIPropertyValueTreeData looks up this object's Properties by PropertyID while it is
        /// being constructed. Swapping the order would leave that lookup without data.
        /// </summary>
        protected override void OnDecorate(Property inner)
        {
            _childProperties = new DecoratedItemTrackingList<Property, UIPropertyTreeData>(inner.Properties, prop => new UIPropertyTreeData(prop));
            // List changes are forwarded as property-change notifications so that bindings on this
            // object refresh.
            _childProperties.ListChanged += (s, e) => NotifyPropertyChanged("Properties");
            // Each value receives this object as its owning property, and that link is how nested
            // values find their child properties.
            _propertyValues = new DecoratedItemTrackingList<PropertyValue, UIPropertyValueTreeData>(inner.PropertyValues, pv => new UIPropertyValueTreeData(this, pv));
            _propertyValues.ListChanged += (s, e) => NotifyPropertyChanged("PropertyValues");
        }

        #endregion

        #region Public Properties

        public BindingList<UIPropertyTreeData> Properties
        {
            get { return _childProperties; }
        }

        public BindingList<UIPropertyValueTreeData> PropertyValues
        {
            get { return _propertyValues; }
        }
        #endregion

        #region IVirtualTreeListData Members

        void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            // Only the display name column is filled; for any other column the cell data is left
            // unset.
            if (info.Column.FieldName == "PropertyDisplayName")
                info.CellData = this.Inner.PropertyDisplayName;
        }

        void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Children are the child properties, not the property values.
            info.Children = _childProperties;
        }

        void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Only edits of the displayed PropertyDisplayName column are written back.
            if (info.Column.FieldName == "PropertyDisplayName")
                Inner.PropertyDisplayName = info.NewCellData as string;
        }

        #endregion
    }
}
