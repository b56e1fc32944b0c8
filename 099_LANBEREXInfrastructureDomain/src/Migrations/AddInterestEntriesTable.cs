namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class AddInterestEntriesTable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.InterestEntry",
                c => new
                    {
                        InterestEntryID = c.Long(nullable: false, identity: true),
                        ClientID = c.Short(nullable: false),
                        EntryDate = c.DateTime(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 29, scale: 10),
                        MatterID = c.Long(nullable: false),
                        TransactionID = c.Long(nullable: false),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        LastEditedDate = c.DateTime(nullable: false),
                        LastEditedBy = c.String(maxLength: 50),
                        Createddate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        UniqueID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.InterestEntryID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.InterestEntry");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202301121450280_AddInterestEntriesTable"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddInterestEntriesTable));
    }
}
