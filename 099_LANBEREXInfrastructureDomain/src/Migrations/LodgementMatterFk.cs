/*
 * Indexes the existing dbo.Lodgement.MatterID column and makes it a foreign key to dbo.Matter. The
 * column isn't created here, so Down leaves it in place.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class LodgementMatterFk : DbMigration
    {
        public override void Up()
        {
            CreateIndex("dbo.Lodgement", "MatterID");
            AddForeignKey("dbo.Lodgement", "MatterID", "dbo.Matter", "MatterID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Lodgement", "MatterID", "dbo.Matter");
            DropIndex("dbo.Lodgement", new[] { "MatterID" });
        }
    }
}
