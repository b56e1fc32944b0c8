/*
 * Migration that adds two non-nullable integer columns, PolicyTransactionType and
 * NoticeRecievedType, to the Policy table. Down drops them in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddPolicyNoticeType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Policy", "PolicyTransactionType", c => c.Int(nullable: false));
            AddColumn("dbo.Policy", "NoticeRecievedType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Policy", "NoticeRecievedType");
            DropColumn("dbo.Policy", "PolicyTransactionType");
        }
    }
}
