namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddDiscount : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Discount",
                c => new
                    {
                        DiscountID = c.Long(nullable: false, identity: true),
                        OfficeInitials = c.String(nullable: false, maxLength: 4000),
                        DiscountCode = c.String(nullable: false, maxLength: 4000),
                        DiscountRate = c.Decimal(nullable: false, precision: 4, scale: 1),
                        IsAutomatic = c.Boolean(nullable: false),
                        ts = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedUTCDate = c.DateTime(nullable: false),
                        CreatedByUserName = c.String(maxLength: 50),
                        UpdatedUTCDate = c.DateTime(nullable: false),
                        UpdatedByUserName = c.String(maxLength: 50),
                        RowGUID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DiscountID)
                .Index(t => t.DiscountCode, unique: true);
            
        }
        
        public override void Down()
        {
            DropIndex("dbo.Discount", new[] { "DiscountCode" });
            DropTable("dbo.Discount");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202204211002466_AddDiscount"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddDiscount));
    }
}
