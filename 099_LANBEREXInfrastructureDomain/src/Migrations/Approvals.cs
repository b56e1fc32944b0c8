namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class Approvals : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Approvals));
        
        string IMigrationMetadata.Id
        {
            get { return "202303040406398_Approvals"; }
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
            RenameColumn("dbo.Invoice", "ApproverID", "DraftApproverID");
            RenameIndex("dbo.Invoice", "IX_ApproverID", "IX_DraftApproverID");
            RenameColumn("dbo.Invoice", "ApprovedDate", "DraftApprovedDate");
            CreateTable(
                "dbo.ApprovalJob",
                c => new
                    {
                        ApprovalJobID = c.Long(nullable: false, identity: true),
                        ApprovalStreamID = c.Long(nullable: false),
                        RequesterID = c.Long(nullable: false),
                        EntityType = c.String(nullable: false, maxLength: 150),
                        EntityClass = c.String(),
                        ResourceGuid = c.Long(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(),
                        Status = c.Short(nullable: false),
                        IsRejected = c.Boolean(nullable: false),
                        IsApproved = c.Boolean(nullable: false),
                        RowVersionID = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        UpdatedBy = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ApprovalJobID, clustered: false)
                .ForeignKey("dbo.ApprovalStream", t => t.ApprovalStreamID)
                .ForeignKey("dbo.Employee", t => t.RequesterID)
                .Index(t => t.ApprovalStreamID)
                .Index(t => t.RequesterID);
            
            CreateTable(
                "dbo.ApprovalStream",
                c => new
                    {
                        ApprovalStreamID = c.Long(nullable: false, identity: true),
                        RequiresFinalApprover = c.Boolean(nullable: false),
                        Name = c.String(),
                        Description = c.String(),
                        RequesterAsApprover = c.Boolean(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        UpdatedBy = c.String(maxLength: 50),
                        RowVersionID = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    })
                .PrimaryKey(t => t.ApprovalStreamID, clustered: false);
            
            CreateTable(
                "dbo.ApprovalStep",
                c => new
                    {
                        ApprovalStepID = c.Long(nullable: false, identity: true),
                        ApprovalStreamID = c.Long(nullable: false),
                        DisplayName = c.String(nullable: false, maxLength: 150),
                        Description = c.String(),
                        StepOrder = c.Short(nullable: false),
                        AllMustApprove = c.Boolean(nullable: false),
                        IsFinalApproval = c.Boolean(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(),
                        RowVersionID = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        UpdatedBy = c.String(maxLength: 50),
                        Guid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ApprovalStepID)
                .ForeignKey("dbo.ApprovalStream", t => t.ApprovalStreamID)
                .Index(t => t.ApprovalStreamID);
            
            CreateTable(
                "dbo.ApprovalTask",
                c => new
                    {
                        ApprovalTaskID = c.Long(nullable: false, identity: true),
                        ApprovalJobID = c.Long(nullable: false),
                        ApprovalStepID = c.Long(nullable: false),
                        ApproverID = c.Long(nullable: false),
                        ResourceGuid = c.Long(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(),
                        DueDate = c.DateTime(nullable: false),
                        EmailSent = c.DateTime(nullable: false),
                        IsFinished = c.Boolean(nullable: false),
                        IsApproved = c.Boolean(nullable: false),
                        RowVersionID = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        UpdatedBy = c.String(maxLength: 50),
                        ACLGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ApprovalTaskID, clustered: false)
                .ForeignKey("dbo.ResourceACL", t => t.ACLGuid)
                .ForeignKey("dbo.ApprovalJob", t => t.ApprovalJobID)
                .ForeignKey("dbo.ApprovalStep", t => t.ApprovalStepID)
                .ForeignKey("dbo.Employee", t => t.ApproverID)
                .Index(t => t.ApprovalJobID)
                .Index(t => t.ApprovalStepID)
                .Index(t => t.ApproverID)
                .Index(t => t.ACLGuid);
            
            AddColumn("dbo.Invoice", "FinalApprovedDate", c => c.DateTime());
            AddColumn("dbo.Invoice", "FinalApproverID", c => c.Long());
            AddColumn("dbo.Invoice", "FeesTotal", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Invoice", "DisbursementsTotal", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Invoice", "CostRecoveriesTotal", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Invoice", "FeesChangedAmount", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Invoice", "FeesChangedPercentage", c => c.Decimal(precision: 29, scale: 10));
            CreateIndex("dbo.Invoice", "FinalApproverID");
            AddForeignKey("dbo.Invoice", "FinalApproverID", "dbo.Employee", "EmployeeID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ApprovalJob", "RequesterID", "dbo.Employee");
            DropForeignKey("dbo.ApprovalJob", "ApprovalStreamID", "dbo.ApprovalStream");
            DropForeignKey("dbo.ApprovalTask", "ApproverID", "dbo.Employee");
            DropForeignKey("dbo.ApprovalTask", "ApprovalStepID", "dbo.ApprovalStep");
            DropForeignKey("dbo.ApprovalTask", "ApprovalJobID", "dbo.ApprovalJob");
            DropForeignKey("dbo.ApprovalTask", "ACLGuid", "dbo.ResourceACL");
            DropForeignKey("dbo.Invoice", "FinalApproverID", "dbo.Employee");
            DropForeignKey("dbo.ApprovalStep", "ApprovalStreamID", "dbo.ApprovalStream");
            DropIndex("dbo.Invoice", new[] { "FinalApproverID" });
            DropIndex("dbo.ApprovalTask", new[] { "ApproverID" });
            DropIndex("dbo.ApprovalTask", new[] { "ACLGuid" });
            DropIndex("dbo.ApprovalTask", new[] { "ApprovalStepID" });
            DropIndex("dbo.ApprovalTask", new[] { "ApprovalJobID" });
            DropIndex("dbo.ApprovalStep", new[] { "ApprovalStreamID" });
            DropIndex("dbo.ApprovalJob", new[] { "RequesterID" });
            DropIndex("dbo.ApprovalJob", new[] { "ApprovalStreamID" });
            DropColumn("dbo.Invoice", "CostRecoveriesTotal");
            DropColumn("dbo.Invoice", "DisbursementsTotal");
            DropColumn("dbo.Invoice", "FeesTotal");
            DropColumn("dbo.Invoice", "FeesChangedAmount");
            DropColumn("dbo.Invoice", "FeesChangedPercentage");
            DropColumn("dbo.Invoice", "FinalApproverID");
            DropColumn("dbo.Invoice", "FinalApprovedDate");
            DropTable("dbo.ApprovalTask");
            DropTable("dbo.ApprovalStep");
            DropTable("dbo.ApprovalStream");
            DropTable("dbo.ApprovalJob");
            RenameIndex("dbo.Invoice", "IX_DraftApproverID", "IX_ApproverID");
            RenameColumn("dbo.Invoice", "DraftApproverID", "ApproverID");
            RenameColumn("dbo.Invoice", "DraftApprovedDate", "ApprovedDate");
        }
    }
}
