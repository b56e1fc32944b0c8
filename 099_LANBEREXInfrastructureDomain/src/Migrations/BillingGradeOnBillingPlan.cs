namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class BillingGradeOnBillingPlan : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.BillingPlanStage", "BillingGradeID", c => c.Long());
            AddColumn("dbo.MatterBillingStage", "BillingGradeID", c => c.Long());
            CreateIndex("dbo.BillingPlanStage", "BillingGradeID");
            CreateIndex("dbo.MatterBillingStage", "BillingGradeID");
            AddForeignKey("dbo.MatterBillingStage", "BillingGradeID", "dbo.BillingGrade", "BillingGradeID");
            AddForeignKey("dbo.BillingPlanStage", "BillingGradeID", "dbo.BillingGrade", "BillingGradeID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.BillingPlanStage", "BillingGradeID", "dbo.BillingGrade");
            DropForeignKey("dbo.MatterBillingStage", "BillingGradeID", "dbo.BillingGrade");
            DropIndex("dbo.MatterBillingStage", new[] { "BillingGradeID" });
            DropIndex("dbo.BillingPlanStage", new[] { "BillingGradeID" });
            DropColumn("dbo.MatterBillingStage", "BillingGradeID");
            DropColumn("dbo.BillingPlanStage", "BillingGradeID");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202003190144062_BillingGradeOnBillingPlan"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(BillingGradeOnBillingPlan));
    }
}
