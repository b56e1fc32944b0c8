/*
 * Creates a single localized resource table, qdoResource, in the LANBEREX schema with an identity
 * long Id as its primary key, and drops it again on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        public override void Up()
        {
            // Locale is the only required string; Key and Value have no maxLength and map to
            // unbounded columns, and the non-nullable Order int gets no default here, so every
            // insert must supply it.
            CreateTable(
                "LANBEREX.qdoResource",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Locale = c.String(nullable: false, maxLength: 4000),
                        Entity = c.String(maxLength: 4000),
                        EntityValue = c.String(maxLength: 4000),
                        Key = c.String(),
                        Value = c.String(),
                        ValueType = c.String(maxLength: 4000),
                        Order = c.Int(nullable: false),
                        Rev = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        CompanyKey = c.Long(nullable: false),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Removes the table together with all of its stored resource rows.
            DropTable("LANBEREX.qdoResource");
        }
    }
}
