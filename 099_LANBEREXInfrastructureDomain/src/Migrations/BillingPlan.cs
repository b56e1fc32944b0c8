/*
 * Adds billing plans to the database schema as an Entity Framework migration. Up creates a
 * BillingPlan table, a BillingPlanStage table of stages within a plan, and a MatterBillingStage
 * table of per-matter stages tied to an invoice. It then links the existing Client,
 * AccountingMatter and WorkItemEntry tables to them through new nullable key columns. Down undoes
 * these changes in reverse dependency order, removing constraints and indexes before the columns
 * and tables they rest on. The other part of this partial class supplies the migration Id and
 * target model resource that Entity Framework uses to track whether this step has been applied.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class BillingPlan : DbMigration
    {
        /// <summary>
        /// The tables are created before the AddColumn and AddForeignKey calls at the end, because
        /// those foreign keys point at BillingPlan and MatterBillingStage and would fail if the
        /// targets did not yet exist.
        /// </summary>
        public override void Up()
        {
            // BillingPlanID is an identity column, so the database assigns keys on insert.
            // rversion is a SQL Server rowversion, which the server changes on every insert and
            // update of the row.
            CreateTable(
                "dbo.BillingPlan",
                c => new
                    {
                        BillingPlanID = c.Long(nullable: false, identity: true),
                        PlanDirective = c.Boolean(nullable: false),
                        PlanName = c.String(nullable: false, maxLength: 4000),
                        IsSystemDefined = c.Boolean(nullable: false),
                        rversion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDT = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        LastModifyDT = c.DateTime(nullable: false),
                        LastModifyUser = c.String(maxLength: 50),
                        GUID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.BillingPlanID);
            
            // Each stage belongs to one plan through the required BillingPlanID, and the nullable
            // ParentStageID points back into this same table, so stages can nest with top-level
            // stages holding null. StageNotes has no maxLength, which on SQL Server maps to
            // nvarchar(max) rather than the 4000 limit of the other text columns. The payment
            // decimals allow 29 digits with 10 after the point, leaving 19 before it, so 1234.5 is
            // stored as 1234.5000000000.
            CreateTable(
                "dbo.BillingPlanStage",
                c => new
                    {
                        BillingPlanStageID = c.Long(nullable: false, identity: true),
                        BillingPlanID = c.Long(nullable: false),
                        ParentStageID = c.Long(),
                        StageOrder = c.Long(nullable: false),
                        StageClient = c.String(nullable: false, maxLength: 4000),
                        StageNotes = c.String(),
                        StageDescription = c.String(maxLength: 4000),
                        DisbursementMarkup = c.Boolean(nullable: false),
                        NoReimbursement = c.Boolean(nullable: false),
                        ClientPayment = c.Decimal(precision: 29, scale: 10),
                        AttorneyPayment = c.Decimal(precision: 29, scale: 10),
                        StaffPayment = c.Decimal(precision: 29, scale: 10),
                        rversion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDT = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        LastModifyDT = c.DateTime(nullable: false),
                        LastModifyUser = c.String(maxLength: 50),
                        GUID = c.Guid(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.BillingPlanStageID)
                .ForeignKey("dbo.BillingPlan", t => t.BillingPlanID)
                .ForeignKey("dbo.BillingPlanStage", t => t.ParentStageID)
                .Index(t => t.BillingPlanID)
                .Index(t => t.ParentStageID);
            
            // Unlike BillingPlanStage, BillingPlanID here is nullable while MatterID and InvoiceID
            // are required, so every row must reference an existing Matter and Invoice but need
            // not come from a plan. ParentStageID again refers back into this table.
            CreateTable(
                "dbo.MatterBillingStage",
                c => new
                    {
                        MatterBillingStageID = c.Long(nullable: false, identity: true),
                        MatterID = c.Long(nullable: false),
                        BillingPlanID = c.Long(),
                        ParentStageID = c.Long(),
                        InvoiceID = c.Long(nullable: false),
                        StageClient = c.String(nullable: false, maxLength: 4000),
                        StageNotes = c.String(),
                        StageDescription = c.String(),
                        DisbursementMarkup = c.Boolean(nullable: false),
                        NoReimbursement = c.Boolean(nullable: false),
                        ClientPayment = c.Decimal(precision: 29, scale: 10),
                        AttorneyPayment = c.Decimal(precision: 29, scale: 10),
                        StaffPayment = c.Decimal(precision: 29, scale: 10),
                        StageComments = c.String(),
                        GroupStage = c.Boolean(nullable: false),
                        StageEntryID = c.Long(),
                        StageEntryDT = c.DateTime(),
                        StageCompleteID = c.Long(),
                        StageCompleteDT = c.DateTime(),
                        StageApprovedID = c.Long(),
                        Complete = c.Boolean(nullable: false),
                        rversion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDT = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        LastModifyDT = c.DateTime(nullable: false),
                        LastModifyUser = c.String(maxLength: 50),
                        GUID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.MatterBillingStageID)
                .ForeignKey("dbo.BillingPlan", t => t.BillingPlanID)
                .ForeignKey("dbo.Invoice", t => t.InvoiceID)
                .ForeignKey("dbo.Matter", t => t.MatterID)
                .ForeignKey("dbo.MatterBillingStage", t => t.ParentStageID)
                .Index(t => t.MatterID)
                .Index(t => t.BillingPlanID)
                .Index(t => t.ParentStageID)
                .Index(t => t.InvoiceID);
            
            // The new columns are nullable, so existing rows in these tables receive NULL and the
            // migration needs no default value to run against populated data.
            AddColumn("dbo.AccountingMatter", "BillingPlanID", c => c.Long());
            AddColumn("dbo.Client", "BillingPlanID", c => c.Long());
            AddColumn("dbo.WorkItemEntry", "BillingStageID", c => c.Long());
            AddColumn("dbo.WorkItemEntry", "BillingTaskID", c => c.Long());
            CreateIndex("dbo.AccountingMatter", "BillingPlanID");
            CreateIndex("dbo.Client", "BillingPlanID");
            CreateIndex("dbo.WorkItemEntry", "BillingStageID");
            CreateIndex("dbo.WorkItemEntry", "BillingTaskID");
            // BillingStageID and BillingTaskID both reference MatterBillingStage, so one work item
            // entry can point at two different rows of the same table.
            AddForeignKey("dbo.WorkItemEntry", "BillingStageID", "dbo.MatterBillingStage", "MatterBillingStageID");
            AddForeignKey("dbo.WorkItemEntry", "BillingTaskID", "dbo.MatterBillingStage", "MatterBillingStageID");
            AddForeignKey("dbo.Client", "BillingPlanID", "dbo.BillingPlan", "BillingPlanID");
            AddForeignKey("dbo.AccountingMatter", "BillingPlanID", "dbo.BillingPlan", "BillingPlanID");
        }
        
        /// <summary>
        /// Foreign keys are removed first because SQL Server refuses to drop a column or table that
        /// a constraint still depends on. Indexes follow, then the added columns, then the new
        /// tables.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.AccountingMatter", "BillingPlanID", "dbo.BillingPlan");
            DropForeignKey("dbo.Client", "BillingPlanID", "dbo.BillingPlan");
            DropForeignKey("dbo.MatterBillingStage", "ParentStageID", "dbo.MatterBillingStage");
            DropForeignKey("dbo.MatterBillingStage", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterBillingStage", "InvoiceID", "dbo.Invoice");
            DropForeignKey("dbo.WorkItemEntry", "BillingTaskID", "dbo.MatterBillingStage");
            DropForeignKey("dbo.WorkItemEntry", "BillingStageID", "dbo.MatterBillingStage");
            DropForeignKey("dbo.MatterBillingStage", "BillingPlanID", "dbo.BillingPlan");
            DropForeignKey("dbo.BillingPlanStage", "ParentStageID", "dbo.BillingPlanStage");
            DropForeignKey("dbo.BillingPlanStage", "BillingPlanID", "dbo.BillingPlan");
            // Each index that Up created on a column is dropped here before DropColumn removes
            // that column.
            DropIndex("dbo.WorkItemEntry", new[] { "BillingTaskID" });
            DropIndex("dbo.WorkItemEntry", new[] { "BillingStageID" });
            DropIndex("dbo.MatterBillingStage", new[] { "InvoiceID" });
            DropIndex("dbo.MatterBillingStage", new[] { "ParentStageID" });
            DropIndex("dbo.MatterBillingStage", new[] { "BillingPlanID" });
            DropIndex("dbo.MatterBillingStage", new[] { "MatterID" });
            DropIndex("dbo.Client", new[] { "BillingPlanID" });
            DropIndex("dbo.BillingPlanStage", new[] { "ParentStageID" });
            DropIndex("dbo.BillingPlanStage", new[] { "BillingPlanID" });
            DropIndex("dbo.AccountingMatter", new[] { "BillingPlanID" });
            DropColumn("dbo.WorkItemEntry", "BillingTaskID");
            DropColumn("dbo.WorkItemEntry", "BillingStageID");
            DropColumn("dbo.Client", "BillingPlanID");
            DropColumn("dbo.AccountingMatter", "BillingPlanID");
            // With every foreign key already gone, the three tables can be dropped. BillingPlan,
            // the table the others referenced, is listed last.
            DropTable("dbo.MatterBillingStage");
            DropTable("dbo.BillingPlanStage");
            DropTable("dbo.BillingPlan");
        }
    }
}
