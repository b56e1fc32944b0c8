/*
 * Reverses the schema built by the InitialCreate Code First migration for Entity Framework 6,
 * taking the database back to empty. Down() works in three phases. First it drops the foreign-key
 * constraints between the listed tables, then the indexes on foreign-key columns, then the tables
 * themselves. The phase order matters because a relational database refuses to drop a table that
 * another table's foreign key still references. Only once those references are gone can the table
 * drops run in an order that ignores which table points at which.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Runs when the database is migrated to a point before InitialCreate, for example
        /// Update-Database with a target of $InitialDatabase. Each call below only appends a
        /// migration operation rather than running SQL at once, so the order of the calls is the
        /// order of the statements the SQL generator emits. Running it deletes every row in the
        /// dropped tables, and nothing here copies data out first.
        /// </summary>
        public override void Down()
        {
            // DropForeignKey(dependentTable, dependentColumn, principalTable) rebuilds the
            // constraint name that EF generates by convention,
            // FK_<dependent>_<principal>_<column>. Here that is
            // FK_dbo.Subscription_dbo.Notification_NotificationID, so the constraint in the
            // database must still carry that generated name for the statement to find it.
            DropForeignKey("dbo.Subscription", "NotificationID", "dbo.Notification");
            DropForeignKey("dbo.MYOBTransactionMapping", "DataFileID", "dbo.MYOBDataFile");
            DropForeignKey("dbo.BankFeedTransaction", "BankFeedAccountID", "dbo.BankFeedAccount");
            DropForeignKey("dbo.BankFeedAccount", "BankFeedSiteID", "dbo.BankFeedSite");
            DropForeignKey("dbo.AccountBudget", "AccountID", "dbo.Account");
            DropForeignKey("dbo.ChequeRequisition", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.ChequeRequisition", "TargetDivisionID", "dbo.Division");
            // ChequeRequisition points at dbo.Employee through three columns: RequesterID,
            // IssuerID and ApproverID. The column name is part of the generated constraint name,
            // so each link is a separate constraint with its own call. Leaving one out would keep
            // dbo.Employee referenced and make its later DropTable fail.
            DropForeignKey("dbo.ChequeRequisition", "RequesterID", "dbo.Employee");
            DropForeignKey("dbo.ChequeRequisition", "PaymentID", "dbo.Payment");
            DropForeignKey("dbo.ChequeRequisition", "IssuerID", "dbo.Employee");
            DropForeignKey("dbo.ChequeRequisition", "OtherEntityID", "dbo.Entity");
            DropForeignKey("dbo.ChequeRequisition", "ApproverID", "dbo.Employee");
            DropForeignKey("dbo.ChequeRequisition", "AccountingMatterID", "dbo.AccountingMatter");
            // AccountingMatter holds three separate links into dbo.Ledger (TrustLedgerID,
            // OfficeLedgerID and DisbursementLedgerID) plus one to dbo.Matter. All four must be
            // removed before dbo.Ledger and dbo.Matter can be dropped in the table phase.
            DropForeignKey("dbo.AccountingMatter", "TrustLedgerID", "dbo.Ledger");
            DropForeignKey("dbo.AccountingMatter", "OfficeLedgerID", "dbo.Ledger");
            DropForeignKey("dbo.AccountingMatter", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.AccountingMatter", "DisbursementLedgerID", "dbo.Ledger");
            DropForeignKey("dbo.ControlledMoneyLedger", "LedgerID", "dbo.Ledger");
            DropForeignKey("dbo.LedgerEntry", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.LedgerEntry", "LedgerID", "dbo.Ledger");
            DropForeignKey("dbo.LedgerEntry", "JournalEntryID", "dbo.JournalEntry");
            DropForeignKey("dbo.LedgerEntry", "InvoiceID", "dbo.Invoice");
            DropForeignKey("dbo.LedgerEntry", "DisbursementSetID", "dbo.DisbursementSet");
            DropForeignKey("dbo.LedgerEntry", "DisbursementID", "dbo.Disbursement");
            DropForeignKey("dbo.AccountingEntry", "TransactionID", "dbo.Transaction");
            // This is a self-referencing key: a Transaction row can point at another Transaction
            // through ReversesID. Its constraint sits on the same table it references and is
            // cleared in this phase along with the ones from other tables.
            DropForeignKey("dbo.Transaction", "ReversesID", "dbo.Transaction");
            DropForeignKey("dbo.Transaction", "PaymentID", "dbo.Payment");
            DropForeignKey("dbo.Transaction", "OtherEntityID", "dbo.Entity");
            DropForeignKey("dbo.Transaction", "JournalID", "dbo.Journal");
            DropForeignKey("dbo.DisbursementSet", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.DisbursementSet", "SupplierID", "dbo.Supplier");
            DropForeignKey("dbo.DisbursementSet", "JournalID", "dbo.Journal");
            DropForeignKey("dbo.DisbursementSet", "DivisionID", "dbo.Division");
            DropForeignKey("dbo.Disbursement", "SupplierID", "dbo.Supplier");
            DropForeignKey("dbo.Disbursement", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.Disbursement", "DisbursementSetID", "dbo.DisbursementSet");
            DropForeignKey("dbo.Disbursement", "CostCentreID", "dbo.CostCentre");
            // Client has five foreign keys dropped in a row here, including a self-reference
            // through ParentClientID. After this group, dbo.Client references none of dbo.Entity,
            // dbo.Division, dbo.CostCentre or dbo.ResourceACL.
            DropForeignKey("dbo.Client", "ParentClientID", "dbo.Client");
            DropForeignKey("dbo.Client", "EntityID", "dbo.Entity");
            DropForeignKey("dbo.Client", "DivisionID", "dbo.Division");
            DropForeignKey("dbo.Client", "CostCentreID", "dbo.CostCentre");
            // ACLGuid on Client, ScheduledJob, Division, Matter and CubeLayout, and on
            // ResourceACLEntry, all reference dbo.ResourceACL. In the table phase dbo.ResourceACL
            // is dropped before dbo.Client, which works only because this Client link is already
            // gone.
            DropForeignKey("dbo.Client", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.ScheduledJob", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.ResourceACLEntry", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.Division", "ParentDivisionID", "dbo.Division");
            DropForeignKey("dbo.Division", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.AccountingDivision", "TrustJournalID", "dbo.Journal");
            DropForeignKey("dbo.AccountingDivision", "OfficeJournalID", "dbo.Journal");
            DropForeignKey("dbo.JournalAccount", "TaxCodeDefinitionID", "dbo.TaxCodeDefinition");
            DropForeignKey("dbo.JournalAccount", "SupplierID", "dbo.Supplier");
            DropForeignKey("dbo.JournalAccount", "OtherJournalID", "dbo.Journal");
            DropForeignKey("dbo.JournalAccount", "JournalID", "dbo.Journal");
            DropForeignKey("dbo.JournalEntry", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.JournalEntry", "ReconciliationID", "dbo.Reconciliation");
            DropForeignKey("dbo.JournalEntry", "CostCentreID", "dbo.CostCentre");
            DropForeignKey("dbo.JournalEntry", "AccountID", "dbo.Account");
            DropForeignKey("dbo.Reconciliation", "JournalID", "dbo.Journal");
            DropForeignKey("dbo.Reconciliation", "AccountID", "dbo.Account");
            DropForeignKey("dbo.JournalAccount", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.SafeCustodyHistory", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.Event", "EmployeeID", "dbo.Employee");
            // Employee's link to dbo.Entity is dropped here, and its link to dbo.CostCentre
            // further down. dbo.Employee is both a child of dbo.Entity and a parent of many tables
            // (Task, WorkItemEntry, InvoiceItem, RateDefinition, Document and others), so its
            // inbound keys are spread across this phase.
            DropForeignKey("dbo.Employee", "EntityID", "dbo.Entity");
            DropForeignKey("dbo.EmployeeBudget", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.EmployeeBudget", "BudgetID", "dbo.AccountBudget");
            DropForeignKey("dbo.Document", "CheckOutBy", "dbo.Employee");
            DropForeignKey("dbo.Document", "PacketID", "dbo.DocumentPacket");
            DropForeignKey("dbo.DocumentPacket", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.TransitEntry", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterWorkflow", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterNotification", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterBudget", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterBudget", "BudgetID", "dbo.AccountBudget");
            DropForeignKey("dbo.EmployeeMatter", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.EmployeeMatter", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.EmployeeMatter", "AssociationTypeID", "dbo.AssociationType");
            DropForeignKey("dbo.EmployeeClient", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.EmployeeClient", "ClientID", "dbo.Client");
            DropForeignKey("dbo.EmployeeClient", "AssociationTypeID", "dbo.AssociationType");
            DropForeignKey("dbo.ClientAssociate", "EntityID", "dbo.Entity");
            // Entity references dbo.User through UserID. In the table phase dbo.User is dropped
            // well before dbo.Entity, which depends on this call having removed the link.
            DropForeignKey("dbo.Entity", "UserID", "dbo.User");
            DropForeignKey("dbo.UserRole", "UserID", "dbo.User");
            DropForeignKey("dbo.UserRole", "RoleID", "dbo.Role");
            DropForeignKey("dbo.GroupMembership", "UserID", "dbo.User");
            DropForeignKey("dbo.GroupMembership", "MemberGroupID", "dbo.Group");
            DropForeignKey("dbo.GroupMembership", "GroupID", "dbo.Group");
            DropForeignKey("dbo.ConfigurationSetting", "UserID", "dbo.User");
            DropForeignKey("dbo.AuditEntry", "UserID", "dbo.User");
            // The column on dbo.SupplierPropertyValue that references dbo.Supplier is named
            // MatterID. The call has to use that exact column name, because the column is part of
            // the constraint name being rebuilt.
            DropForeignKey("dbo.SupplierPropertyValue", "MatterID", "dbo.Supplier");
            DropForeignKey("dbo.SupplierPropertyValue", "PropertyID", "dbo.Property");
            DropForeignKey("dbo.Property", "WorkflowDefinitionID", "dbo.WorkflowDefinition");
            DropForeignKey("dbo.PropertyValue", "PropertyID", "dbo.Property");
            DropForeignKey("dbo.PropertyValue", "ParentPropertyValueID", "dbo.PropertyValue");
            DropForeignKey("dbo.Property", "ParentPropertyID", "dbo.Property");
            DropForeignKey("dbo.MatterPropertyValue", "PropertyID", "dbo.Property");
            DropForeignKey("dbo.MatterPropertyValue", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.EmployeePropertyValue", "PropertyID", "dbo.Property");
            DropForeignKey("dbo.EmployeePropertyValue", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.ClientPropertyValue", "PropertyID", "dbo.Property");
            DropForeignKey("dbo.ClientPropertyValue", "ClientID", "dbo.Client");
            DropForeignKey("dbo.Supplier", "SupplierLedgerID", "dbo.Ledger");
            DropForeignKey("dbo.Supplier", "EntityID", "dbo.Entity");
            // Entity also references itself through PrimaryAssociateID. This constraint and the
            // UserID one above are the two keys leaving dbo.Entity, while many other tables' keys
            // point into it.
            DropForeignKey("dbo.Entity", "PrimaryAssociateID", "dbo.Entity");
            DropForeignKey("dbo.MatterAssociate", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterAssociate", "EntityID", "dbo.Entity");
            DropForeignKey("dbo.MatterAssociate", "AssociationTypeID", "dbo.AssociationType");
            DropForeignKey("dbo.Invoice", "TransactionID", "dbo.Transaction");
            // Invoice refers to a parent invoice through ParentInvoiceID, and InvoiceItem has the
            // same pattern with ParentInvoiceItemID further down. Both self-references are dropped
            // as ordinary constraints.
            DropForeignKey("dbo.Invoice", "ParentInvoiceID", "dbo.Invoice");
            DropForeignKey("dbo.Invoice", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.InvoiceItem", "WorkItemEntryID", "dbo.WorkItemEntry");
            DropForeignKey("dbo.WorkItemEntry", "TaskTypeID", "dbo.TaskType");
            DropForeignKey("dbo.TaskType", "TaxCodeDefinitionID", "dbo.TaxCodeDefinition");
            DropForeignKey("dbo.TaskTypeFeeScale", "TaskTypeID", "dbo.TaskType");
            DropForeignKey("dbo.TaskTypeFeeScale", "FeeScaleID", "dbo.FeeScale");
            DropForeignKey("dbo.Task", "WorkItemTaskTypeID", "dbo.TaskType");
            DropForeignKey("dbo.Task", "MatterID", "dbo.Matter");
            // Event links to dbo.Task here and to dbo.Employee earlier in the phase. Both links
            // are gone before dbo.Event and dbo.Task are dropped, in that order, in the table
            // phase.
            DropForeignKey("dbo.Event", "TaskID", "dbo.Task");
            DropForeignKey("dbo.Task", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.Task", "ClientID", "dbo.Client");
            DropForeignKey("dbo.Task", "AssignerEmployeeID", "dbo.Employee");
            DropForeignKey("dbo.RateDefinition", "TaskTypeID", "dbo.TaskType");
            DropForeignKey("dbo.RateDefinition", "RateSetID", "dbo.RateSet");
            DropForeignKey("dbo.RateDefinition", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.RateDefinition", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.RateDefinition", "ClientID", "dbo.Client");
            DropForeignKey("dbo.WorkItemEntry", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.WorkItemEntry", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.InvoiceItem", "SourceInvoiceID", "dbo.Invoice");
            DropForeignKey("dbo.InvoiceItem", "ParentInvoiceItemID", "dbo.InvoiceItem");
            DropForeignKey("dbo.InvoiceItem", "InvoiceID", "dbo.Invoice");
            DropForeignKey("dbo.InvoiceItem", "FeeEarnerID", "dbo.Employee");
            DropForeignKey("dbo.InvoiceItem", "DisbursementID", "dbo.Disbursement");
            // dbo.DebtorPlan is referenced by both Invoice and DebtorPlanStage. Both links are
            // removed in the next two calls, which leaves DebtorPlan free to drop between
            // DebtorPlanStage and Invoice.
            DropForeignKey("dbo.Invoice", "DebtorPlanID", "dbo.DebtorPlan");
            DropForeignKey("dbo.DebtorPlanStage", "DebtorPlanID", "dbo.DebtorPlan");
            DropForeignKey("dbo.Invoice", "BillingEntityID", "dbo.Entity");
            DropForeignKey("dbo.EntityAssociation", "EntityID", "dbo.Entity");
            DropForeignKey("dbo.EntityAssociation", "AssociationTypeID", "dbo.AssociationType");
            DropForeignKey("dbo.EntityAssociation", "AssociateEntityID", "dbo.Entity");
            DropForeignKey("dbo.Contact", "EntityID", "dbo.Entity");
            // The table name here is the plural dbo.Addresses, and it must match the database
            // exactly, both here and in its DropIndex and DropTable calls.
            DropForeignKey("dbo.Addresses", "EntityID", "dbo.Entity");
            DropForeignKey("dbo.ClientAssociate", "ClientID", "dbo.Client");
            DropForeignKey("dbo.ClientAssociate", "AssociationTypeID", "dbo.AssociationType");
            DropForeignKey("dbo.Document", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.Document", "ClientID", "dbo.Client");
            DropForeignKey("dbo.Matter", "DivisionID", "dbo.Division");
            DropForeignKey("dbo.Matter", "ClientID", "dbo.Client");
            DropForeignKey("dbo.Matter", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.DocumentPacket", "ClientID", "dbo.Client");
            DropForeignKey("dbo.Employee", "CostCentreID", "dbo.CostCentre");
            DropForeignKey("dbo.JournalAccount", "AccountingDivisionID", "dbo.AccountingDivision");
            DropForeignKey("dbo.JournalAccount", "AccountID", "dbo.Account");
            DropForeignKey("dbo.AccountingDivision", "DivisionID", "dbo.Division");
            DropForeignKey("dbo.CubeLayout", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.Disbursement", "AccountID", "dbo.Account");
            DropForeignKey("dbo.DepositSlip", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.DepositSlipPayment", "PaymentID", "dbo.Payment");
            // PaymentSlipPayment joins dbo.PaymentSlip and dbo.Payment, and DepositSlipPayment
            // joins dbo.DepositSlip and dbo.Payment. Each of these join tables has both of its
            // keys dropped in this block.
            DropForeignKey("dbo.PaymentSlipPayment", "PaymentSlipID", "dbo.PaymentSlip");
            DropForeignKey("dbo.PaymentSlip", "AccountID", "dbo.Account");
            DropForeignKey("dbo.PaymentSlipPayment", "PaymentID", "dbo.Payment");
            DropForeignKey("dbo.Payment", "PaymentMethodID", "dbo.PaymentMethod");
            DropForeignKey("dbo.Payment", "AccountID", "dbo.Account");
            DropForeignKey("dbo.DepositSlipPayment", "DepositSlipID", "dbo.DepositSlip");
            DropForeignKey("dbo.DepositSlip", "AccountID", "dbo.Account");
            DropForeignKey("dbo.AccountingEntry", "LedgerEntryID", "dbo.LedgerEntry");
            DropForeignKey("dbo.AccountingEntry", "AccountingEventID", "dbo.AccountingEvent");
            // AccountingEvent references itself twice, through ParentEventID and AdjustsEventID.
            // Each reference is its own constraint and needs its own call.
            DropForeignKey("dbo.AccountingEvent", "ParentEventID", "dbo.AccountingEvent");
            DropForeignKey("dbo.AccountingEvent", "AdjustsEventID", "dbo.AccountingEvent");
            DropForeignKey("dbo.ControlledMoneyLedger", "AccountingMatterID", "dbo.AccountingMatter");
            DropForeignKey("dbo.ControlledMoneyLedger", "AccountID", "dbo.Account");
            DropForeignKey("dbo.ChequeRequisition", "AccountID", "dbo.Account");
            DropForeignKey("dbo.Account", "AccountCategoryID", "dbo.AccountCategory");
            // This is the last foreign-key drop and the final self-reference
            // (AccountCategory.ParentCategoryID). From the next call onward the method removes
            // indexes.
            DropForeignKey("dbo.AccountCategory", "ParentCategoryID", "dbo.AccountCategory");
            
            // DropIndex(table, columns) finds the index by the default name EF builds from the
            // columns: IX_ followed by the column names joined with underscores. This call removes
            // IX_NotificationID on dbo.Subscription, so an index created under any other name
            // would not match.
            DropIndex("dbo.Subscription", new[] {"NotificationID"});
            DropIndex("dbo.MYOBTransactionMapping", new[] {"DataFileID"});
            DropIndex("dbo.BankFeedTransaction", new[] {"BankFeedAccountID"});
            DropIndex("dbo.BankFeedAccount", new[] {"BankFeedSiteID"});
            // Each DropIndex in this phase names a single column, and each column is one of the
            // foreign-key columns whose constraint was dropped above. For example, the ACLGuid
            // index on ScheduledJob backs its link to dbo.ResourceACL.
            DropIndex("dbo.ScheduledJob", new[] {"ACLGuid"});
            DropIndex("dbo.ResourceACLEntry", new[] {"ACLGuid"});
            DropIndex("dbo.JournalEntry", new[] {"CostCentreID"});
            DropIndex("dbo.JournalEntry", new[] {"TransactionID"});
            DropIndex("dbo.JournalEntry", new[] {"ReconciliationID"});
            DropIndex("dbo.JournalEntry", new[] {"AccountID"});
            DropIndex("dbo.Reconciliation", new[] {"AccountID"});
            DropIndex("dbo.Reconciliation", new[] {"JournalID"});
            DropIndex("dbo.SafeCustodyHistory", new[] {"EmployeeID"});
            DropIndex("dbo.EmployeeBudget", new[] {"EmployeeID"});
            DropIndex("dbo.EmployeeBudget", new[] {"BudgetID"});
            DropIndex("dbo.TransitEntry", new[] {"MatterID"});
            DropIndex("dbo.MatterWorkflow", new[] {"MatterID"});
            DropIndex("dbo.MatterNotification", new[] {"MatterID"});
            DropIndex("dbo.MatterBudget", new[] {"BudgetID"});
            DropIndex("dbo.MatterBudget", new[] {"MatterID"});
            DropIndex("dbo.EmployeeClient", new[] {"AssociationTypeID"});
            DropIndex("dbo.EmployeeClient", new[] {"EmployeeID"});
            DropIndex("dbo.EmployeeClient", new[] {"ClientID"});
            DropIndex("dbo.UserRole", new[] {"RoleID"});
            DropIndex("dbo.UserRole", new[] {"UserID"});
            DropIndex("dbo.GroupMembership", new[] {"MemberGroupID"});
            DropIndex("dbo.GroupMembership", new[] {"GroupID"});
            DropIndex("dbo.GroupMembership", new[] {"UserID"});
            DropIndex("dbo.ConfigurationSetting", new[] {"UserID"});
            DropIndex("dbo.AuditEntry", new[] {"UserID"});
            DropIndex("dbo.PropertyValue", new[] {"ParentPropertyValueID"});
            DropIndex("dbo.PropertyValue", new[] {"PropertyID"});
            DropIndex("dbo.MatterPropertyValue", new[] {"PropertyID"});
            DropIndex("dbo.MatterPropertyValue", new[] {"MatterID"});
            DropIndex("dbo.EmployeePropertyValue", new[] {"PropertyID"});
            DropIndex("dbo.EmployeePropertyValue", new[] {"EmployeeID"});
            DropIndex("dbo.ClientPropertyValue", new[] {"PropertyID"});
            DropIndex("dbo.ClientPropertyValue", new[] {"ClientID"});
            DropIndex("dbo.Property", new[] {"WorkflowDefinitionID"});
            DropIndex("dbo.Property", new[] {"ParentPropertyID"});
            DropIndex("dbo.SupplierPropertyValue", new[] {"PropertyID"});
            DropIndex("dbo.SupplierPropertyValue", new[] {"MatterID"});
            DropIndex("dbo.Supplier", new[] {"SupplierLedgerID"});
            DropIndex("dbo.Supplier", new[] {"EntityID"});
            DropIndex("dbo.MatterAssociate", new[] {"EntityID"});
            DropIndex("dbo.MatterAssociate", new[] {"AssociationTypeID"});
            DropIndex("dbo.MatterAssociate", new[] {"MatterID"});
            DropIndex("dbo.TaskTypeFeeScale", new[] {"TaskTypeID"});
            DropIndex("dbo.TaskTypeFeeScale", new[] {"FeeScaleID"});
            // Event and Task each lose their foreign-key column indexes here: two on Event (TaskID
            // and EmployeeID) and five on Task. One per column is needed, because every index name
            // is built from a single column.
            DropIndex("dbo.Event", new[] {"TaskID"});
            DropIndex("dbo.Event", new[] {"EmployeeID"});
            DropIndex("dbo.Task", new[] {"ClientID"});
            DropIndex("dbo.Task", new[] {"AssignerEmployeeID"});
            DropIndex("dbo.Task", new[] {"WorkItemTaskTypeID"});
            DropIndex("dbo.Task", new[] {"EmployeeID"});
            DropIndex("dbo.Task", new[] {"MatterID"});
            DropIndex("dbo.RateDefinition", new[] {"RateSetID"});
            DropIndex("dbo.RateDefinition", new[] {"TaskTypeID"});
            DropIndex("dbo.RateDefinition", new[] {"ClientID"});
            DropIndex("dbo.RateDefinition", new[] {"EmployeeID"});
            DropIndex("dbo.RateDefinition", new[] {"MatterID"});
            DropIndex("dbo.TaskType", new[] {"TaxCodeDefinitionID"});
            DropIndex("dbo.WorkItemEntry", new[] {"TaskTypeID"});
            DropIndex("dbo.WorkItemEntry", new[] {"EmployeeID"});
            DropIndex("dbo.WorkItemEntry", new[] {"MatterID"});
            DropIndex("dbo.InvoiceItem", new[] {"SourceInvoiceID"});
            DropIndex("dbo.InvoiceItem", new[] {"FeeEarnerID"});
            DropIndex("dbo.InvoiceItem", new[] {"ParentInvoiceItemID"});
            DropIndex("dbo.InvoiceItem", new[] {"DisbursementID"});
            DropIndex("dbo.InvoiceItem", new[] {"WorkItemEntryID"});
            DropIndex("dbo.InvoiceItem", new[] {"InvoiceID"});
            DropIndex("dbo.DebtorPlanStage", new[] {"DebtorPlanID"});
            DropIndex("dbo.Invoice", new[] {"BillingEntityID"});
            DropIndex("dbo.Invoice", new[] {"ParentInvoiceID"});
            DropIndex("dbo.Invoice", new[] {"DebtorPlanID"});
            DropIndex("dbo.Invoice", new[] {"TransactionID"});
            DropIndex("dbo.Invoice", new[] {"MatterID"});
            DropIndex("dbo.EntityAssociation", new[] {"AssociationTypeID"});
            DropIndex("dbo.EntityAssociation", new[] {"AssociateEntityID"});
            DropIndex("dbo.EntityAssociation", new[] {"EntityID"});
            DropIndex("dbo.Contact", new[] {"EntityID"});
            DropIndex("dbo.Addresses", new[] {"EntityID"});
            // Entity's two indexes cover its only two outbound keys, UserID and the
            // self-referencing PrimaryAssociateID.
            DropIndex("dbo.Entity", new[] {"UserID"});
            DropIndex("dbo.Entity", new[] {"PrimaryAssociateID"});
            DropIndex("dbo.ClientAssociate", new[] {"EntityID"});
            DropIndex("dbo.ClientAssociate", new[] {"AssociationTypeID"});
            DropIndex("dbo.ClientAssociate", new[] {"ClientID"});
            DropIndex("dbo.EmployeeMatter", new[] {"AssociationTypeID"});
            DropIndex("dbo.EmployeeMatter", new[] {"EmployeeID"});
            DropIndex("dbo.EmployeeMatter", new[] {"MatterID"});
            DropIndex("dbo.Matter", new[] {"ACLGuid"});
            DropIndex("dbo.Matter", new[] {"DivisionID"});
            DropIndex("dbo.Matter", new[] {"ClientID"});
            DropIndex("dbo.DocumentPacket", new[] {"ClientID"});
            DropIndex("dbo.DocumentPacket", new[] {"MatterID"});
            DropIndex("dbo.Document", new[] {"CheckOutBy"});
            DropIndex("dbo.Document", new[] {"PacketID"});
            DropIndex("dbo.Document", new[] {"ClientID"});
            DropIndex("dbo.Document", new[] {"MatterID"});
            DropIndex("dbo.Employee", new[] {"CostCentreID"});
            DropIndex("dbo.Employee", new[] {"EntityID"});
            DropIndex("dbo.JournalAccount", new[] {"AccountingDivisionID"});
            DropIndex("dbo.JournalAccount", new[] {"SupplierID"});
            DropIndex("dbo.JournalAccount", new[] {"EmployeeID"});
            DropIndex("dbo.JournalAccount", new[] {"OtherJournalID"});
            DropIndex("dbo.JournalAccount", new[] {"TaxCodeDefinitionID"});
            DropIndex("dbo.JournalAccount", new[] {"AccountID"});
            DropIndex("dbo.JournalAccount", new[] {"JournalID"});
            DropIndex("dbo.AccountingDivision", new[] {"TrustJournalID"});
            DropIndex("dbo.AccountingDivision", new[] {"OfficeJournalID"});
            DropIndex("dbo.AccountingDivision", new[] {"DivisionID"});
            DropIndex("dbo.Division", new[] {"ACLGuid"});
            DropIndex("dbo.Division", new[] {"ParentDivisionID"});
            DropIndex("dbo.CubeLayout", new[] {"ACLGuid"});
            DropIndex("dbo.Client", new[] {"CostCentreID"});
            DropIndex("dbo.Client", new[] {"DivisionID"});
            DropIndex("dbo.Client", new[] {"ParentClientID"});
            DropIndex("dbo.Client", new[] {"ACLGuid"});
            DropIndex("dbo.Client", new[] {"EntityID"});
            DropIndex("dbo.Disbursement", new[] {"CostCentreID"});
            DropIndex("dbo.Disbursement", new[] {"SupplierID"});
            DropIndex("dbo.Disbursement", new[] {"AccountID"});
            DropIndex("dbo.Disbursement", new[] {"MatterID"});
            DropIndex("dbo.Disbursement", new[] {"DisbursementSetID"});
            DropIndex("dbo.DisbursementSet", new[] {"DivisionID"});
            DropIndex("dbo.DisbursementSet", new[] {"TransactionID"});
            DropIndex("dbo.DisbursementSet", new[] {"JournalID"});
            DropIndex("dbo.DisbursementSet", new[] {"SupplierID"});
            DropIndex("dbo.PaymentSlip", new[] {"AccountID"});
            DropIndex("dbo.PaymentSlipPayment", new[] {"PaymentID"});
            DropIndex("dbo.PaymentSlipPayment", new[] {"PaymentSlipID"});
            DropIndex("dbo.Payment", new[] {"AccountID"});
            DropIndex("dbo.Payment", new[] {"PaymentMethodID"});
            DropIndex("dbo.DepositSlipPayment", new[] {"PaymentID"});
            DropIndex("dbo.DepositSlipPayment", new[] {"DepositSlipID"});
            DropIndex("dbo.DepositSlip", new[] {"TransactionID"});
            DropIndex("dbo.DepositSlip", new[] {"AccountID"});
            DropIndex("dbo.Transaction", new[] {"PaymentID"});
            // This index backs the Transaction self-reference through ReversesID. It is dropped
            // like any other single-column index.
            DropIndex("dbo.Transaction", new[] {"ReversesID"});
            DropIndex("dbo.Transaction", new[] {"OtherEntityID"});
            DropIndex("dbo.Transaction", new[] {"JournalID"});
            DropIndex("dbo.AccountingEvent", new[] {"ParentEventID"});
            DropIndex("dbo.AccountingEvent", new[] {"AdjustsEventID"});
            DropIndex("dbo.AccountingEntry", new[] {"LedgerEntryID"});
            DropIndex("dbo.AccountingEntry", new[] {"TransactionID"});
            DropIndex("dbo.AccountingEntry", new[] {"AccountingEventID"});
            DropIndex("dbo.LedgerEntry", new[] {"DisbursementID"});
            DropIndex("dbo.LedgerEntry", new[] {"InvoiceID"});
            DropIndex("dbo.LedgerEntry", new[] {"JournalEntryID"});
            DropIndex("dbo.LedgerEntry", new[] {"DisbursementSetID"});
            DropIndex("dbo.LedgerEntry", new[] {"TransactionID"});
            DropIndex("dbo.LedgerEntry", new[] {"LedgerID"});
            DropIndex("dbo.ControlledMoneyLedger", new[] {"AccountID"});
            DropIndex("dbo.ControlledMoneyLedger", new[] {"LedgerID"});
            DropIndex("dbo.ControlledMoneyLedger", new[] {"AccountingMatterID"});
            DropIndex("dbo.AccountingMatter", new[] {"DisbursementLedgerID"});
            DropIndex("dbo.AccountingMatter", new[] {"TrustLedgerID"});
            DropIndex("dbo.AccountingMatter", new[] {"OfficeLedgerID"});
            DropIndex("dbo.AccountingMatter", new[] {"MatterID"});
            DropIndex("dbo.ChequeRequisition", new[] {"PaymentID"});
            DropIndex("dbo.ChequeRequisition", new[] {"TargetDivisionID"});
            DropIndex("dbo.ChequeRequisition", new[] {"OtherEntityID"});
            DropIndex("dbo.ChequeRequisition", new[] {"AccountID"});
            DropIndex("dbo.ChequeRequisition", new[] {"IssuerID"});
            DropIndex("dbo.ChequeRequisition", new[] {"ApproverID"});
            DropIndex("dbo.ChequeRequisition", new[] {"RequesterID"});
            DropIndex("dbo.ChequeRequisition", new[] {"TransactionID"});
            DropIndex("dbo.ChequeRequisition", new[] {"AccountingMatterID"});
            DropIndex("dbo.AccountCategory", new[] {"ParentCategoryID"});
            DropIndex("dbo.Account", new[] {"AccountCategoryID"});
            // This is the last index drop. With the listed foreign keys already removed, the table
            // drops below no longer need to run children before parents for those links, as the
            // later pairs show.
            DropIndex("dbo.AccountBudget", new[] {"AccountID"});
            // The tables in this opening group do not appear in either phase above. So SystemInfo,
            // ReportDefinition, ProfileType and NumberSequence need no constraint or index work
            // before they are dropped.
            DropTable("dbo.SystemInfo");
            DropTable("dbo.ReportDefinition");
            DropTable("dbo.ProfileType");
            DropTable("dbo.NumberSequence");
            // Subscription is dropped before Notification, its parent. Even without the earlier
            // key drop this order would work, unlike several later pairs.
            DropTable("dbo.Subscription");
            DropTable("dbo.Notification");
            DropTable("dbo.MYOBTransactionMapping");
            DropTable("dbo.MYOBDataFile");
            DropTable("dbo.MatterSummaryFact");
            DropTable("dbo.FeeAnalysisFact");
            DropTable("dbo.FactProcessTask");
            DropTable("dbo.JalravelMap");
            DropTable("dbo.DEFTMapping");
            DropTable("dbo.BPAYMapping");
            DropTable("dbo.BankFeedLog");
            DropTable("dbo.BankFeedFirm");
            DropTable("dbo.BankFeedTransaction");
            DropTable("dbo.BankFeedSite");
            DropTable("dbo.BankFeedAccount");
            DropTable("dbo.ScheduledJob");
            DropTable("dbo.ResourceACLEntry");
            DropTable("dbo.JournalEntry");
            DropTable("dbo.Reconciliation");
            DropTable("dbo.Journal");
            DropTable("dbo.SafeCustodyHistory");
            DropTable("dbo.EmployeeBudget");
            DropTable("dbo.TransitEntry");
            DropTable("dbo.MatterWorkflow");
            DropTable("dbo.MatterNotification");
            DropTable("dbo.MatterBudget");
            DropTable("dbo.EmployeeClient");
            // Role is dropped before UserRole, which still has a RoleID column pointing at it.
            // That works only because the UserRole–Role constraint was dropped in the first phase.
            DropTable("dbo.Role");
            DropTable("dbo.UserRole");
            DropTable("dbo.Group");
            DropTable("dbo.GroupMembership");
            DropTable("dbo.ConfigurationSetting");
            DropTable("dbo.AuditEntry");
            // User goes before dbo.Entity, whose UserID column references it. Dropping User is
            // possible only because the first phase removed that link and the links from UserRole,
            // GroupMembership, ConfigurationSetting and AuditEntry.
            DropTable("dbo.User");
            DropTable("dbo.WorkflowDefinition");
            DropTable("dbo.PropertyValue");
            DropTable("dbo.MatterPropertyValue");
            DropTable("dbo.EmployeePropertyValue");
            DropTable("dbo.ClientPropertyValue");
            // Property is dropped before SupplierPropertyValue, which still carries a PropertyID
            // column. This relies on the PropertyID constraint having been dropped earlier.
            DropTable("dbo.Property");
            DropTable("dbo.SupplierPropertyValue");
            DropTable("dbo.Supplier");
            DropTable("dbo.MatterAssociate");
            DropTable("dbo.TaxCodeDefinition");
            DropTable("dbo.FeeScale");
            DropTable("dbo.TaskTypeFeeScale");
            DropTable("dbo.Event");
            // Task is dropped before dbo.TaskType, dbo.Matter, dbo.Client and dbo.Employee, all of
            // which it referenced through keys removed in the first phase.
            DropTable("dbo.Task");
            DropTable("dbo.RateSet");
            DropTable("dbo.RateDefinition");
            DropTable("dbo.TaskType");
            DropTable("dbo.WorkItemEntry");
            DropTable("dbo.InvoiceItem");
            DropTable("dbo.DebtorPlanStage");
            DropTable("dbo.DebtorPlan");
            DropTable("dbo.Invoice");
            DropTable("dbo.EntityAssociation");
            DropTable("dbo.Contact");
            DropTable("dbo.Addresses");
            // Entity is dropped before Employee and Client, both of which keep an EntityID column.
            // Without the first-phase drops of those keys, this statement would be refused.
            DropTable("dbo.Entity");
            DropTable("dbo.ClientAssociate");
            DropTable("dbo.AssociationType");
            DropTable("dbo.EmployeeMatter");
            // Matter is dropped while many tables that referenced it (Disbursement, LedgerEntry,
            // AccountingMatter and others) still exist further down. This is safe only because
            // every such link listed above was dropped first.
            DropTable("dbo.Matter");
            DropTable("dbo.DocumentPacket");
            DropTable("dbo.Document");
            DropTable("dbo.Employee");
            DropTable("dbo.JournalAccount");
            DropTable("dbo.AccountingDivision");
            DropTable("dbo.Division");
            DropTable("dbo.CubeLayout");
            // ResourceACL goes before Client, which still has its ACLGuid column. The
            // Client–ResourceACL constraint removed earlier is what allows this order.
            DropTable("dbo.ResourceACL");
            DropTable("dbo.Client");
            DropTable("dbo.CostCentre");
            DropTable("dbo.Disbursement");
            DropTable("dbo.DisbursementSet");
            DropTable("dbo.PaymentSlip");
            DropTable("dbo.PaymentSlipPayment");
            DropTable("dbo.PaymentMethod");
            DropTable("dbo.Payment");
            DropTable("dbo.DepositSlipPayment");
            DropTable("dbo.DepositSlip");
            // Transaction is dropped before AccountingEntry, LedgerEntry and ChequeRequisition,
            // each of which had a TransactionID key into it that the first phase removed.
            DropTable("dbo.Transaction");
            DropTable("dbo.AccountingEvent");
            DropTable("dbo.AccountingEntry");
            DropTable("dbo.LedgerEntry");
            // Ledger is dropped before AccountingMatter and ControlledMoneyLedger, which both hold
            // LedgerID columns. This again relies on the earlier constraint drops.
            DropTable("dbo.Ledger");
            DropTable("dbo.ControlledMoneyLedger");
            DropTable("dbo.AccountingMatter");
            DropTable("dbo.ChequeRequisition");
            DropTable("dbo.AccountCategory");
            // Account is dropped before AccountBudget, the last table, whose AccountID column
            // referenced it. The AccountBudget–Account constraint went first in the first phase,
            // and its index went last in the second.
            DropTable("dbo.Account");
            DropTable("dbo.AccountBudget");
        }
    }
}
