/*
 * Declares the view as a CompositeUI smart part and adds the injected AccountingService that the
 * view's other part uses to load and save rate sets and the accounting config.
 */
namespace LANBEREX.SmartClient.Accounting.Views {
    using Microsoft.Practices.ObjectBuilder;
    using LANBEREX.SmartClient.Accounting;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraLayout;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Commands;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Services;
    using Microsoft.Practices.CompositeUI.UIElements;
    using LANBEREX.Accounting.Interface.DataTypes;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.WebService.ServiceContracts;
    
    
    /// <summary>
    /// Billing rate configuration control.
    /// </summary>
    [SmartPartAttribute()]
    public partial class BillingRateConfigView : BaseView, LANBEREX.SmartClient.Infrastructure.Interface.ISettingsItemView, LANBEREX.SmartClient.Infrastructure.Interface.ICommitableView {
        
        /// <summary>
        /// Filled in by the CompositeUI builder when the view is created through a work item;
        /// creating the view with new leaves it unset.
        /// </summary>
        [ServiceDependency()]
        public IAccountingService AccountingService {
            get;
            set;
        }
    }
}
