/*
 * Entity Framework 6 context for the application's database. It publishes a DbSet for each mapped
 * entity type. It shapes the model by swapping several built-in conventions and loading
 * configuration classes from this assembly. It retries SaveChanges when an optimistic concurrency
 * conflict occurs. The constructors differ only in how the connection is supplied and whether they
 * register the migrate-to-latest initializer, which EF runs the first time a context of this type
 * is initialized in the process.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;

using LANBEREX.Infrastructure.Domain.Migrations;

namespace LANBEREX.Infrastructure.Domain
{
	public class EvlaLinDataContext : BaseDbContext
	{
		/// <summary>
		/// Reads the connection string named EvlaLinDataContext from the config file and migrates
		/// on first use.
		/// </summary>
		public EvlaLinDataContext()
			: this("name=EvlaLinDataContext")
		{}

		/// <summary>
		/// Saves with up to three attempts and settles each concurrency conflict in favour of the
		/// values held in this context. After a DbUpdateConcurrencyException, the original values
		/// of each conflicting entry are replaced with the row as it now stands in the database.
		/// The next attempt's concurrency check then matches, and this context's current values
		/// overwrite the other writer's changes.
		/// </summary>
		public override int SaveChanges()
		{
			// Holds the count returned by the attempt that succeeds. The loop only ends normally
			// after a success, because a third failure throws, so the initial 0 is never what gets
			// returned.
			int res = 0;

			// Looping count
			int attempts = 3;
			// Set only after base.SaveChanges returns without throwing; together with the attempt
			// count, it ends the loop.
			bool persistSaveChanges = false;

			// The loop body runs at least once, so even a context with no pending changes makes
			// one save call.
			do
			{
				// Only concurrency conflicts are retried. Any other exception from
				// base.SaveChanges, including other DbUpdateException types, leaves on the first
				// attempt.
				try
				{
					// Decremented before the save so the catch block sees how many attempts are
					// left. A conflict on try one leaves 2, on try two leaves 1, and on try three
					// leaves 0, which rethrows.
					attempts--;

					res = base.SaveChanges();
					persistSaveChanges = true;
				}
				catch (DbUpdateConcurrencyException ex)
				{
					// On the third conflict the exception propagates with its original stack, and
					// the entries it names are not refreshed.
					if (attempts <= 0)
					{
						throw;
					}

					// See https://msdn.microsoft.com/en-us/library/gg696964.aspx
					foreach (var entry in ex.Entries)
					{
						// Only OriginalValues is refreshed, so the edits held in CurrentValues
						// survive. The next attempt compares against the row's latest values and
						// writes this context's values over them.
						entry.OriginalValues.SetValues(entry.GetDatabaseValues());
					}
				}
			} while (!persistSaveChanges && attempts > 0);

			return res;
		}

		/// <summary>
		/// EF builds and caches the model once per context type, so changes here take effect only
		/// when a new model is built.
		/// </summary>
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// With this convention removed, required one-to-many relationships no longer cascade
			// deletes by default. Deleting a principal does not remove its dependents unless a
			// configuration class turns on WillCascadeOnDelete for that relationship.
			modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
			// Tables are named for their entity type (dbo.Account), as the migrations create them.
			modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
			// Registers the EntityTypeConfiguration and ComplexTypeConfiguration classes found in
			// this context's assembly, so per-entity mappings live in those classes rather than
			// here.
			modelBuilder.Configurations.AddFromAssembly(typeof(EvlaLinDataContext).Assembly);
			// Replaces EF's default decimal(18,2) mapping with decimal(29,10), which allows up to
			// nineteen digits before the point and ten after it. A value such as 1234.5678901234
			// keeps all ten fractional digits instead of being rounded to 1234.57. Properties
			// given an explicit precision in a configuration class keep that setting.
			modelBuilder.Conventions.Remove<DecimalPropertyConvention>();
			modelBuilder.Conventions.Add(new DecimalPropertyConvention(29, 10));
		}

		/// <summary>
		/// The sets are virtual so a derived or mocked context can replace them. EF names each
		/// table after its entity type, not after these property names, unless a configuration
		/// class maps it elsewhere; SystemInfoes, for example, still maps by the SystemInfo type.
		/// </summary>
		public virtual DbSet<Account> Accounts { get; set; }
        public virtual DbSet<AccountBudget> AccountBudgets { get; set; }
        public virtual DbSet<AccountBudgetSet> AccountBudgetSets { get; set; }
		public virtual DbSet<AccountCategory> AccountCategories { get; set; }
		public virtual DbSet<AccountingDivision> AccountingDivisions { get; set; }
		public virtual DbSet<AccountingEntry> AccountingEntries { get; set; }
		public virtual DbSet<AccountingEvent> AccountingEvents { get; set; }
		public virtual DbSet<AccountingMatter> AccountingMatters { get; set; }
		public virtual DbSet<Address> Addresses { get; set; }
		public virtual DbSet<AgingAnalysisFact> AgingAnalysisFacts { get; set; }
		public virtual DbSet<AggregateMetricHistory> AggregateMetricHistory { get; set; }
		public virtual DbSet<ApprovalJob> ApprovalJobs { get; set; }
		public virtual DbSet<ApprovalStep> ApprovalSteps { get; set; }
		public virtual DbSet<ApprovalStream> ApprovalStreams { get; set; }
		public virtual DbSet<ApprovalTask> ApprovalTasks { get; set; }
		public virtual DbSet<AssociationType> AssociationTypes { get; set; }
		public virtual DbSet<AuditEntry> AuditEntries { get; set; }
		public virtual DbSet<AutoText> AutoText { get; set; }
		public virtual DbSet<BankFeedAccount> BankFeedAccounts { get; set; }
		public virtual DbSet<BankFeedFirm> BankFeedFirms { get; set; }
		public virtual DbSet<BankFeedLog> BankFeedLogs { get; set; }
		public virtual DbSet<BankFeedSite> BankFeedSites { get; set; }
		public virtual DbSet<BankFeedTransaction> BankFeedTransactions { get; set; }
		public virtual DbSet<BankFeedUnmatched> BankFeedUnmatched { get; set; }
		public virtual DbSet<BillingPlan> BillingPlans { get; set; }
		public virtual DbSet<BillingPlanStage> BillingPlanStages { get; set; }
		public virtual DbSet<BillingGrade> BillingGrade { get; set; }
		public virtual DbSet<BPAYMapping> BPAYMappings { get; set; }
		public virtual DbSet<ChequeRequisition> ChequeRequisitions { get; set; }
		public virtual DbSet<Client> Clients { get; set; }
        public virtual DbSet<ClientAssociate> ClientAssociates { get; set; }
        public virtual DbSet<ClientPropertyValue> ClientPropertyValues { get; set; }
        public virtual DbSet<ClientLabel> ClientLabels { get; set; }
        public virtual DbSet<ConfigurationSetting> ConfigurationSettings { get; set; }
        public virtual DbSet<Contact> Contacts { get; set; }
		public virtual DbSet<ControlledMoneyLedger> ControlledMoneyLedgers { get; set; }
		public virtual DbSet<Costing> Costings { get; set; }
		public virtual DbSet<CostCentre> CostCentres { get; set; }
		public virtual DbSet<CreditNote> CreditNotes { get; set; }
		public virtual DbSet<CubeLayout> CubeLayouts { get; set; }
		public virtual DbSet<DashboardLayout> DashboardLayouts { get; set; }
		public virtual DbSet<DebtorPlan> DebtorPlans { get; set; }
		public virtual DbSet<DebtorPlanStage> DebtorPlanStages { get; set; }
		public virtual DbSet<DEFTMapping> DEFTMappings { get; set; }
		public virtual DbSet<DepositSlip> DepositSlips { get; set; }
		public virtual DbSet<DepositSlipPayment> DepositSlipPayments { get; set; }
		public virtual DbSet<Disbursement> Disbursements { get; set; }
		public virtual DbSet<DisbursementCategory> DisbursementCategories { get; set; }
		public virtual DbSet<DisbursementSet> DisbursementSets { get; set; }
        public virtual DbSet<Discount> Discount { get; set; }
        public virtual DbSet<Division> Divisions { get; set; }
		public virtual DbSet<JalravelMap> JalravelMaps { get; set; }
		public virtual DbSet<Document> Documents { get; set; }
        public virtual DbSet<DocumentPacket> DocumentPackets { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
		public virtual DbSet<EmployeeBudget> EmployeeBudgets { get; set; }
        public virtual DbSet<EmployeeBillingGrade> EmployeeBillingGrade { get; set; }
        public virtual DbSet<EmployeeClient> EmployeeClients { get; set; }
		public virtual DbSet<EmployeeMatter> EmployeeMatters { get; set; }
		public virtual DbSet<EmployeePropertyValue> EmployeePropertyValues { get; set; }
		public virtual DbSet<Entity> Entities { get; set; }
        public virtual DbSet<EntityAssociation> EntityAssociations { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<FactProcessTask> FactProcessTasks { get; set; }
		public virtual DbSet<FeeAnalysisFact> FeeAnalysisFacts { get; set; }
		public virtual DbSet<FeeScale> FeeScales { get; set; }
        public virtual DbSet<Group> Groups { get; set; }
        public virtual DbSet<GroupMembership> GroupMemberships { get; set; }
		public virtual DbSet<InterestRateBand> InterestRateBands { get; set; }
		public virtual DbSet<InterestEntry> InterestEntries { get; set; }
		public virtual DbSet<Invoice> Invoices { get; set; }
		public virtual DbSet<InvoiceAllocation> InvoiceAllocations { get; set; }
		public virtual DbSet<InvoiceInstalmentPlan> InvoiceInstalmentPlan { get; set; }
		public virtual DbSet<InvoiceItem> InvoiceItems { get; set; }
		public virtual DbSet<InvoiceLabel> InvoiceLabels { get; set; }
		public virtual DbSet<InvoiceNote> InvoiceNotes { get; set; }
		public virtual DbSet<Journal> Journals { get; set; }
		public virtual DbSet<JournalAccount> JournalAccounts { get; set; }
		public virtual DbSet<JournalEntry> JournalEntries { get; set; }
        public virtual DbSet<Label> Labels { get; set; }
        public virtual DbSet<Ledger> Ledgers { get; set; }
		public virtual DbSet<LedgerEntry> LedgerEntries { get; set; }
		public virtual DbSet<Lodgement> Lodgements { get; set; }
        public virtual DbSet<LocalStorage> LocalStorage { get; set; }
        public virtual DbSet<Matter> Matters { get; set; }
		public virtual DbSet<MatterAssociate> MatterAssociates { get; set; }
		public virtual DbSet<MatterBillingStage> MatterBillingStages { get; set; }
		public virtual DbSet<MatterBudget> MatterBudgets { get; set; }
		public virtual DbSet<MatterLabel> MatterLabels { get; set; }
		public virtual DbSet<MatterNotification> MatterNotifications { get; set; }
		public virtual DbSet<MatterPropertyValue> MatterPropertyValues { get; set; }
		public virtual DbSet<MatterSummaryFact> MatterSummaryFacts { get; set; }
		public virtual DbSet<MatterWorkflow> MatterWorkflows { get; set; }
		public virtual DbSet<MYOBDataFile> MYOBDataFiles { get; set; }
		public virtual DbSet<MYOBTransactionMapping> MYOBTransactionMappings { get; set; }
		public virtual DbSet<Notification> Notifications { get; set; }
		public virtual DbSet<NumberSequence> NumberSequences { get; set; }
        public virtual DbSet<Payment> Payments { get; set; }
		public virtual DbSet<PaymentMethod> PaymentMethods { get; set; }
		public virtual DbSet<PaymentSlip> PaymentSlips { get; set; }
		public virtual DbSet<PaymentSlipPayment> PaymentSlipPayments { get; set; }
		public virtual DbSet<ProfileType> ProfileTypes { get; set; }
		public virtual DbSet<Property> Properties { get; set; }
		public virtual DbSet<PropertyValue> PropertyValues { get; set; }
		public virtual DbSet<RateDefinition> RateDefinitions { get; set; }
		public virtual DbSet<RateSet> RateSets { get; set; }
		public virtual DbSet<Reconciliation> Reconciliations { get; set; }
		public virtual DbSet<ReportDefinition> ReportDefinitions { get; set; }
		public virtual DbSet<ResourceACL> ResourceACLs { get; set; }
		public virtual DbSet<ResourceACLEntry> ResourceACLEntries { get; set; }
		public virtual DbSet<Role> Roles { get; set; }
		public virtual DbSet<SafeCustodyHistory> SafeCustodyHistories { get; set; }
		public virtual DbSet<ScheduledJob> ScheduledJobs { get; set; }
		public virtual DbSet<SecurityTemplateACL> SecurityTemplateACLs { get; set; }
		public virtual DbSet<SecurityTemplateACLEntry> SecurityTemplateACLEntries { get; set; }
		public virtual DbSet<Subscription> Subscriptions { get; set; }
		public virtual DbSet<Supplier> Suppliers { get; set; }
		public virtual DbSet<SupplierPropertyValue> SupplierPropertyValues { get; set; }
		public virtual DbSet<SystemInfo> SystemInfoes { get; set; }
		public virtual DbSet<Task> Tasks { get; set; }
		public virtual DbSet<TaskType> TaskTypes { get; set; }
		public virtual DbSet<TaskTypeFeeScale> TaskTypeFeeScales { get; set; }
		public virtual DbSet<TaxCodeDefinition> TaxCodeDefinitions { get; set; }
		public virtual DbSet<Transaction> Transactions { get; set; }
		public virtual DbSet<TransactionLabel> TransactionLabels { get; set; }
		public virtual DbSet<TransitEntry> TransitEntries { get; set; }
		public virtual DbSet<UnallocatedEntry> UnallocatedEntries { get; set; }
		public virtual DbSet<User> Users { get; set; }
		public virtual DbSet<UserRole> UserRoles { get; set; }
		public virtual DbSet<WorkflowDefinition> WorkflowDefinitions { get; set; }
		public virtual DbSet<WorkItemEntry> WorkItemEntries { get; set; }
		public virtual DbSet<SupplierDetailHistory> SupplierDetailsHistories { get; set; }
		public virtual DbSet<WorkItemTag> WorkItemTags { get; set; }
		public virtual DbSet<VATReturnHistory> VATReturnHistories { get; set; }
		public virtual DbSet<VATReturnHistoryTransaction> VATReturnHistoryTransactions { get; set; }
        public virtual DbSet<AutoBillingSchedule> AutoBillingSchedules { get; set; }
        public virtual DbSet<PurchasePrepayment> PurchasePrepayments { get; set; }
        #region Constructors

        /// <summary>
        /// Accepts either a full connection string or a "name=..." reference to a config entry, and
        /// always registers the migration initializer.
        /// </summary>
        public EvlaLinDataContext(string nameOrConnectionString)
            : this(nameOrConnectionString, false)
        {
        }

        public EvlaLinDataContext(string nameOrConnectionString, bool doNotMigrate)
            : base(nameOrConnectionString)
        {
            // Database.SetInitializer is static and keyed by context type. This registration
            // therefore applies to every EvlaLinDataContext in the process, and passing true later
            // does not remove an initializer that an earlier instance registered.
            if (!doNotMigrate)
            {
                // The true argument makes migrations run over the connection of the context that
                // triggers initialization, instead of a connection looked up from configuration.
                // The upgrade happens on the first query or save, or on an explicit
                // Database.Initialize call.
                Database.SetInitializer(new MigrateDatabaseToLatestVersion<EvlaLinDataContext, Configuration>(true));
            }
        }

		/// <summary>
		/// contextOwnsConnection is handed to the base constructor; under DbContext's rule, true
		/// means disposing the context disposes the connection too, while false leaves the caller
		/// responsible for it.
		/// </summary>
		public EvlaLinDataContext(DbConnection connection, bool contextOwnsConnection, bool doNotMigrate)
			: base(connection, contextOwnsConnection) {
			if (!doNotMigrate) {
				// Same static, process-wide registration as the string-based constructor.
				Database.SetInitializer(new MigrateDatabaseToLatestVersion<EvlaLinDataContext, Configuration>(true));
			}
		}

        #endregion
    }
}
