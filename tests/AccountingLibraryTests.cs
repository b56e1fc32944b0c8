using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Library.EntityTranslators;
using LANBEREX.Accounting.Library.Utils;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Library;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Library.Unity;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Xunit;
using MatterPropertyID = LANBEREX.Accounting.Interface.Constants.MatterPropertyID;

namespace Program.Tests
{
    // 060/061: entity translation through the translator service as 057's shared fixture joins it
    // (look-up cache in the container, business-core translators built up), the transaction
    // builder and reversals on the EF6 model without a database, fee totals and property types.
    public class AccountingLibraryTests
    {
        private const string ConnectionString = "Data Source=localhost;Initial Catalog=EvlaLin;Integrated Security=True";

        static AccountingLibraryTests()
        {
            // The EF6 configuration without a server that the domain tests set.
            RuntimeHelpers.RunClassConstructor(typeof(InfrastructureDomainTests).TypeHandle);
        }

        private static IEntityTranslatorService Translators()
        {
            var container = new ManagedContainer();
            container.Services.Add<ILookUpCacheService>(LookUpCacheService.Instance);
            var service = new EntityTranslatorService();
            container.Services.Add<IEntityTranslatorService>(service);
            service.RegisterEntityTranslator(container.BuildUpAndRegister<EntityTranslator>(new EntityTranslator()));
            service.RegisterEntityTranslator(container.BuildUpAndRegister<ClientTranslator>(new ClientTranslator()));
            service.RegisterEntityTranslator(container.BuildUpAndRegister<EntityAssociationTranslator>(new EntityAssociationTranslator()));
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.AccountingMatterTranslator());
            service.RegisterEntityTranslator(new AccountingEventTranslator());
            return service;
        }

        private static Entity Person(string name)
        {
            return new Entity { FullName = name, SortName = name, Initials = name.Substring(0, 2) };
        }

        [Fact]
        public void AMatterReportCarriesItsPeopleBillingContactsAndPropertiesAndComesBack()
        {
            var service = Translators();
            var client = new Client { ClientID = 7001, ClientNumber = "C-7", Entity = Person("Acme Pty") };
            client.ClientAssociates.Add(new ClientAssociate { AssociationTypeID = AssociationTypeID.ClientBillingContact, Entity = Person("Accounts Dept") });
            var matter = new Matter { MatterID = 7001, MatterNumber = "M-1", Details = "Sale of land", Client = client, ClientID = 7001, Status = (short)MatterStatusType.OnHold };
            matter.EmployeeMatters.Add(new EmployeeMatter { AssociationTypeID = AssociationTypeID.MatterResponsiblePerson, Employee = new Employee { EmployeeID = 1, Entity = Person("Rita Responsible") } });
            matter.EmployeeMatters.Add(new EmployeeMatter { AssociationTypeID = AssociationTypeID.MatterActingPerson, Employee = new Employee { EmployeeID = 2, Entity = Person("Alan Acting") } });
            matter.EmployeeMatters.Add(new EmployeeMatter { AssociationTypeID = AssociationTypeID.MatterTeamMemberPerson, Employee = new Employee { EmployeeID = 3, Entity = Person("Asha Assisting") } });
            matter.MatterAssociates.Add(new MatterAssociate { AssociationTypeID = AssociationTypeID.MatterBillingContact, Entity = Person("Bill Payer") });
            matter.MatterPropertyValues.Add(new MatterPropertyValue { PropertyID = MatterPropertyID.MatterCategories, PropertyValue = SqlVariant.Wrap("Conveyancing") });
            matter.MatterPropertyValues.Add(new MatterPropertyValue { PropertyID = MatterPropertyID.FeeBasis, PropertyValue = SqlVariant.Wrap("Fixed") });
            matter.MatterPropertyValues.Add(new MatterPropertyValue { PropertyID = MatterPropertyID.DebtorStatus, PropertyValue = SqlVariant.Wrap("Overdue") });

            var report = service.Translate<MatterReportAggregate>(matter);

            Assert.Equal(new object[] { "Acme Pty", "Conveyancing", "Fixed", "Overdue", "On hold" }, new object[] { report.ClientName, report.MatterCategory, report.FeeBasis, report.DebtorStatus, report.Status });
            Assert.Equal(new object[] { 1L, "Rita Responsible", 2L, "Alan Acting", 3L, "Asha Assisting" },
                new object[] { report.ResponsiblePersonID, report.ResponsiblePerson, report.ActingPersonID, report.ActingPerson, report.AssistingPersonID, report.AssistingPerson });
            Assert.Equal(new[] { "Bill Payer", "Accounts Dept" }, new[] { report.MatterBillingContactName, report.ClientBillingContactName });

            var back = service.Translate<Matter>(report);
            Assert.Equal("Conveyancing", back.MatterPropertyValues.Single(p => p.PropertyID == MatterPropertyID.MatterCategories).PropertyValue.StringValue);
            Assert.Equal(new[] { AssociationTypeID.MatterResponsiblePerson, AssociationTypeID.MatterActingPerson, AssociationTypeID.MatterTeamMemberPerson },
                back.EmployeeMatters.Select(em => em.AssociationTypeID).ToArray());
            Assert.Equal(AssociationTypeID.MatterBillingContact, back.MatterAssociates.Single(a => a.Entity.FullName == "Bill Payer").AssociationTypeID);
        }

