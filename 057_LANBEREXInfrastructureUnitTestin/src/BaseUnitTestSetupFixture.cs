/*
 * Sets up the objects shared by tests in the BaseUnitTestCollection: a TestIdentityManager, a
 * ManagedContainer holding services, and an OfficeReceiptEventProcessor. The constructor adds the
 * lookup cache service to the container, then creates an EntityTranslatorService, adds it to the
 * container and fills it with translators for security, client, matter, supplier, accounting and
 * approval entities. Most translators are passed through ManagedContainer.BuildUpAndRegister
 * before registration, and the rest are registered as plain new instances. Dispose releases only
 * the container.
 */
using System;
using LANBEREX.Accounting.Library.EntityTranslators;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Library.Unity;
using SelbeRa.Accounting.BusinessLogic.EventProcessors;
using Unity;
using AccountingMatterTranslator = LANBEREX.Accounting.Library.EntityTranslators.AccountingMatterTranslator;
using ChequeRequisitionTranslator = LANBEREX.Accounting.Library.EntityTranslators.ChequeRequisitionTranslator;
using SupplierPropertyValueTranslator = LANBEREX.Accounting.Library.EntityTranslators.SupplierPropertyValueTranslator;

namespace LANBEREX.Infrastructure.UnitTesting
{
    /// <summary>
    ///     Use to load test expensive unit test fixtures that are only required to be set up once in BaseUnitTestTests
    ///     Which is shared between any class that includes the [Collection("BaseUnitTestCollection")] attribute on the class
    /// </summary>
    public class BaseUnitTestSetupFixture : IDisposable
    {
        /// <summary>
        /// The setters are public, so a test can replace any of these three objects, and the change
        /// then reaches every test class that shares this fixture through the collection.
        /// </summary>
        public TestIdentityManager IdentityManager { get; set; }

        public ManagedContainer ManagedContainer { get; set; }

        public OfficeReceiptEventProcessor OfficeReceiptEventProcessor { get; set; }

        /// <summary>
        /// Order is required here: the container must exist before services are added to it and
        /// before PrepareEntityTranslatorService uses it, and the event processor is created last,
        /// once the lookup cache and translator service are both already in the container.
        /// </summary>
        public BaseUnitTestSetupFixture()
        {
            IdentityManager = new TestIdentityManager();
            ManagedContainer = new ManagedContainer();
            // Registers the object exposed by LookUpCacheService.Instance rather than constructing
            // a new cache for this fixture.
            ManagedContainer.Services.Add<ILookUpCacheService>(LookUpCacheService.Instance);
            PrepareEntityTranslatorService();
            OfficeReceiptEventProcessor = new OfficeReceiptEventProcessor();
        }

        private void PrepareEntityTranslatorService()
        {
            EntityTranslatorService translatorRegistry = new EntityTranslatorService();
            // The registry is added to the container before any translator is built up, so it is
            // already present in Services while every BuildUpAndRegister call below runs.
            ManagedContainer.Services.Add<IEntityTranslatorService>(translatorRegistry);

            // Each call of this form passes a new translator through BuildUpAndRegister and
            // registers the value it returns, so the registry holds whatever the container hands
            // back.
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<SecurityEntityTranslator>(new SecurityEntityTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ResourceACLTranslator>(new ResourceACLTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<UserTranslator>(new UserTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<EntityTranslator>(new EntityTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ClientTranslator>(new ClientTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ClientLabelTranslator>(new ClientLabelTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<EntityAssociationTranslator>(new EntityAssociationTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<EmployeeTranslator>(new EmployeeTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<EmployeeMatterTranslator>(new EmployeeMatterTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<MatterTranslator>(new MatterTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<MatterAssociateTranslator>(new MatterAssociateTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<MatterLabelTranslator>(new MatterLabelTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<MatterPropertyValueTranslator>(new MatterPropertyValueTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<PropertyTranslator>(new PropertyTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<TaskTranslator>(new TaskTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<EventTranslator>(new EventTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<DocumentPacketTranslator>(new DocumentPacketTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<SafeCustodyTranslator>(new SafeCustodyTranslator()));

            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<SupplierTranslator>(new SupplierTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<SupplierPropertyValueTranslator>(new SupplierPropertyValueTranslator()));
            // From here on the translators go straight into the registry without passing through
            // the container.
            translatorRegistry.RegisterEntityTranslator(new WorkItemEntryTranslator());
            translatorRegistry.RegisterEntityTranslator(new WorkItemTagTranslator());
            translatorRegistry.RegisterEntityTranslator(new InvoiceTranslator());
            translatorRegistry.RegisterEntityTranslator(new InvoiceItemTranslator());
            translatorRegistry.RegisterEntityTranslator(new DisbursementTranslator());
            translatorRegistry.RegisterEntityTranslator(new JournalEntryTranslator());
            translatorRegistry.RegisterEntityTranslator(new TransactionTranslator());
            translatorRegistry.RegisterEntityTranslator(new LedgerEntryTranslator());
            translatorRegistry.RegisterEntityTranslator(new LedgerTranslator());
            translatorRegistry.RegisterEntityTranslator(new JournalTranslator());
            translatorRegistry.RegisterEntityTranslator(new PaymentTranslator());
            translatorRegistry.RegisterEntityTranslator(new DepositSlipTranslator());
            // Names the Accounting library type in full, the same type the
            // AccountingMatterTranslator alias at the top selects.
            translatorRegistry.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.AccountingMatterTranslator());
            translatorRegistry.RegisterEntityTranslator(new AccountingDivisionTranslator());
            translatorRegistry.RegisterEntityTranslator(new ControlledMoneyLedgerTranslator());
            translatorRegistry.RegisterEntityTranslator(new ControlledMoneyTransactionTranslator());
            translatorRegistry.RegisterEntityTranslator(new ChequeRequisitionTranslator());
            translatorRegistry.RegisterEntityTranslator(new PaymentSlipTranslator());
            translatorRegistry.RegisterEntityTranslator(new ReconciliationTranslator());
            
            translatorRegistry.RegisterEntityTranslator(new AccountingEventTranslator());
            translatorRegistry.RegisterEntityTranslator(new CashbookAnalysisReportTranslator());
            // The billing plan and approval translators go back through BuildUpAndRegister.
            // BillingPlanTranslator is written out in full because no alias is declared for it.
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<LANBEREX.Accounting.Library.EntityTranslators.BillingPlanTranslator>(new LANBEREX.Accounting.Library.EntityTranslators.BillingPlanTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ApprovalStreamTranslator>(new ApprovalStreamTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ApprovalJobTranslator>(new ApprovalJobTranslator()));
            translatorRegistry.RegisterEntityTranslator(ManagedContainer.BuildUpAndRegister<ApprovalTaskTranslator>(new ApprovalTaskTranslator()));
        }

        /// <summary>
        /// xunit calls this once, after all tests in the collection have run. It disposes the
        /// container, which holds the added services and the built-up translators. Nothing here
        /// releases IdentityManager or OfficeReceiptEventProcessor.
        /// </summary>
        public void Dispose()
        {
            ManagedContainer.Dispose();
        }
    }
}
