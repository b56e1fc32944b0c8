/*
 * Adds labels to the schema: Up creates a Label table, creates three link tables that each join
 * one label to a matter, a client or a transaction, and adds a LabelIDs text column to the
 * Transaction, Client and Matter tables. Down undoes all of this by removing constraints, indexes,
 * columns and tables in that order. The other half of this partial class supplies the migration id
 * and target model that identify this step.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Labels : DbMigration
    {
        /// <summary>
        /// Every link table gets foreign keys to Label and to its owner table, plus an index on
        /// each foreign key column.
        /// </summary>
        public override void Up()
        {
            // Each MatterLabel row pairs one label with one matter, and both IDs are required. The
            // RowVersion column is a SQL Server rowversion, which the server changes on every
            // update, so it can serve as an optimistic concurrency token.
            CreateTable(
                "dbo.MatterLabel",
                c => new
                    {
                        MatterLabelID = c.Long(nullable: false, identity: true),
                        LabelID = c.Long(nullable: false),
                        MatterID = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyUser = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.MatterLabelID)
                .ForeignKey("dbo.Label", t => t.LabelID)
                .ForeignKey("dbo.Matter", t => t.MatterID)
                .Index(t => t.LabelID)
                .Index(t => t.MatterID);
            
            // Value and Name are required strings of up to 4000 characters. IsPrivate is stored as
            // a short while IsActive is a bit, so code that reads these columns must map them to
            // different types.
            CreateTable(
                "dbo.Label",
                c => new
                    {
                        LabelID = c.Long(nullable: false, identity: true),
                        Value = c.String(nullable: false, maxLength: 4000),
                        Name = c.String(nullable: false, maxLength: 4000),
                        IsPrivate = c.Short(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyUser = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.LabelID);
            
            // Has the same shape as MatterLabel, but the owner key points to dbo.Client.
            CreateTable(
                "dbo.ClientLabel",
                c => new
                    {
                        ClientLabelID = c.Long(nullable: false, identity: true),
                        LabelID = c.Long(nullable: false),
                        ClientID = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyUser = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ClientLabelID)
                .ForeignKey("dbo.Client", t => t.ClientID)
                .ForeignKey("dbo.Label", t => t.LabelID)
                .Index(t => t.LabelID)
                .Index(t => t.ClientID);
            
            // Has the same shape as MatterLabel, but the owner key points to dbo.Transaction.
            CreateTable(
                "dbo.TransactionLabel",
                c => new
                    {
                        TransactionLabelID = c.Long(nullable: false, identity: true),
                        LabelID = c.Long(nullable: false),
                        TransactionID = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyUser = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.TransactionLabelID)
                .ForeignKey("dbo.Label", t => t.LabelID)
                .ForeignKey("dbo.Transaction", t => t.TransactionID)
                .Index(t => t.LabelID)
                .Index(t => t.TransactionID);
            
            // c.String() with no options gives a nullable column of unbounded length, so existing
            // rows get null and no default has to be supplied.
            AddColumn("dbo.Transaction", "LabelIDs", c => c.String());
            AddColumn("dbo.Client", "LabelIDs", c => c.String());
            AddColumn("dbo.Matter", "LabelIDs", c => c.String());
        }
        
        /// <summary>
        /// Foreign keys are removed first. Otherwise dropping Label or the owner tables' link rows
        /// would fail, because the link tables still reference them.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.TransactionLabel", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.TransactionLabel", "LabelID", "dbo.Label");
            DropForeignKey("dbo.ClientLabel", "LabelID", "dbo.Label");
            DropForeignKey("dbo.ClientLabel", "ClientID", "dbo.Client");
            DropForeignKey("dbo.MatterLabel", "MatterID", "dbo.Matter");
            DropForeignKey("dbo.MatterLabel", "LabelID", "dbo.Label");
            // Each index is found by the same single column that Index() used in Up, so the
            // generated index names match.
            DropIndex("dbo.TransactionLabel", new[] { "TransactionID" });
            DropIndex("dbo.TransactionLabel", new[] { "LabelID" });
            DropIndex("dbo.ClientLabel", new[] { "ClientID" });
            DropIndex("dbo.ClientLabel", new[] { "LabelID" });
            DropIndex("dbo.MatterLabel", new[] { "MatterID" });
            DropIndex("dbo.MatterLabel", new[] { "LabelID" });
            // Dropping these columns throws away any label ID text stored in them, so a later Up
            // starts again with nulls.
            DropColumn("dbo.Matter", "LabelIDs");
            DropColumn("dbo.Client", "LabelIDs");
            DropColumn("dbo.Transaction", "LabelIDs");
            // Once every foreign key is gone, the tables no longer depend on each other, so the
            // order of these drops is free.
            DropTable("dbo.TransactionLabel");
            DropTable("dbo.ClientLabel");
            DropTable("dbo.Label");
            DropTable("dbo.MatterLabel");
        }
    }
}
