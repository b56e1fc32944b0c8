/*
 * Adds a nullable TrustInterestApplicable flag to AccountingMatter, so existing rows hold NULL
 * rather than true or false; Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AccountingMatter1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingMatter", "TrustInterestApplicable", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.AccountingMatter", "TrustInterestApplicable");
        }
    }
}
