/*
 * Adds a required IsSystem flag to the Group table; EF6 gives existing rows false, the default for
 * a non-nullable added column.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SystemGroup : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Group", "IsSystem", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Group", "IsSystem");
        }
    }
}
