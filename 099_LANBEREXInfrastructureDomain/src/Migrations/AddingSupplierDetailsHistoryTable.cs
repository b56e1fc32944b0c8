/*
 * Up creates the SupplierDetailHistory table and Down drops it, so running both in turn leaves the
 * schema as it was before.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingSupplierDetailsHistoryTable : DbMigration
    {
        public override void Up()
        {
            // Each row holds one supplier detail's Name and Value as of a VersionStartDate. Value
            // is required while Name may be null, and SupplierID gets no foreign key or index
            // here.
            CreateTable(
                "dbo.SupplierDetailHistory",
                c => new
                    {
                        SupplierDetailHistoryID = c.Long(nullable: false, identity: true),
                        SupplierID = c.Long(nullable: false),
                        Name = c.String(maxLength: 4000),
                        Value = c.String(nullable: false, maxLength: 4000),
                        VersionStartDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        AllocatedGroupID = c.Guid(nullable: false),
                        DataAccessGrant = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.SupplierDetailHistoryID);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards every history row along with it.
            DropTable("dbo.SupplierDetailHistory");
        }
    }
}
