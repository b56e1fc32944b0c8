/*
 * Search bar for accounts. It holds one UIAccountSearchCriteria, binds the bar's criteria binding
 * source to it and hands that same instance to the base SearchBarView through the SearchCriteria
 * override.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.Accounting;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class AccountSearchBarView : SearchBarView
    {
        private UIAccountSearchCriteria searchCriteria;
        
        #region -  Constructors  -
        public AccountSearchBarView()
        {
            InitializeComponent();

            searchCriteria = new UIAccountSearchCriteria();
            // Replaces the type-only data source set in InitializeComponent with the live object,
            // so bound editors write straight into searchCriteria.
            this.criteriaBindingSource.DataSource = searchCriteria;
        }
        #endregion

        #region -  Override Methods  -
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        #region -  Override Properties  -
        public override LANBEREX.SmartClient.Infrastructure.Interface.SearchCriteria SearchCriteria
        {
            get
            {
                // Returns the same instance each time, so callers read whatever the bound editors
                // last wrote.
                return this.searchCriteria; 
            }
        }
        #endregion

        public event EventHandler<EventArgs> PreviewSearchText;
    }
}
