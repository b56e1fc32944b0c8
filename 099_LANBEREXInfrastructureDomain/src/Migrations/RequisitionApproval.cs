namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RequisitionApproval : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RequisitionApproval));
        
        string IMigrationMetadata.Id
        {
            get { return "201706140617156_RequisitionApproval"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.ChequeRequisition", "PreApproval", c => c.Boolean(nullable: false));
            AddColumn("dbo.ChequeRequisition", "ReleasedByID", c => c.Long());
            AddColumn("dbo.ChequeRequisition", "ReleasedDate", c => c.DateTime());
            CreateIndex("dbo.ChequeRequisition", "ReleasedByID");
            AddForeignKey("dbo.ChequeRequisition", "ReleasedByID", "dbo.Employee", "EmployeeID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ChequeRequisition", "ReleasedByID", "dbo.Employee");
            DropIndex("dbo.ChequeRequisition", new[] { "ReleasedByID" });
            DropColumn("dbo.ChequeRequisition", "ReleasedDate");
            DropColumn("dbo.ChequeRequisition", "ReleasedByID");
            DropColumn("dbo.ChequeRequisition", "PreApproval");
        }
    }
}
