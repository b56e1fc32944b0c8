/*
 * Adds a nullable GUID NumberSequenceID column to Document and DocumentPacket; Down drops both,
 * losing any values stored there.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SafeCustodyNumberSequence : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows simply get NULL.
            AddColumn("dbo.Document", "NumberSequenceID", c => c.Guid());
            AddColumn("dbo.DocumentPacket", "NumberSequenceID", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DocumentPacket", "NumberSequenceID");
            DropColumn("dbo.Document", "NumberSequenceID");
        }
    }
}