        [Fact]
        public void AClientReportTakesTheBillingContactOrElseTheClientItself()
        {
            var service = Translators();
            var client = new Client { ClientID = 7101, Entity = new Entity { EntityID = 10, SortName = "Acme", FullName = "Acme Pty Ltd" } };
            Assert.Equal(10L, service.Translate<ClientReportAggregate>(client).BillingEntityID);

            client.ClientAssociates.Add(new ClientAssociate { AssociationTypeID = AssociationTypeID.ClientBillingContact, Entity = new Entity { EntityID = 11, FullName = "Accounts Dept" } });
            var report = service.Translate<ClientReportAggregate>(client);
            Assert.Equal(new object[] { 11L, "Accounts Dept" }, new object[] { report.BillingEntityID, report.BillingName });

            var back = service.Translate<Client>(report);
            Assert.Equal(AssociationTypeID.ClientBillingContact, back.ClientAssociates.Single().AssociationTypeID);
        }

        // Stored events of the obsolete office payment kinds are office payments; a type that no
        // event class serves is refused with its fault code.
        [Fact]
        public void StoredEventsBecomeTheirEventClassesAndAnUnknownTypeIsRefused()
        {
            var service = Translators();
            var stored = new AccountingEvent { EventType = (short)AccountingEventType.OfficePayingDisbursement };
            Assert.IsType<OfficePaymentEvent>(service.Translate<IAccountingEvent>(stored));
            Assert.IsType<TrustReceiptEvent>(service.Translate<IAccountingEvent>(new AccountingEvent { EventType = (short)AccountingEventType.TrustReceipt }));

            var fault = Assert.Throws<FaultException<AccountingFault>>(() => service.Translate<IAccountingEvent>(new AccountingEvent { EventType = (short)AccountingEventType.ApplyInterest }));
            Assert.Equal(AccountingErrorCode.EventNotSupported, fault.Detail.ErrorCode);
        }

