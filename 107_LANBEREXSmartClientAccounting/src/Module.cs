/*
 * Sets up the accounting module for a Composite UI Application Block host, which injects the root
 * work item and then calls AddServices followed by Load. The constructor stores that work item and
 * builds the AutoMapper maps between allocation-target types. AddServices sets the default
 * accounting number format and registers each accounting permission with the permissions registry
 * service taken from the root work item. Load sets a DevExpress editor timing value and then
 * starts the module's controller in a new child work item. The stored root work item is the only
 * state the methods share, and both later calls rely on it.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using System.Reflection;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting
{
    /// <summary>
    /// Smart Client module for the Accounting portion of the IxmeVex application
    /// </summary>
    public class Module : ModuleInit
    {
        // Fields
        private WorkItem _rootWorkItem;

        // Methods
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            // Kept so that AddServices can get the permissions registry service and Load can add
            // the module's child work item under the root.
            _rootWorkItem = rootWorkItem;

            // The static Mapper holds one process-wide configuration, so these two maps are what
            // any code calling the static Mapper sees once the module has been built.
            AutoMapper.Mapper.Initialize(cfg =>
            {
                cfg.CreateMap<AllocationTarget, BankFeedAllocationTarget>();
                cfg.CreateMap<FormattedAllocationTarget, UIBankFeedAllocationTarget>();
            });

        }

        /// <summary>
        /// The host calls this before Load, so the number format and permissions are in place
        /// before ModuleController runs.
        /// </summary>
        public override void AddServices()
        {
            base.AddServices();
            // The default is static and so shared by the whole process. Setting it here, before
            // Load, means views opened by the controller already use it.
            AccountingNumberFormatter.DefaultFormatSpecifier = "c2;DR;CR";
            // Runs after base.AddServices so that any services the base class adds are already
            // registered.
            RegisterPermissions();
        }

        /// <summary>
        /// Every registration follows one pattern: the same key string is passed to EnumUtils with
        /// PermissionNames to look up the display name and description, together with the
        /// permission class that the entry represents.
        /// </summary>
        private void RegisterPermissions()
        {
            // The service must already be in the root work item's services when AddServices runs,
            // because every registration below goes through this one reference.
            IPermissionsRegistryService permissionsRegistryService = _rootWorkItem.Services.Get<IPermissionsRegistryService>();

            // This entry sets no ConfigView. ManageJournals and InvestmentPosting also leave it
            // unset, while every other entry names a configuration view type.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.GeneralAccounting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.GeneralAccounting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.GeneralAccounting"), typeof(AccountingPermission)));

            // The object initializer sets ConfigView after the constructor has run, pairing this
            // permission with its own configuration view type.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.AccountingConfig", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.AccountingConfig"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.AccountingConfig"), typeof(AccountingConfigPermission))
            {

                ConfigView = typeof(AccountingConfigPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.AccountingGeneral", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.AccountingGeneral"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.AccountingGeneral"), typeof(AccountingGeneralPermission))
            {

                ConfigView = typeof(AccountingGeneralPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.ManageJournals", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.ManageJournals"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.ManageJournals"), typeof(NamedAccountingPermission)));
            // PostingPermission and PostingPermissionConfigView are shared by several keys
            // (PostingPermission, TrustPosting and OfficePosting). Each key therefore stays a
            // separate entry with its own name and description, but all of them use the same
            // permission class and view.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.PostingPermission", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.PostingPermission"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.PostingPermission"), typeof(PostingPermission))
            {

                ConfigView = typeof(PostingPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.TrustPosting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.TrustPosting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.TrustPosting"), typeof(PostingPermission))
            {

                ConfigView = typeof(PostingPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.OfficePosting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.OfficePosting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.OfficePosting"), typeof(PostingPermission))
            {

                ConfigView = typeof(PostingPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.OfficePosting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.OfficePosting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.OfficePosting"), typeof(PostingPermission))
            {

                ConfigView = typeof(PostingPermissionConfigView)
            });

            // This entry also uses PostingPermission but sets no ConfigView, unlike the other
            // posting keys.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.InvestmentPosting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.InvestmentPosting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.InvestmentPosting"), typeof(PostingPermission)));
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.Invoicing", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.Invoicing"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.Invoicing"), typeof(InvoicingPermission))
            {

                ConfigView = typeof(InvoicingPermissionConfigView)
            });

            // The work item entry, cheque requisition and lodgement permissions each pair their
            // own permission class with their own configuration view.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.WorkItemEntry", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.WorkItemEntry"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.WorkItemEntry"), typeof(WorkItemEntryPermission))
            {
                ConfigView = typeof(WorkItemEntryPermissionConfigView)
            });
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.ChequeRequisition", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.ChequeRequisition"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.ChequeRequisition"), typeof(ChequeRequisitionPermission))
            {
                ConfigView = typeof(ChequeRequisitionPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.Lodgement", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.Lodgement"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.Lodgement"), typeof(LodgementPermission))
            {
                ConfigView = typeof(LodgementPermissionConfigView)
            });

            // The key and the display lookups use the spelling "AnticipateDisbursement", while the
            // class and view types use "Anticipated". The key string is what EnumUtils looks up.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.AnticipateDisbursement", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.AnticipateDisbursement"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.AnticipateDisbursement"), typeof(AnticipatedDisbursementPermission))
            {
                ConfigView = typeof(AnticipatedDisbursementConfigView)
            });


            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.TrustAccounting", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.TrustAccounting"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.TrustAccounting"), typeof(TrustAccountingPermission))
            {
                ConfigView = typeof(TrustAccountingPermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.SecurityTemplate", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.SecurityTemplate"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.SecurityTemplate"), typeof(SecurityTemplatePermission))
            {
                ConfigView = typeof(SecurityTemplatePermissionConfigView)
            });

            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.BillingPlan", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.BillingPlan"), EnumUtils.GetDescription<PermissionNames>("P:Accounting.BillingPlan"), typeof(BillingPlanPermission))
            {
                ConfigView = typeof(BillingPlanPermissionConfigView)
            });

            // This key has no "Accounting." segment, unlike the others, so lookups for it must use
            // "P:Approvals" exactly.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Approvals", EnumUtils.GetDisplayName<PermissionNames>("P:Approvals"),
                                    EnumUtils.GetDescription<PermissionNames>("P:Approvals"), typeof(ApprovalsPermission))
            {
                ConfigView = typeof(ApprovalsPermissionConfigView)
            });

            // Last registration. The order of calls here is the order in which entries reach the
            // registry service.
            permissionsRegistryService.RegisterPermission(new UIPermissionInfo("P:Accounting.Suppliers", EnumUtils.GetDisplayName<PermissionNames>("P:Accounting.Suppliers"),
                        EnumUtils.GetDescription<PermissionNames>("P:Accounting.Suppliers"), typeof(SuppliersPermission))
            {
                ConfigView = typeof(SuppliersPermissionConfigView)
            });



        }

        /// <summary>
        /// The host calls this after AddServices, so the permissions and format set above already
        /// exist when the controller starts.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // This is a static DevExpress setting, in milliseconds, shared by every repository
            // item in the process, so it also changes editors created by other modules.
            DevExpress.XtraEditors.Repository.RepositoryItem.EditValueChangedFiringDelay = 250;

            // AddNew creates the ControlledWorkItem as a child of the root and builds its
            // ModuleController. Run is called last, after the editor delay is set, so views the
            // controller opens pick up that value.
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller.Run();
        }
    }
}
