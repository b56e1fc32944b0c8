/*
 * Creates the dbo.WorkItemTag table, with each row tied to an employee, and removes it on
 * rollback. Up builds the columns, key, foreign key and index in one chained call, and Down takes
 * them apart.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableWorkItemTag : DbMigration
    {
        public override void Up()
        {
            // WorkItemTagID is an identity key that the database generates. The server updates
            // RowVersion on every change to a row. DisplayID has no default here, so every insert
            // must supply it.
            CreateTable(
                "dbo.WorkItemTag",
                c => new
                    {
                        WorkItemTagID = c.Long(nullable: false, identity: true),
                        EmployeeID = c.Long(nullable: false),
                        Comment = c.String(nullable: false, maxLength: 4000),
                        IsTaste = c.Boolean(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        CreateBy = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false),
                        ModifyBy = c.String(maxLength: 50),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DisplayID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.WorkItemTagID)
                .ForeignKey("dbo.Employee", t => t.EmployeeID)
                .Index(t => t.EmployeeID);
            
        }
        
        public override void Down()
        {
            // Reverses Up by removing the dbo.Employee foreign key, then the EmployeeID index,
            // then the table.
            DropForeignKey("dbo.WorkItemTag", "EmployeeID", "dbo.Employee");
            DropIndex("dbo.WorkItemTag", new[] { "EmployeeID" });
            DropTable("dbo.WorkItemTag");
        }
    }
}