        private static Journal OfficeJournal()
        {
            var journal = new Journal { JournalID = 5 };
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.Cash, AccountID = 1, Account = new Account { AccountID = 1 } });
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.FeesRevenue, AccountID = 2, Account = new Account { AccountID = 2 } });
            return journal;
        }

        [Fact]
        public void TheBuilderMergesPostingsIntoABalancedTransaction()
        {
            using (var db = new EvlaLinDataContext(ConnectionString, true))
            {
                var builder = new TransactionBuilder(db, OfficeJournal());
                builder.Debit(AccountType.Cash, 60);
                builder.Debit(AccountType.Cash, 40);
                builder.Credit(AccountType.FeesRevenue, 100);

                var tx = builder.GetTransaction(null, "R-1", TransactionType.Receipt, new DateTime(2025, 3, 1), "Client", "Fees", null);

                Assert.Equal(100m, tx.Amount);
                Assert.Equal(new[] { "1:True:100", "2:False:100" }, tx.JournalEntries.Select(je => je.AccountID + ":" + je.IsDebit + ":" + je.Amount).OrderBy(s => s).ToArray());
            }
        }

        [Fact]
        public void TheBuilderRefusesUnbalancedShortAndUnevenLedgerTransactions()
        {
            using (var db = new EvlaLinDataContext(ConnectionString, true))
            {
                var unbalanced = new TransactionBuilder(db, OfficeJournal());
                unbalanced.Debit(AccountType.Cash, 100);
                unbalanced.Credit(AccountType.FeesRevenue, 90);
                AssertFault(AccountingErrorCode.DebitCreditAmountMismatch, () => unbalanced.GetTransaction(null, "R-2", TransactionType.Receipt, DateTime.Today, null, null, null));

                var oneSided = new TransactionBuilder(db, OfficeJournal(), new Transaction { TransactionType = (short)TransactionType.Receipt });
                oneSided.Debit(AccountType.Cash, 100);
                AssertFault(AccountingErrorCode.MissingJournalOrLedgerEntries, () => oneSided.GetTransaction());

                var transfer = new TransactionBuilder(db, OfficeJournal(), new Transaction { TransactionType = (short)TransactionType.LedgerTransfer });
                transfer.Link(new LedgerEntry { IsDebit = true, Amount = 250 });
                transfer.Link(new LedgerEntry { IsDebit = false, Amount = 200 });
                AssertFault(AccountingErrorCode.InvalidLedgerEntries, () => transfer.GetTransaction());
                transfer.Link(new LedgerEntry { IsDebit = false, Amount = 50 });
                Assert.Equal(3, transfer.GetTransaction().LedgerEntries.Count);
            }
        }

        [Fact]
        public void TaxCollectedOnASupplyIsPostedToTheTaxCollectedAccountNotTheTaxPaidOne()
        {
            using (var db = new EvlaLinDataContext(ConnectionString, true))
            {
                var journal = OfficeJournal();
                journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.TaxPaid, TaxCodeDefinitionID = 7, AccountID = 3, Account = new Account { AccountID = 3 } });
                journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.TaxCollected, TaxCodeDefinitionID = 7, AccountID = 4, Account = new Account { AccountID = 4 } });

                Assert.Equal(4, new TransactionBuilder(db, journal).GetTaxCollectionAccount(7).AccountID);
            }
        }

        // A reversal dated earlier on the original's day is posted just after the original; an
        // earlier day is refused, and so is reversing a reversal.
        [Fact]
        public void AReversalNeverPrecedesItsOriginalAndIsNotReversedAgain()
        {
            using (var db = new EvlaLinDataContext(ConnectionString, true))
            {
                var posted = new DateTime(2025, 3, 1, 15, 0, 0);
                var original = new Transaction { TransactionDate = posted, Amount = 100 };
                original.JournalEntries.Add(new JournalEntry { AccountID = 1, IsDebit = true, Amount = 100, Tax = 0 });

                var reversal = TransactionUtils.MakeReversalTransaction(db, original, "REV-1", posted.AddHours(-3), "mistake");

                Assert.True(reversal.TransactionDate > posted && reversal.TransactionDate < posted.AddSeconds(1));
                Assert.Equal(-100m, reversal.JournalEntries.Single().Amount);
                AssertFault(AccountingErrorCode.TransactionAlreadyReversed, () => TransactionUtils.MakeReversalTransaction(db, reversal, "REV-2", posted.AddDays(1), null));
                AssertFault(AccountingErrorCode.CannotDateReversalEarlierThanOriginal,
                    () => TransactionUtils.MakeReversalTransaction(db, new Transaction { TransactionDate = posted }, "REV-3", posted.AddDays(-1), null));
            }
        }

        [Fact]
        public void TimedFeesAreChargedByTimeAndOtherItemsByUnits()
        {
            var timed = new WorkItemEntry { WorkItemTypeID = (short)WorkItemType.TimedFee, Units = 30, Rate = 12m, DurationTicks = TimeSpan.FromMinutes(25).Ticks };
            var itemised = new WorkItemEntry { WorkItemTypeID = (short)WorkItemType.ItemisedFee, Units = 3, Rate = 12m };

            Assert.Equal(36m, CostCalculator.GetWorkItemTotal(timed));
            Assert.Equal(36m, CostCalculator.GetWorkItemTotal(itemised));
            var total = LANBEREX.Accounting.Library.Expressions.WorkItemEntryExpressions.ExTaxTotal(6).Compile();
            Assert.Equal(60m, total(new WorkItemEntry { WorkItemTypeID = (short)WorkItemType.TimedFee, Rate = 120m, DurationTicks = TimeSpan.FromMinutes(25).Ticks }));
            Assert.Equal(36m, total(itemised));
        }

        // 057's test data: a made-up time entry is priced as the cost calculator charges it.
        [Fact]
        public void MadeUpWorkItemEntriesArePricedAsTheCostCalculatorCharges()
        {
            for (var i = 0; i < 20; i++)
            {
                var entry = LANBEREX.Infrastructure.UnitTesting.AccountingEntityMaker.MakeWorkItemEntry(1, 2, null, "tester");
                Assert.Equal(Math.Round(CostCalculator.GetWorkItemTotal(entry), 6), Math.Round(entry.Total.Value, 6));
                Assert.Equal("tester", entry.CreatedBy);
            }
        }

        [Fact]
        public void APropertyTreeTakesTheSubtypeOfItsPropertyType()
        {
            var prop = new Property { PropertyName = "Start date" };
            prop.Properties.Add(new Property { PropertyName = "Day" });

            PropertyUtils.Convert(ref prop, PropertyType.EmployeeProperty);

            Assert.IsType<EmployeeProperty>(prop);
            Assert.Equal("Start date", prop.PropertyName);
            Assert.IsType<EmployeeProperty>(prop.Properties.Single());
            Assert.IsType<MatterProperty>(PropertyUtils.Create(PropertyType.MatterProperty));
        }

        private static void AssertFault(AccountingErrorCode code, Action action)
        {
            var fault = Assert.Throws<FaultException<AccountingFault>>(action);
            Assert.Equal(code, fault.Detail.ErrorCode);
        }
    }
}
