namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class BillingGrades : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BillingGrades));

        string IMigrationMetadata.Id
        {
            get { return "202003180136420_BillingGrades"; }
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
            CreateTable(
                "dbo.BillingGrade",
                c => new
                    {
                        BillingGradeID = c.Long(nullable: false, identity: true),
                        dce = c.String(nullable: false, maxLength: 4000),
                        dlm = c.String(maxLength: 4000),
                        Deleted = c.Boolean(nullable: false),
                        rowversion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        dtCreated = c.DateTime(nullable: false),
                        GradeOrTitle = c.String(maxLength: 50),
                        dtModified = c.DateTime(nullable: false),
                        Name = c.String(maxLength: 50),
                        UID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.BillingGradeID);
            
            CreateTable(
                "dbo.EmployeeBillingGrade",
                c => new
                    {
                        EmployeeBillingGradeID = c.Long(nullable: false, identity: true),
                        BillingGradeID = c.Long(nullable: false),
                        EmployeeID = c.Long(nullable: false),
                        dtEffective = c.DateTime(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        rowversion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        dtCreated = c.DateTime(nullable: false),
                        dce = c.String(maxLength: 50),
                        dtModified = c.DateTime(nullable: false),
                        dlm = c.String(maxLength: 50),
                        UID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.EmployeeBillingGradeID)
                .ForeignKey("dbo.BillingGrade", t => t.BillingGradeID)
                .ForeignKey("dbo.Employee", t => t.EmployeeID)
                .Index(t => t.BillingGradeID)
                .Index(t => t.EmployeeID);
            
            AddColumn("dbo.RateDefinition", "BillingGradeID", c => c.Long());
            AddColumn("dbo.WorkItemEntry", "UTBMSActivityCode", c => c.String());
            AddColumn("dbo.WorkItemEntry", "BillingGradeID", c => c.Long());
            CreateIndex("dbo.RateDefinition", "BillingGradeID");
            AddForeignKey("dbo.RateDefinition", "BillingGradeID", "dbo.BillingGrade", "BillingGradeID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.RateDefinition", "BillingGradeID", "dbo.BillingGrade");
            DropForeignKey("dbo.EmployeeBillingGrade", "EmployeeID", "dbo.Employee");
            DropForeignKey("dbo.EmployeeBillingGrade", "BillingGradeID", "dbo.BillingGrade");
            DropIndex("dbo.EmployeeBillingGrade", new[] { "EmployeeID" });
            DropIndex("dbo.EmployeeBillingGrade", new[] { "BillingGradeID" });
            DropIndex("dbo.RateDefinition", new[] { "BillingGradeID" });
            DropColumn("dbo.WorkItemEntry", "BillingGradeID");
            DropColumn("dbo.WorkItemEntry", "UTBMSActivityCode");
            DropColumn("dbo.RateDefinition", "BillingGradeID");
            DropTable("dbo.EmployeeBillingGrade");
            DropTable("dbo.BillingGrade");
        }
    }
}
