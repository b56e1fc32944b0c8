namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CreatePurchasePrepaymentTable : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(CreatePurchasePrepaymentTable));
        
        public override void Up()
        {
            this.CreateTable(
                "dbo.PurchasePrepayment",
                c => new
                    {
                        PurchasePrepaymentID = c.Long(nullable: false, identity: true),
                        DisbursementID = c.Long(nullable: false),
                        TransactionID = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        ComposedOfUserList_ComposedOfUserListID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.PurchasePrepaymentID)
                .ForeignKey("dbo.Disbursement", t => t.DisbursementID)
                .ForeignKey("dbo.Transaction", t => t.TransactionID)
                .Index(t => t.DisbursementID)
                .Index(t => t.TransactionID);
            
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.PurchasePrepayment", "TransactionID", "dbo.Transaction");
            this.DropForeignKey("dbo.PurchasePrepayment", "DisbursementID", "dbo.Disbursement");
            this.DropIndex("dbo.PurchasePrepayment", new[] { "TransactionID" });
            this.DropIndex("dbo.PurchasePrepayment", new[] { "DisbursementID" });
            this.DropTable("dbo.PurchasePrepayment");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202111251225462_CreatePurchasePrepaymentTable"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString("Target"); }
        }
    }
}
