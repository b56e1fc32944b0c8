namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.AuditTrail",
                c => new
                    {
                        AuditTrailId = c.Long(nullable: false, identity: true),
                        TransactionTypeId = c.Short(nullable: false),
                        EntityId = c.Long(),
                        AuditDetailId = c.Long(),
                        UserId = c.Long(),
                        TransactionDescription = c.String(nullable: false, maxLength: 4000),
                        TransactionDateTime = c.DateTime(nullable: false),
                        VerifiedDateTime = c.DateTime(),
                        UserIP = c.String(maxLength: 1000),
                        EntityTypeId = c.Short(nullable: false),
                        Status = c.Int(nullable: false),
                        ReferenceEntityId = c.Long(nullable: false),
                        TransactionReferenceId = c.Long(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateField = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        LastModifiedDateField = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        UniqueIdField = c.Guid(nullable: false),
                        ProcessedDateField = c.DateTime(),
                        ActiveRecord = c.Int(),
                        IsActive = c.Boolean(),
                        DataRowInfo = c.Long(),
                        OperationInfo = c.String(maxLength: 4000),
                        OperationStatus = c.String(maxLength: 4000),
                        ErrorMessage = c.String(maxLength: 4000),
                        Flag = c.Int(),
                    })
                .PrimaryKey(t => t.AuditTrailId);

            CreateTable(
                "dbo.JurisdictionFeatures",
                c => new
                    {
                        JurisdictionFeatureId = c.Long(nullable: false, identity: true),
                        FeatureUniqueId = c.Guid(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        LastUpdateDate = c.DateTime(),
                        JurisdictionId = c.Long(nullable: false),
                        FeaturedDocName = c.String(nullable: false, maxLength: 4000),
                        Description = c.String(),
                        CreatedDateField = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        LastModifiedDateField = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UniqueIdField = c.Guid(nullable: false),
                        DataRowInfo = c.Long(),
                        TransactionInfo = c.Long(),
                        Flag = c.Int(),
                    })
                .PrimaryKey(t => t.JurisdictionFeatureId);
            
            CreateTable(
                "dbo.MatterFeatures",
                c => new
                    {
                        MatterFeatureId = c.Long(nullable: false, identity: true),
                        MatterId = c.Long(nullable: false),
                        FeaturedDocName = c.String(nullable: false, maxLength: 4000),
                        JurisdictionFeatureId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateField = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        LastModifiedDateField = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        UniqueIdField = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.MatterFeatureId);
        }
        
        public override void Down()
        {
            DropTable("dbo.MatterFeatures");
            DropTable("dbo.JurisdictionFeatures");
            DropTable("dbo.AuditTrail");
        }
    }
}
