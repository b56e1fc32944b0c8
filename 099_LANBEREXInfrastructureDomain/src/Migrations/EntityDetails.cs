/*
 * Adds five nullable text columns to entities, for sort and full names and a primary address,
 * contact and email, and drops them on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class EntityDetails : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Entity", "SortName", c => c.String());
            AddColumn("dbo.Entity", "FullName", c => c.String());
            AddColumn("dbo.Entity", "PrimaryAddress", c => c.String());
            AddColumn("dbo.Entity", "PrimaryContact", c => c.String());
            AddColumn("dbo.Entity", "PrimaryEmail", c => c.String());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up adds them, so Down mirrors Up
            // step by step.
            DropColumn("dbo.Entity", "PrimaryEmail");
            DropColumn("dbo.Entity", "PrimaryContact");
            DropColumn("dbo.Entity", "PrimaryAddress");
            DropColumn("dbo.Entity", "FullName");
            DropColumn("dbo.Entity", "SortName");
        }
    }
}
