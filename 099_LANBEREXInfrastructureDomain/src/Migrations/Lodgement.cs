namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Lodgement : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Lodgement));
        
        string IMigrationMetadata.Id
        {
            get { return "201612290952368_Lodgement"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.Lodgement",
                c => new
                    {
                        LodgementID = c.Long(nullable: false, identity: true),
                        AccountID = c.Long(nullable: false),
                        TransactionID = c.Long(nullable: false),
                        JournalID = c.Long(nullable: false),
                        OtherEntityID = c.Long(nullable: false),
                        LodgementDate = c.DateTime(nullable: false),
                        PaymentID = c.Long(nullable: false),
                        DepositID = c.Guid(nullable: false),
                        OriginalReceiptDate = c.DateTime(),
                        LodgementDepositDate = c.DateTime(),
                        OriginalStatus = c.Short(nullable: false),
                        OriginalBatchNumber = c.String(unicode: false),
                        CurrencyType = c.Short(nullable: false),
                        OtherEntityType = c.Short(),
                        BatchLodgementID = c.Long(),
                        OurTrustAccountNumber = c.String(maxLength: 4000, unicode: false),
                        Amount = c.Decimal(nullable: false, precision: 29, scale: 10),
                        ReferenceNumber = c.String(maxLength: 4000, unicode: false),
                        Narration = c.String(maxLength: 500, storeType: "nvarchar"),
                        Description = c.String(maxLength: 500, storeType: "nvarchar"),
                        BatchNumber = c.Long(),
                        MoneyInvestedHeld = c.Boolean(nullable: false),
                        InterestAdjustment = c.Long(),
                        LodgedByEmployeeID = c.Long(nullable: false),
                        ReceivedByEmployeeID = c.Long(nullable: false),
                        ProcessedByEmployeeID = c.Long(),
                        DateSeen = c.DateTime(nullable: false),
                        DateUpdated = c.DateTime(),
                        ProcessedDate = c.DateTime(),
                        EntryFlags = c.Binary(nullable: false),
                        EnteredByReceiptsFront = c.DateTime(nullable: false),
                        UpdatedByReceiptsFront = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.LodgementID)
                .ForeignKey("dbo.Account", t => t.AccountID)
                .ForeignKey("dbo.Journal", t => t.JournalID)
                .ForeignKey("dbo.Employee", t => t.LodgedByEmployeeID)
                .ForeignKey("dbo.Entity", t => t.OtherEntityID)
                .ForeignKey("dbo.Payment", t => t.PaymentID)
                .ForeignKey("dbo.Employee", t => t.ProcessedByEmployeeID)
                .ForeignKey("dbo.Employee", t => t.ReceivedByEmployeeID)
                .ForeignKey("dbo.Transaction", t => t.TransactionID)
                .Index(t => t.ReceivedByEmployeeID)
                .Index(t => t.AccountID)
                .Index(t => t.JournalID)
                .Index(t => t.TransactionID)
                .Index(t => t.OtherEntityID)
                .Index(t => t.LodgedByEmployeeID)
                .Index(t => t.PaymentID)
                .Index(t => t.ProcessedByEmployeeID);
            
            AddColumn("dbo.UnallocatedEntry", "LodgementID", c => c.Long());
            CreateIndex("dbo.UnallocatedEntry", "LodgementID");
            AddForeignKey("dbo.UnallocatedEntry", "LodgementID", "dbo.Lodgement", "LodgementID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Lodgement", "TransactionID", "dbo.Transaction");
            DropForeignKey("dbo.Lodgement", "ReceivedByEmployeeID", "dbo.Employee");
            DropForeignKey("dbo.Lodgement", "ProcessedByEmployeeID", "dbo.Employee");
            DropForeignKey("dbo.Lodgement", "PaymentID", "dbo.Payment");
            DropForeignKey("dbo.Lodgement", "OtherEntityID", "dbo.Entity");
            DropForeignKey("dbo.Lodgement", "LodgedByEmployeeID", "dbo.Employee");
            DropForeignKey("dbo.Lodgement", "JournalID", "dbo.Journal");
            DropForeignKey("dbo.UnallocatedEntry", "LodgementID", "dbo.Lodgement");
            DropForeignKey("dbo.Lodgement", "AccountID", "dbo.Account");
            DropIndex("dbo.UnallocatedEntry", new[] { "LodgementID" });
            DropIndex("dbo.Lodgement", new[] { "ProcessedByEmployeeID" });
            DropIndex("dbo.Lodgement", new[] { "PaymentID" });
            DropIndex("dbo.Lodgement", new[] { "LodgedByEmployeeID" });
            DropIndex("dbo.Lodgement", new[] { "OtherEntityID" });
            DropIndex("dbo.Lodgement", new[] { "TransactionID" });
            DropIndex("dbo.Lodgement", new[] { "JournalID" });
            DropIndex("dbo.Lodgement", new[] { "AccountID" });
            DropIndex("dbo.Lodgement", new[] { "ReceivedByEmployeeID" });
            DropColumn("dbo.UnallocatedEntry", "LodgementID");
            DropTable("dbo.Lodgement");
        }
    }
}
