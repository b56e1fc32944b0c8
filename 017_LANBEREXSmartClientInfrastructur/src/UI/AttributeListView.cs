/*
 * Grid list of SecurityAttributeEntry items with one read-only Name column sorted ascending. The
 * caller supplies the list through Attributes, and OnLoad binds it to the binding source.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.SmartClient.Infrastructure.Module.UI
{
    public partial class AttributeListView : ItemListView 
    {
        private IList<SecurityAttributeEntry> _attributes;
        
        public List<SecurityAttributeEntry> Attributes
        {
            // Returns a copy, so changes to the returned list do not reach the grid; ToList throws
            // if the list was never set.
            get { return _attributes.ToList(); }
            set { this._attributes = value; }
        }
        public AttributeListView()
            : base()
        {
            InitializeComponent();
            this.ItemXtraGridView = this.attributeGridView;
            this.ItemXtraGridView.OptionsNavigation.UseTabKey = true;
            this.ResultSummaryVisible = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only a list assigned before load is bound here; setting Attributes later does not
            // rebind the grid.
            this.itemBindingSource.DataSource = this._attributes;
            attributeGridView.RefreshData();
        }
        
        private Boolean _disposed;
        protected override void Dispose(Boolean disposing)
        {
            // A second Dispose call returns at once instead of disposing the components again.
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
