/*
 * Base class for xUnit tests that call remote services. Each test instance takes a shared managed
 * container and identity manager from a class fixture, impersonates the Admin user for the whole
 * test, and ends that context in Dispose. The remote-service properties build Spring.NET AOP
 * proxies aimed at a local net.tcp address, while the translator and event services come from the
 * container. The protected helpers chain these services to create records in the order they depend
 * on each other: entity, client, matter, employee, work items, disbursements and receipts. They
 * return ids or aggregates that later helpers and tests use. The last group of helpers searches a
 * transaction's journal entries for an expected posting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.ReportData.Tax;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Accounting.Library;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes.Reporting;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.UnitTesting;
using LANBEREX.Infrastructure.Library.Aspects;
using LANBEREX.Infrastructure.Library.Unity;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Aspects;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;

using Unity;

using Spring.Aop.Framework;
using Xunit;
using EmployeeUpdateAggregate = LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes.EmployeeUpdateAggregate;
using MatterUpdateAggregate = LANBEREX.BusinessCore.Interface.DataTypes.MatterUpdateAggregate;
using UserUpdateAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.UserUpdateAggregate;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.Services;
using System.Diagnostics.CodeAnalysis;
using LANBEREX.Accounting.Interface.ReportData;
using LANBEREX.BusinessCore.Interface.DataTypes.Reporting.IntraPayTransactions;

namespace LANBEREX.Infrastructure.UnitTesting
{
    /// <summary>
    /// Provides a base class for unit tests that need system resources.
    /// </summary>
    [CollectionAttribute("BaseUnitTestCollection")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Just for testing!")]
    public abstract class BaseUnitTest : IDisposable, IClassFixture<BaseUnitTestSetupFixture>
    {
        /// <summary>
        /// Supplies the named test users; it is read only in the constructor, to fetch the Admin
        /// user.
        /// </summary>
        private TestIdentityManager _identityManager;

        /// <summary>
        /// Container shared through the class fixture; the local services below come from it, and
        /// ManagedContainer returns it unchanged.
        /// </summary>
        private ManagedContainer _managedContainer;

        /// <summary>
        /// Admin impersonation opened in the constructor and held until Dispose, so every helper
        /// call made during a test runs under that identity.
        /// </summary>
        private ImpersonationContext _context;

        /// <summary>
        /// Initializes a new instance of the BaseUnitTest class.
        /// </summary>
        public BaseUnitTest(BaseUnitTestSetupFixture setupFixture)
        {
            // xUnit builds a new instance of the test class for each test but creates the class
            // fixture once, so all tests of a derived class share this container and identity
            // manager.
            _managedContainer = setupFixture.ManagedContainer;
            _identityManager = setupFixture.IdentityManager;

            // request an authenticated context
            _context = new ImpersonationContext(_identityManager.GetUser("Admin"));

            // Starting impersonation here means every test runs as Admin unless it opens its own
            // context through Impersonate; xUnit calls Dispose after each test, and that call ends
            // this context.
            _context.Impersonate();
        }
        /// <summary>
        /// Unity's Dependency attribute marks this property for property injection when an instance
        /// is built up through a Unity container.
        /// </summary>
        [Dependency]
        public IPermissionsRegistryService PermissionRegistry { get; set; }

        /// <summary>
        /// Give Tests cleanup rights.
        /// </summary>
        public void Dispose()
        {
            // Ends the Admin impersonation started in the constructor; xUnit calls this after each
            // test because the class implements IDisposable.
            _context.Dispose();
        }

        /// <summary>
        /// Each remote-service getter calls GetService, so every access builds a new proxy; a
        /// helper that reads AccountingService three times creates three proxies. The relative path
        /// is added under the base address's path because that base ends in a slash.
        /// </summary>
        protected IAccountingService AccountingService
        {
            get { return GetService<IAccountingService>("3.2.9/accounting"); }
        }

        protected IDataAnalysisService DataAnalysisService
        {
            get { return GetService<IDataAnalysisService>("3.2.9/data-analysis"); }
        }

        protected IBusinessCoreService BusinessCoreService
        {
            get { return GetService<IBusinessCoreService>("3.2.9/business-core"); }
        }

        protected IProfileService ProfileService
        {
            get { return GetService<IProfileService>("3.2.9/profile"); }
        }

        /// <summary>
        /// The translator and event services are taken from the shared container's services rather
        /// than built as remote proxies.
        /// </summary>
        protected IEntityTranslatorService EntityTranslatorService
        {
            get { return _managedContainer.Services.Get<IEntityTranslatorService>(); }
        }

        protected IAccountingEventService AccountingEventService
        {
            get { return _managedContainer.Services.Get<IAccountingEventService>(); }
        }

        /// <summary>
        /// Gives derived tests the fixture's container so they can reach other registered services.
        /// </summary>
        protected ManagedContainer ManagedContainer
        {
            get { return _managedContainer; }
        }

        /// <summary>
        /// Builds a proxy for TService that sends calls over a channel to the base address combined
        /// with uri. It also stores local endpoint info in app-domain data on every call. It is
        /// static and public, so tests can use it without an instance.
        /// </summary>
        public static TService GetService<TService>(string uri)
        {
            // The base address ends with a slash, so a relative service path is added beneath it
            // rather than replacing its last segment.
            var aggregateServiceAddress = new Uri("net.tcp://localhost:8001/bd/service/");

            // The target is a bare object that does not implement TService, so interface calls
            // through the proxy depend on the advices added below.
            var factory = new ProxyFactoryObject
            {
                Interfaces = new[] { typeof(TService) },
                ProxyTargetAttributes = true,
                Target = new object(),
            };

            var localEp = new LANBEREX.Infrastructure.Interface.EndPointInfo
            {
                Version = "3.2.0.0",
            };
            // App-domain data is shared by the whole domain and is overwritten on each GetService
            // call, so every proxy sees the same local endpoint info.
            AppDomain.CurrentDomain.SetData(Constants.AppDomainDataNames.LocalEndPointInfo, localEp);

            // Registered before the channel advice, so it comes earlier in the proxy's advice
            // list.
            factory.AddAdvice(new EndpointValidationAspect());

            // The channel advice targets the base address combined with the relative uri, for
            // example the accounting path passed in by AccountingService.
            var aspect = new ChannelServiceAdvice<TService>(new Uri(aggregateServiceAddress, uri));

            // Calling the endpoint-updated handler directly, with a null sender, gives the advice
            // one known service endpoint on the local port without waiting for an update event.
            aspect.OnServiceEndPointUpdated(null, new ServiceEndPointEventArgs(new List<ServiceEndPointInfo> { new ServiceEndPointInfo { ServiceInfo = new ServiceDescriptor { ServiceName = "SelbeRa" }, ServiceUri = new Uri("net.tcp://localhost:8001/") } }));
            factory.AddAdvice(aspect);

            // GetObject builds the proxy from the configured interface and advices; the cast works
            // because TService is the only interface listed.
            var service = (TService)factory.GetObject();

            return service;
        }

        /// <summary>
        /// Saves an entity of client type with organisationName as both its organisation name and
        /// its preferred name, optionally tied to a user, and returns the new entity id. Other
        /// helpers use it for clients, employees, users and suppliers alike.
        /// </summary>
        protected long CreateEntity(string organisationName, long? userId = null)
        {
            var entity = new Entity
            {
                EntityTypeID = (short)EntityTypes.Client,
                OrganisationName = organisationName,
                PreferredName = organisationName,
                UserID = userId,
            };

            var entityId = BusinessCoreService.SaveEntity(new EntityUpdateAggregate { Entity = entity });
            return entityId;
        }

        /// <summary>
        /// Saves a new entity and wraps it in a client record; because a new entity is saved each
        /// time, two calls with the same name give two separate clients.
        /// </summary>
        protected long CreateClient(string organisationName)
        {
            var clientEntityId = CreateEntity(organisationName);

            var client = new Client
            {
                EntityID = clientEntityId,
            };

            // The client id is read from the aggregate that SaveClient returns, not from the
            // request.
            var clientId = BusinessCoreService.SaveClient(new ClientUpdateAggregate { Client = client }).Client.ClientID;
            return clientId;
        }

        /// <summary>
        /// Shorter overload that throws away the accounting matter id and division id; the matter
        /// it creates is always open.
        /// </summary>
        protected long CreateMatter(string clientOrgName, string matterTitle, long? responsiblePersonId = null)
        {
            long accountingMatterId, divisionId;
            return CreateMatter(clientOrgName, matterTitle, out accountingMatterId, out divisionId, responsiblePersonId);
        }

        /// <summary>
        /// Creates the client, then the matter, then its accounting matter, because each record
        /// needs the id of the one before it. The new matter id is returned, and the accounting
        /// matter id and division id are given back through the out parameters.
        /// </summary>
        protected long CreateMatter(string clientOrgName, string matterTitle, out long accountingMatterId, out long divisionId, long? responsiblePersonId = null, bool closed = false)
        {
            // Uses the first division the service returns; First throws InvalidOperationException
            // when there is none.
            divisionId = BusinessCoreService.FindDivisions(null).Select(d => d.DivisionID).First();

            var clientId = CreateClient(clientOrgName);

            var matter = new Matter
            {
                ClientID = clientId,
                DivisionID = divisionId,
                Details = matterTitle,
                Status = closed ? (Int16)MatterStatuses.Closed : (Int16)MatterStatuses.Opened
            };

            // Every matter created here gets the same category property value.
            matter.MatterPropertyValues.AddRange(new[]
            {
                new MatterPropertyValue {PropertyID = (long) MatterProperty.Category, PropertyValue = SqlVariant.Wrap("Misc/Misc")}
            });

            var aggregate = new MatterUpdateAggregate
            {
                Matter = matter
            };

            // The responsible-person link is sent only when an employee id is given; otherwise
            // Employees keeps the aggregate's default.
            if (responsiblePersonId.HasValue)
            {
                aggregate.Employees = new[]{
                    new EmployeeMatterUpdateAggregate
                    {
                         EmployeeID = responsiblePersonId.Value,
                         AssociationTypeID = (long)MatterAssociationTypes.Responsible
}
                };
            }

            // SaveMatter returns the new matter id, which the accounting matter below must point
            // to.
            var matterId = BusinessCoreService.SaveMatter(aggregate);

            AccountingService.SaveAccountingMatter(new AccountingMatter { MatterID = matterId });
            // The accounting matter id is read back by matter id, not taken from the save call,
            // and handed to the caller through the out parameter.
            accountingMatterId = AccountingService.GetAccountingMatter(matterId).AccountingMatterID;

            return matterId;
        }

        /// <summary>
        /// Saves one non-system category whose name, description and code all equal name, with an
        /// empty list as the second argument, and returns the first id in the result.
        /// </summary>
        protected long CreateDisbursementCategory(string name)
        {
            return AccountingService.SaveDisbursementCategories(
                new List<DisbursementCategory>
                {
                    new DisbursementCategory
                    {
                        DisbursementCategoryName = name,
                        Description = name,
                        DisbursementCategoryCode = name,
                        IsSystem = false
                    }
                }, new List<long>())[0];
        }

        /// <summary>
        /// Each stage is translated twice, first to MatterBillingStage and then to
        /// MatterBillingStageData, to turn the plan's stages into the type UpdateMatterBillingPlan
        /// takes; the stages the service returns are passed back unchanged.
        /// </summary>
        protected IList<MatterBillingStageData> CreateMatterPlan(long matterId, BillingPlanData billingPlan)
        {
            var newStages =
                AccountingService.UpdateMatterBillingPlan(matterId, billingPlan.Stages.Select(stage => EntityTranslatorService.Translate<MatterBillingStageData>(EntityTranslatorService.Translate<MatterBillingStage>(stage))).ToList());

            return newStages;
        }

        /// <summary>
        /// Saves a single grade, with an empty list as the second argument, and returns the first
        /// id the service gives back.
        /// </summary>
        protected long CreateBillingGrade(string gradeName, string description)
        {
            var id = AccountingService.SaveBillingGrades(new List<BillingGrade> { new BillingGrade { BillingGradeDescription = description, BillingGradeName = gradeName } }, new List<long> { })
                                      .First();

            return id;
        }

        /// <summary>
        /// Links the employee to the grade from effectiveFrom and returns the id of the first saved
        /// record.
        /// </summary>
        protected long CreateEmployeeBillingGrade(long employeeId, long billingGradeId, DateTime effectiveFrom)
        {
            var id = AccountingService.SaveEmployeeBillingGrade(new List<EmployeeBillingGrade> { new EmployeeBillingGrade { BillingGradeID = billingGradeId, EmployeeID = employeeId, EffectiveFrom = effectiveFrom } }, new long[0])
                                      .First().EmployeeBillingGradeID;

            return id;
        }

        /// <summary>
        /// Saves one enabled rate set and returns the id from the first record the service hands
        /// back.
        /// </summary>
        protected long CreateRateSet(string setName)
        {
            return AccountingService.SaveRateSets(
                new RateSet[]
                {
                    new RateSet
                    {
                        Enabled = true,
                        SetName = setName
                    }
                })[0].RateSetID;
        }

        /// <summary>
        /// Copies each criterion from rate onto a single definition in rateSetId and returns the
        /// first saved id.
        /// </summary>
        protected long CreateRateDefinition(string name, decimal amount, long rateSetId, RateDefinitionCriteria rate)
        {
            return
                AccountingService.SaveRateDefinitions(
                    new RateDefinition[]
                    {
                        new RateDefinition
                        {
                            // EffectiveFrom is set two days back, so the rate already covers time
                            // entries stamped with the current time.
                            RateName = name,
                            EffectiveFrom = DateTime.Now.AddDays(-2.0),
                            Amount = amount,
                            RateSetID = rateSetId,
                            BillingGradeID = rate.BillingGradeID,
                            EmployeeID = rate.EmployeeID,
                            ClientID = rate.ClientID,
                            MatterID = rate.MatterID,
                            TaskTypeID = rate.TaskTypeID,
                            JobTitle = rate.JobTitle,
                            MatterCategory = rate.MatterCategory,
                        }
                    }, new long[0])[0];
        }

        /// <summary>
        /// Creates an entity, then an optional cost centre named after the employee, then the
        /// employee; the cost centre is saved first so that its id can be set on the employee.
        /// </summary>
        protected long CreateEmployee(string employeeName, bool withNewCostCentre = false, string departmentName = null)
        {
            var entityId = CreateEntity(employeeName);

            long? costCentreID = null;

            if (withNewCostCentre)
                costCentreID = AccountingService.SaveCostCentre(new[] { new CostCentre { Name = employeeName } }, null).Select(cc => cc.CostCenterID).FirstOrDefault();

            var employee = new Employee
            {
                EntityID = entityId,
                CostCentreID = costCentreID,
                DepartmentName = departmentName
            };

            // The employee id is read from the aggregate that SaveEmployee returns.
            var employeeId = BusinessCoreService.SaveEmployee(new EmployeeUpdateAggregate { Employee = employee }).Employee.EmployeeID;
            return employeeId;
        }

        /// <summary>
        /// Builds a user whose role holds the given permissions, an entity linked to that user, and
        /// an employee on that entity; userId comes back for later use with Impersonate.
        /// </summary>
        protected long CreateEmployeeWithUser(string employeeName, out long userId, params BDPrincipalPermission[] permissions)
        {
            // The employee is created without a cost centre or department, unlike the
            // CreateEmployee path.
            var entityId = CreateEntityWithUser(employeeName, out userId, permissions);
            var employeeId = BusinessCoreService.SaveEmployee(new EmployeeUpdateAggregate { Employee = new Employee { EntityID = entityId } }).Employee.EmployeeID;
            return employeeId;
        }

        /// <summary>
        /// Creates a one-off role from the permissions, a user in that role and an entity tied to
        /// that user, and returns the entity id.
        /// </summary>
        protected long CreateEntityWithUser(string entityName, out long userId, params BDPrincipalPermission[] permissions)
        {
            // The tick count makes the role name differ between calls, unless two calls fall in
            // the same tick.
            var roleName = string.Format("Role[{0}]", DateTime.Now.Ticks);

            var perms = new PermissionStore();
            // Each permission is stored by name together with its XML form; an empty permissions
            // array gives a role with an empty store.
            foreach (var permission in permissions)
                perms.Permissions.Add(new PermissionAggregate { PermissionName = permission.PermissionName, PermissionXml = permission.ToXml().ToString() });

            // The entitlements are the serialized store, so the role carries every permission
            // passed in.
            var role = new Role { RoleName = roleName, Entitlements = PermissionStore.Serialize(perms) };
            // The role returned by the service is used from here on, because its RoleID exists
            // only after saving.
            role = ProfileService.SaveRoles(new[] { role }, null).First();
            var user = ProfileService.SaveUser(new UserUpdateAggregate { User = new User { UserName = entityName }, Roles = new[] { role.RoleID } });
            userId = user.User.UserID;
            // The entity is created last, once the user id exists, so it can point at the user.
            var entityId = CreateEntity(entityName, userId);
            return entityId;
        }

        /// <summary>
        /// Builds, but does not save, a finalised invoice whose only line is a disbursement dated
        /// invoiceDate. It is raised on a new matter that first receives a trust receipt of 150,
        /// and the invoice's retained amount is set to 10.
        /// </summary>
        protected Invoice MakeDisbursementOnlyFinalisedInvoice(DateTime invoiceDate)
        {
            const int taxValue = 10;
            //1. CreateEntity invoice for Matter
            long divisionId;
            long accountingMatterId;
            // A new matter is created, and its division id chooses the trust journal below.
            var matterId = CreateMatter("Unit Tester", "Unit Test Matter", out accountingMatterId, out divisionId);

            var invoice = new Invoice
            {
                BillingEntityName = "Unit Tester",
                BillingEntityAddress = "Unit Tester's Address",
                InvoiceDate = invoiceDate,
                InvoiceNumber = null,
                MatterID = matterId,
                Status = (short)InvoiceStatuses.Finalised
            };

            //2. Give the Invoice some Items
            //2a. Disbursements
            //1. Record a trust receipt and the Retained Amount
            var employeeId = CreateEmployee("Fee Fearner " + DateTime.Now.Ticks.GetHashCode().ToString("x"), withNewCostCentre: false);

            // FirstOrDefault returns null when no accounting division matches, and the next line
            // then throws NullReferenceException.
            var division = AccountingService.FindAccountingDivisions().Where(ad => ad.Division.DivisionID == divisionId).FirstOrDefault();
            var trustJournal = AccountingService.GetJournal(division.AccountingDivision.TrustJournalID);
            // Takes the first client-account type account in the division's trust journal.
            var clientAccountId = trustJournal.JournalAccounts.Where(ja => ja.JournalAccount.AccountType == (short)AccountType.ClientAccount).Select(ja => ja.Account.AccountID).FirstOrDefault();
            // Both dates of the receipt are invoiceDate, and all 150 is allocated to the matter;
            // the invoice below then sets its retained amount to 10.
            AccountingService.SaveTrustReceipt(divisionId, trustJournal.Journal.JournalID, clientAccountId, null, invoiceDate, invoiceDate, 150m, "Other Party", null, null, "[UT] Trust Receipt for Retained Money", null, null,
                new PaymentData { PaymentMethodID = 1 },
                new[] { new AllocationTarget { AllocationTargetType = AllocationTargetTypes.Matter, MatterID = matterId, AmountApplied = 150, Description = "[UT] Trust Receipt for unit test" } }
            );

            invoice.RetainedAmount = taxValue;

            // The disbursement helper returns the purchase transaction; the id of its first
            // disbursement is the one billed on the invoice line.
            var disbursement = CreateDisbursement(matterId, invoiceDate.Date).Disbursements[0].DisbursementID;

            invoice.InvoiceItems.AddRange(
                new[] {
                new InvoiceItem
                    {
                         DisbursementID = disbursement,
                         ItemType = (short)InvoiceItemTypes.Disbursement,
                         SupplierName = "TestSupplierName",
                         ReferenceNumber = "",
                         OrderIndex = 2,
                         ReferenceDate = invoiceDate.Date,
                         Tax = 10,
                         TaxCode = 3,
                         Title = "Disbursement",
                         UnitPrice = 100,
                         Units = 1,
                    }
                });
            // InvoiceNumber is left null and nothing here saves the invoice; the caller receives
            // it unsaved.
            return invoice;
        }

        /// <summary>
        /// Builds, but does not save, a finalised invoice with one line for each amount given: fee
        /// time entry, cost recovery, disbursement and discount. A null amount skips its line. If
        /// all four are null, a single previous-amount-on-account line of 100 is added instead. A
        /// null matterId creates a new matter; otherwise the division comes from the existing
        /// matter.
        /// </summary>
        protected Invoice MakeFinalisedInvoice(long? matterId, decimal? feeAmount, decimal? costRecoveryAmount, decimal? disbursementAmount, decimal? trustReceiptAmount, decimal? invoiceRetainedAmount, decimal? discountApplied)
        {
            const int taxValue = 10;
            //1. Create invoice for Matter
            long divisionId;
            if (!matterId.HasValue)
            {
                long accountingMatterId;
                matterId = CreateMatter("Unit Tester", "Unit Test Matter", out accountingMatterId, out divisionId);
            }
            else
            {
                // An existing matter supplies the division used for the trust journal lookup.
                var matter = BusinessCoreService.GetMatterByID(matterId.Value);
                divisionId = matter.Matter.DivisionID;
            }
            // Looked up on every call, but used only when a trust receipt is asked for; a missing
            // accounting division then gives a null here and a NullReferenceException below.
            var division = AccountingService.FindAccountingDivisions().Where(ad => ad.Division.DivisionID == divisionId).FirstOrDefault();

            var invoice = new Invoice
            {
                BillingEntityName = "Unit Tester",
                BillingEntityAddress = "Unit Tester's Address",
                InvoiceDate = DateTime.Now,
                InvoiceNumber = null,
                MatterID = matterId.Value,
                Status = (short)InvoiceStatuses.Finalised
            };

            //2. Give the Invoice some Items
            //2a. Fees
            var employeeId = CreateEmployee("Fee Fearner " + DateTime.Now.Ticks.GetHashCode().ToString("x"), withNewCostCentre: false);


            //Add Retained money
            if (trustReceiptAmount.HasValue)
            {
                // The trust receipt is recorded and allocated in full to the matter before the
                // invoice's retained amount is set.
                var trustJournal = AccountingService.GetJournal(division.AccountingDivision.TrustJournalID);
                var clientAccountId = trustJournal.JournalAccounts.Where(ja => ja.JournalAccount.AccountType == (short)AccountType.ClientAccount).Select(ja => ja.Account.AccountID).FirstOrDefault();
                AccountingService.SaveTrustReceipt(division.AccountingDivision.DivisionID, trustJournal.Journal.JournalID, clientAccountId, null, DateTime.Now, DateTime.Now, trustReceiptAmount.Value, "Other Party", null, null, "[UT] Trust Receipt for Retained Money", null, null,
                    new PaymentData { PaymentMethodID = 1 },
                    new[] { new AllocationTarget { AllocationTargetType = AllocationTargetTypes.Matter, MatterID = matterId, AmountApplied = trustReceiptAmount.Value, Description = "[UT] Trust Receipt for unit test" } }
                );

                // When no retained amount is given the default is 10, so trustReceiptAmount 150
                // with invoiceRetainedAmount null retains 10; without a trust receipt
                // RetainedAmount is never set.
                invoice.RetainedAmount = invoiceRetainedAmount.GetValueOrDefault(taxValue);
            }


            WorkItemEntry feeTimeEntry = null;
            WorkItemEntry costRecoveryWorkEntry = null;

            // Fee and cost-recovery entries are saved as committed, not-to-bill work items for the
            // new employee, each with a rate equal to the amount and tax of a tenth of it.
            if (feeAmount.HasValue)
            {
                feeTimeEntry = CreateTimeEntry(matterId.Value, employeeId, feeAmount);
            }

            if (costRecoveryAmount.HasValue)
            {
                costRecoveryWorkEntry = CreateCostRecovery(matterId.Value, employeeId, costRecoveryAmount);
            }

            //2a. Disbursements
            Disbursement disbursement = null;
            if (disbursementAmount.HasValue)
            {
                // The tax passed is a tenth of the amount, so 200 gives 20, and a positive tax
                // makes the disbursement standard rated.
                disbursement = CreateDisbursement(matterId.Value, DateTime.Today, disbursementAmount, disbursementAmount / taxValue).Disbursements[0];
            }

            var invItems = new List<InvoiceItem>();
            // Each work-item line copies tax, rate and units from the saved entry, so the invoice
            // matches what the service stored; Tax.Value and Rate.Value throw if the service
            // returned them null.
            if (feeTimeEntry != null)
            {
                invItems.Add(
                    new InvoiceItem
                    {
                        FeeEarnerID = employeeId,
                        ItemType = (short)InvoiceItemTypes.TimeEntry,
                        OrderIndex = 0,
                        ReferenceDate = DateTime.Today,
                        TaskTypeName = "TestTaskType",
                        ReferenceNumber = "23432",
                        Tax = feeTimeEntry.Tax.Value,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = "Fee line item",
                        UnitPrice = feeTimeEntry.Rate.Value,
                        Units = feeTimeEntry.Units,
                        WorkItemEntryID = feeTimeEntry.EntryID
                    }
                );
            }
            if (costRecoveryWorkEntry != null)
            {
                invItems.Add(
                    new InvoiceItem
                    {
                        FeeEarnerID = employeeId,
                        ItemType = (short)InvoiceItemTypes.CostRecovery,
                        OrderIndex = 0,
                        ReferenceDate = DateTime.Today,
                        TaskTypeName = "TestTaskType",
                        ReferenceNumber = "23432",
                        Tax = costRecoveryWorkEntry.Tax.Value,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = "Cost Recovery line item",
                        UnitPrice = costRecoveryWorkEntry.Rate.Value,
                        Units = costRecoveryWorkEntry.Units,
                        WorkItemEntryID = costRecoveryWorkEntry.EntryID
                    }
                );
            }

            // A disbursement line bills the whole disbursement amount as a single unit.
            if (disbursement != null)
            {
                invItems.Add(
                    new InvoiceItem
                    {
                        DisbursementID = disbursement.DisbursementID,
                        ItemType = (short)InvoiceItemTypes.Disbursement,
                        SupplierName = "TestSupplierName",
                        ReferenceNumber = "",
                        OrderIndex = 2,
                        ReferenceDate = DateTime.Today,
                        Tax = disbursement.Tax.Value,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = "Disbursement",
                        UnitPrice = disbursement.Amount,
                        Units = 1,

                    }
                );
            }

            if (discountApplied.HasValue)
            {
                // Makes the discount negative whatever sign is given, so 50 and -50 both become
                // -50, with tax -5.
                discountApplied = Math.Abs(discountApplied.Value) * -1;
                invItems.Add(
                    new InvoiceItem
                    {
                        AdjustedTotal = discountApplied.Value,
                        ItemType = (short)InvoiceItemTypes.DISCOUNT,
                        ReferenceNumber = "",
                        OrderIndex = 1,
                        ReferenceDate = DateTime.Today,
                        Tax = discountApplied.Value / 10,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = "Discount Line Item",
                        UnitPrice = 0,
                        Units = 1,
                    }
                );
            }

            // This fallback line stops the invoice from having no items when every amount is null.
            if (invItems.Count == 0)
            {
                invItems.Add(
                    new InvoiceItem
                    {
                        FeeEarnerID = employeeId,
                        ItemType = (short)InvoiceItemTypes.PreviousAmountOnAccount,
                        OrderIndex = 0,
                        ReferenceDate = DateTime.Today,
                        TaskTypeName = "TestTaskType",
                        ReferenceNumber = "23432",
                        Tax = taxValue,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = "Fee line item",
                        UnitPrice = 100,
                        Units = 1
                    }
                );
            }

            invoice.InvoiceItems.AddRange(invItems);

            return invoice;
        }

        //Makes a finalised but non-posted invoice for a matter
        protected Invoice MakeFinalisedInvoiceWithTimeEntries(long matterId, WorkItemEntry[] workItemEntries)
        {
            // Lines keep the order of workItemEntries; each copies its fee earner, department,
            // start time, tax, rate and units.
            var invoice = new Invoice
            {
                BillingEntityName = "Unit Tester",
                BillingEntityAddress = "Unit Tester's Address",
                InvoiceDate = DateTime.Now,
                InvoiceNumber = null,
                MatterID = matterId,
                Status = (short)InvoiceStatuses.Finalised
            };
            var items = new List<InvoiceItem>();
            // OrderIndex follows array position, so the first entry gets 0; an empty array gives
            // an invoice with no items.
            for (int i = 0; i < workItemEntries.Length; i++)
            {
                var wie = workItemEntries[i];

                items.Add(
                    new InvoiceItem
                    {
                        FeeEarnerID = wie.EmployeeID,
                        EmployeeDepartment = wie.EmployeeDepartment,
                        ItemType = (short)InvoiceItemTypes.TimeEntry,
                        OrderIndex = i,
                        ReferenceDate = wie.StartTime,
                        TaskTypeName = "TestTaskType",
                        ReferenceNumber = "23432",
                        Tax = wie.Tax.Value,
                        TaxCode = (Int64)TaxCode.StandardRated,
                        Title = wie.Title ?? String.Empty,
                        UnitPrice = wie.Rate.Value,
                        Units = wie.Units,
                        WorkItemEntryID = wie.EntryID
                    });
            }
            invoice.InvoiceItems.AddRange(items);

            return invoice;
        }

        /// <summary>
        /// Saves one committed, not-to-bill time entry of one unit at 100 with tax 10 and returns
        /// the entry as the service gave it back.
        /// </summary>
        protected WorkItemEntry CreateTimeEntry(long matterId, long feeEarnerId)
        {
            const int minAmount = 100;
            const int taxValue = 10;

            var timeEntries = new[]
            {
                new WorkItemEntry
                {
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = minAmount,
                    StartTime = DateTime.Now,
                    Tax = taxValue,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration",
                    Units = 1,
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.Time,
                }
            };

            // The single entry sent comes back as the first element of WorkItemEntries.
            var result = AccountingService.SaveWorkItemEntry2(timeEntries, false);

            return result.WorkItemEntries[0];
        }

        /// <summary>
        /// Same values as the time entry above but typed as cost recovery; only the saved entry's
        /// id is returned.
        /// </summary>
        protected long CreateCostRecovery(long matterId, long feeEarnerId)
        {
            const int minAmount = 100;
            const int taxValue = 10;

            var workEntries = new[]
            {
                new WorkItemEntry
                {
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = minAmount,
                    StartTime = DateTime.Now,
                    Tax = taxValue,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration",
                    Units = 1,
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.CostRecovery,
                }
            };

            var result = AccountingService.SaveWorkItemEntry2(workEntries, false);
            var workEntryId = result.WorkItemEntries[0].EntryID;

            return workEntryId;
        }

        /// <summary>
        /// Records an office payment of 110 to a supplier, allocated to the matter as 100 plus 10
        /// tax, and returns the details of the resulting transaction.
        /// </summary>
        protected TransactionAggregate CreateDisbursement(long matterId, DateTime entryDate)
        {
            var allocations = new[]
            {
                new AllocationTarget
                {
                    AllocationTargetType = AllocationTargetTypes.Supplier,
                    ReferenceNumber = "32422",
                    AmountApplied = 100,
                    TaxCode = (Int64) TaxCode.Exempt,
                    Tax = 10,
                    MatterID = matterId,
                },
            };
            // Uses the first office journal the service finds, not the matter's own division
            // journal, translated to Journal so GetAccount can find its client account.
            var accountingDivisionJournal = EntityTranslatorService.Translate<Journal>(AccountingService.FindJournals(JournalType.Office).First());

            // The total of 110 equals the allocation's 100 applied plus its 10 tax.
            var journalid = AccountingService.SaveOfficePayment(1, accountingDivisionJournal.JournalID, accountingDivisionJournal.GetAccount(AccountType.ClientAccount).AccountID, "D001", entryDate, 110, "Unit Tester", "Unit Tester Address", null, "Normal disbursement", null, null, new PaymentData { PaymentMethodID = 1 }, allocations);

            // The id that SaveOfficePayment returns is the one used to load the transaction.
            var transaction = AccountingService.GetTransactionDetails(journalid);

            return transaction;
        }

        /// <summary>
        /// Pays a fixed 55 against the invoice from the office journal of the matter's division;
        /// when paymentInfo is left out, payment method 1 is used.
        /// </summary>
        protected TransactionAggregate RecordReceipt(Invoice invoice, PaymentData paymentInfo = null)
        {
            // Single throws unless the search returns exactly one matter.
            var matter = BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria { MatterID = invoice.MatterID }, new PageInfo(0, 1)).Results.Single();

            var division = AccountingService.FindAccountingDivisions().Where(ad => ad.Division.DivisionID == matter.Matter.DivisionID).FirstOrDefault();
            // The office journal is used, not the trust journal, because this is an office receipt
            // against the invoice.
            var journal = AccountingService.GetJournal(division.AccountingDivision.OfficeJournalID);

            var clientAccountId = journal.JournalAccounts.Where(ja => ja.JournalAccount.AccountType == (short)AccountType.ClientAccount).Select(ja => ja.Account.AccountID).FirstOrDefault();

            if (paymentInfo == null)
            {
                paymentInfo = new PaymentData { PaymentMethodID = 1 };
            }
            var transaction = AccountingService.SaveOfficeReceipt(division.Division.DivisionID, journal.Journal.JournalID, clientAccountId, null, DateTime.Now, DateTime.Now, 55m, "Other Party", null, null, "[UT] Receipt Invoice", null, null,
                            paymentInfo,
                            new[] { new AllocationTarget { AllocationTargetType = AllocationTargetTypes.Invoice, InvoiceID = invoice.InvoiceID, AmountApplied = 55, Description = "[UT] Payment of Invoice" } }
                        );

            return transaction;
        }

        /// <summary>
        /// Saves a committed time entry of 100 that is already flagged IsReversed and returns its
        /// id, ready to pair with CreateTimeEntry1Reversed.
        /// </summary>
        protected long CreateTimeEntry1(long matterId, long feeEarnerId)
        {
            const int minAmount = 100;
            const int taxValue = 10;

            var timeEntries = new[]
            {
                new WorkItemEntry
                {
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = minAmount,
                    StartTime = DateTime.Now,
                    Tax = taxValue,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration 1",
                    IsReversed = true,
                    Units = 1,
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.Time,
                }
            };

            var result = AccountingService.SaveWorkItemEntry2(timeEntries, false);
            var workEntryId = result.WorkItemEntries[0].EntryID;

            return workEntryId;
        }

        /// <summary>
        /// Saves a counter-entry with rate -100, linked through ReversesID to the entry being
        /// reversed, and returns its id.
        /// </summary>
        protected long CreateTimeEntry1Reversed(long matterId, long feeEarnerId, long workEntryIdToReverse)
        {
            const int minAmount = -100;
            const int taxValue = 10;

            var result = AccountingService.SaveWorkItemEntry2(new[]
            {
                new WorkItemEntry
                {
                    // PostDate is the last day of the current month, because DaysInMonth gives the
                    // month's day count; in a 30-day month it is the 30th.
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = minAmount,
                    StartTime = DateTime.Now,
                    Tax = taxValue,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration 1 Reversed",
                    IsReversed = true,
                    ReversesID = workEntryIdToReverse,
                    Units = 1,
                    PostDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)),
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.Time,
                }
            }, false);
            var workEntryId = result.WorkItemEntries[0].EntryID;

            return workEntryId;
        }

        /// <summary>
        /// Rate defaults to 100 and tax to 10 when amount is null; otherwise tax is a tenth of
        /// amount, so 250 gives rate 250 and tax 25. The optional department is stored on the
        /// entry.
        /// </summary>
        protected WorkItemEntry CreateTimeEntry(long matterId, long feeEarnerId, decimal? amount, string departmentName = null)
        {
            const int taxValue = 10;

            var result = AccountingService.SaveWorkItemEntry2(new[]
            {
                new WorkItemEntry
                {
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    EmployeeDepartment = departmentName,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = amount ?? 100,
                    StartTime = DateTime.Now,
                    Tax = amount == null ? taxValue : amount/10,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration",
                    Units = 1,
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.Time,
                }
            }, false);
            return result.WorkItemEntries[0];
        }

        /// <summary>
        /// Cost-recovery version of the time-entry overload above, with the same rate and tax rules
        /// but no department.
        /// </summary>
        protected WorkItemEntry CreateCostRecovery(long matterId, long feeEarnerId, decimal? amount)
        {
            const int taxValue = 10;

            var result = AccountingService.SaveWorkItemEntry2(new[]
            {
                new WorkItemEntry
                {
                    BillingStatus = (short) WorkItemBillingStatus.NotToBill,
                    EmployeeID = feeEarnerId,
                    IsDeleted = false,
                    MatterID = matterId,
                    Rate = amount ?? 100,
                    StartTime = DateTime.Now,
                    Tax = amount == null ? taxValue : amount/10,
                    TaxCode = (short)TaxCode.StandardRated,
                    Title = "Test Narration",
                    Units = 1,
                    WorkItemStatus = (short) WorkItemStatuses.Committed,
                    WorkItemTypeID = (short) WorkItemTypes.CostRecovery,
                }
            }, false);
            return result.WorkItemEntries[0];
        }

        /// <summary>
        /// Records a purchase holding one unbilled disbursement against the matter, reusing or
        /// creating the shared test supplier, and returns the purchase's transaction.
        /// </summary>
        protected TransactionAggregate CreateDisbursement(long matterId, DateTime entryDate, decimal? amount, decimal? taxAmount = 10)
        {
            var accountingDivisionJournal = EntityTranslatorService.Translate<Journal>(AccountingService.FindJournals(JournalType.Office).First());

            // The quick search by name lets repeated calls share one supplier; the supplier is
            // created only when the search finds none.
            var supplier = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { QuickSearchText = "Test Disbursement Supplier Ltd" }, new PageInfo()).FirstOrDefault();

            long supplierId1;
            if (supplier == null)
            {
                var entityIdSupplier = CreateEntity("Test Disbursement Supplier Ltd", null);
                supplierId1 = AccountingService.SaveSupplier(new Supplier { EntityID = entityIdSupplier }).Supplier.SupplierID;
            }
            else
            {
                supplierId1 = supplier.Supplier.SupplierID;
            }

            // taxAmount defaults to 10, so the amount/10 fallback applies only when null is passed
            // explicitly. A null taxAmount does not compare as greater than zero, so that case is
            // zero rated, as is 0.
            var disbursement = new Disbursement
            {
                AccountID = accountingDivisionJournal.GetAccount(AccountType.ClientAccount).AccountID,
                Amount = amount ?? 100,
                BillingStatus = (short)DisbursementBillingStatuses.UnBilled,
                BillingTaxCode = (Int64)TaxCode.Exempt,
                ReferenceNumber = "32422",
                Description = "Test",
                DisbursementType = (short)DisbursementTypes.DisbursementPurchase,
                EntryDate = entryDate,
                MatterID = matterId,
                Tax = taxAmount ?? (amount == null ? 10 : amount / 10),
                TaxCode = taxAmount > 0 ? (Int64)TaxCode.StandardRated : (Int64)TaxCode.ZeroRated,
            };
            // The formatted wrapper carries the matter; only the inner disbursements are sent to
            // the service.
            var formattedDisbursement = new FormattedDisbursement(disbursement)
            {
                Matter = new FormattedMatter(BusinessCoreService.GetMatterByID(matterId).Matter),
            };
            var disburementSet = new FormattedDisbursementSet
            {
                EntryDate = DateTime.Now,
                DueDate = DateTime.Today.AddDays(30),
                PaymentStatus = (short)DisbursementPaymentStatuses.UnPaid,
                SupplierName = "Test Disbursement Supplier Ltd",
                SupplierID = supplierId1,
                JournalID = accountingDivisionJournal.JournalID,
                DivisionID = 1,
                Comment = "Test",
            };
            disburementSet.Disbursements.Add(formattedDisbursement);

            // SavePurchase receives the set and its disbursements unwrapped through Inner and
            // returns the purchase id.
            var disbursementId = AccountingService.SavePurchase(1, accountingDivisionJournal.JournalID, disburementSet.Inner, disburementSet.Disbursements.Select(d => d.Inner).ToArray(), null);

            var newDisburementSet = AccountingService.GetPurchaseByID(disbursementId);

            // TransactionID.Value throws InvalidOperationException if the saved purchase has no
            // transaction.
            var transaction = AccountingService.GetTransactionDetails(newDisburementSet.DisbursementSet.TransactionID.Value);

            return transaction;
        }

        /// <summary>
        /// Pays amount, or the invoice's full TotalAmount when amount is null, against the invoice
        /// from its division's office journal.
        /// </summary>
        protected TransactionAggregate RecordReceipt(Invoice invoice, decimal? amount)
        {
            var amountToPay = amount ?? invoice.TotalAmount;

            var matter = BusinessCoreService.GetMatterByID(invoice.MatterID);

            var division = AccountingService.FindAccountingDivisions().Where(ad => ad.Division.DivisionID == matter.Matter.DivisionID).FirstOrDefault();
            var journal = AccountingService.GetJournal(division.AccountingDivision.OfficeJournalID);

            var clientAccountId = journal.JournalAccounts.Where(ja => ja.JournalAccount.AccountType == (short)AccountType.ClientAccount).Select(ja => ja.Account.AccountID).FirstOrDefault();

            var paymentInfo = new PaymentData { PaymentMethodID = 1 };

            // The receipt and its allocation use the same amount, so all of it is applied to this
            // one invoice.
            var transaction = AccountingService.SaveOfficeReceipt(division.Division.DivisionID, journal.Journal.JournalID, clientAccountId, null, DateTime.Now, DateTime.Now, amountToPay, "Other Party", null, null, "[UT] Receipt Invoice", null, null,
                paymentInfo,
                new[]
                        {
                            new AllocationTarget
                                {
                                    AllocationTargetType = AllocationTargetTypes.Invoice,
                                    InvoiceID = invoice.InvoiceID,
                                    AmountApplied = amountToPay,
                                    Description = string.Format("[UT] Payment of Invoice {0}", invoice.InvoiceID)
                                }
                        }
            );

            return transaction;
        }

        /// <summary>
        /// Switches to the given user. The service's impersonation call supplies the token and
        /// roles, and the employee linked to that user supplies the identity and its group
        /// memberships. The returned context is already active, and the caller must dispose it.
        /// </summary>
        protected ImpersonationContext Impersonate(long userId)
        {
            var auth = ProfileService.Impersonate(userId);
            var user = auth.User;
            var internalUser = EntityTranslatorService.Translate<Employee>(BusinessCoreService.GetEmployeeByUserID(userId));

            var identity = new BDIdentity(internalUser, internalUser.Entity.User, internalUser.Entity.User.MemberOf.Select(m => m.Group).ToArray());
            var principal = new BDPrincipal(identity, auth.Token, user.Roles);

            var impCtx = new ImpersonationContext(principal);
            impCtx.Impersonate();
            return impCtx;
        }

        /// <summary>
        /// First throws InvalidOperationException when no payment method has this type.
        /// </summary>
        public long GetPaymentMethodID(PaymentMethodType type)
        {
            return AccountingService.FindPaymentMethods().Where(pm => pm.PaymentMethodType == (short)type).Select(p => p.PaymentMethodID).First();
        }

        /// <summary>
        /// Puts amount into the division's trust journal as a receipt and allocates all of it to
        /// the matter.
        /// </summary>
        public void AddTrustReceipt(decimal amount, long divisionId, long matterId)
        {
            var ad = AccountingService.FindAccountingDivisions().Where(div => div.Division.DivisionID == divisionId).FirstOrDefault();
            var trustJournal = AccountingService.GetJournal(ad.AccountingDivision.TrustJournalID);
            var clientAccountId = trustJournal.JournalAccounts.Where(ja => ja.JournalAccount.AccountType == (short)AccountType.ClientAccount).Select(ja => ja.Account.AccountID).FirstOrDefault();
            AccountingService.SaveTrustReceipt(divisionId, trustJournal.Journal.JournalID, clientAccountId, null, DateTime.Now, DateTime.Now, amount, "Other Party", null, null, "[UT] Trust Receipt for Retained Money", null, null,
                new PaymentData { PaymentMethodID = 1 },
                new[] { new AllocationTarget { AllocationTargetType = AllocationTargetTypes.Matter, MatterID = matterId, AmountApplied = amount, Description = "[UT] Trust Receipt for unit test" } }
            );
        }

        #region compare journal entries

        /// <summary>
        /// With isDebit null, the assertion fails if any entry of that account type exists on
        /// either side, whatever its amount or tax.
        /// </summary>
        protected virtual void AssertHasNoEntry(Transaction transaction, AccountType accountType, bool? isDebit, Journal journal)
        {
            Assert.False(HasEntry(transaction, accountType, isDebit, null, null, null, journal));
        }

        protected virtual void AssertHasEntry(Transaction transaction, AccountType accountType, bool isDebit, Journal journal)
        {
            Assert.True(HasEntry(transaction, accountType, isDebit, journal));
        }

        protected virtual void AssertHasEntry(Transaction transaction, AccountType accountType, bool isDebit, decimal amount, Journal journal)
        {
            AssertHasEntry(transaction, accountType, isDebit, amount, null, null, journal);
        }

        /// <summary>
        /// The failure message shows the expected side, the account type, the amount to four places
        /// and the tax code and tax, followed by the whole transaction.
        /// </summary>
        protected virtual void AssertHasEntry(Transaction transaction, AccountType accountType, bool isDebit, decimal amount, decimal? tax, TaxCode? taxCode, Journal journal)
        {
            var hasEntry = HasEntry(transaction, accountType, isDebit, amount, tax, taxCode, journal);
            Assert.True(
                hasEntry,
                "Expecting " + (isDebit ? "DR " : "CR ") + accountType.ToString() + " " + amount.ToString("0.0000") + " (" + taxCode.ToString() + ": " + tax.ToString() + ")" +
                "\nActual transaction: " + transaction);
        }

        protected virtual bool HasEntry(Transaction transaction, AccountType accountType, bool isDebit, Journal journal)
        {
            return HasEntry(transaction, accountType, isDebit, null, journal);
        }
        protected virtual bool HasEntry(Transaction transaction, AccountType accountType, bool isDebit, decimal? amount, Journal journal)
        {
            return HasEntry(transaction, accountType, isDebit, amount, null, null, journal);
        }
        /// <summary>
        /// An entry matches when every non-null filter agrees, so null arguments work as wildcards.
        /// The entry's account must belong to journal with the requested type. Amount and tax are
        /// compared after Decimal.Round to two places, which rounds midpoints to even by default,
        /// so 110.004 matches 110.00.
        /// </summary>
        protected virtual bool HasEntry(Transaction transaction, AccountType accountType, bool? isDebit, decimal? amount, decimal? tax, TaxCode? taxCode, Journal journal)
        {
            return transaction.JournalEntries.FirstOrDefault(je =>
                (isDebit == null || je.IsDebit == isDebit)
                && journal.JournalAccounts.Any(ja => ja.AccountID == je.AccountID && ja.AccountType == (short)accountType)
                && (amount == null || Decimal.Round(je.Amount, 2) == Decimal.Round(amount.Value, 2))
                && (tax == null || Decimal.Round(je.Tax, 2) == Decimal.Round(tax.Value, 2))
                && (taxCode == null || je.TaxCode == (long)taxCode)
            ) != null;
        }

        #endregion
    }
}
