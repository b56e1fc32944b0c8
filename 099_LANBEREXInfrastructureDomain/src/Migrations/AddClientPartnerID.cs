/*
 * Adds a nullable 64-bit ClientPartnerID column to dbo.Client in Up and drops it in Down, which
 * discards any stored values.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddClientPartnerID : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Client", "ClientPartnerID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "ClientPartnerID");
        }
    }
}
