namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201307032326585_InitialCreate"; }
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
                "dbo.ApplicationRecord",
                c => new
                    {
                        ApplicationRecordID = c.Long(nullable: false, identity: true),
                        ObjectID = c.Long(nullable: false),
                        ObjectTypeID = c.Long(nullable: false),
                        ObjectName = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ApplicationRecordID);
            
            CreateTable(
                "dbo.Document",
                c => new
                    {
                        DocumentID = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 50),
                        FileSize = c.Long(nullable: false),
                        Status = c.Int(nullable: false),
                        KeyNumberID = c.Long(nullable: false),
                        KeyNumberTypeID = c.Long(nullable: false),
                        Locked = c.Boolean(nullable: false),
                        LockedBy = c.Long(nullable: false),
                        LockedDate = c.DateTime(nullable: false, precision: 7),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        DataFileLength = c.Short(nullable: false),
                        DataCategoryID = c.Long(nullable: false),
                        Data = c.String(unicode: false, storeType: "text"),
                        Publish = c.Boolean(nullable: false),
                        DataPath = c.String(nullable: false, maxLength: 200),
                    })
                .PrimaryKey(t => t.DocumentID);
            
            CreateTable(
                "dbo.DatabaseVersion",
                c => new
                    {
                        DatabaseVersionID = c.Long(nullable: false, identity: true),
                        DBVersion = c.String(nullable: false, maxLength: 50),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(nullable: false, maxLength: 50),
                        TimeZoneAbbreviation = c.String(nullable: false, maxLength: 50),
                        UtcOffset = c.Long(nullable: false),
                        UtcOffsetDaylightSavings = c.Long(nullable: false),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DatabaseVersionID);
            
            CreateTable(
                "dbo.DocumentFee",
                c => new
                    {
                        DocumentFeeID = c.Long(nullable: false, identity: true),
                        DocumentID = c.Long(nullable: false),
                        ObjectID = c.Long(nullable: false),
                        ObjectTypeID = c.Long(nullable: false),
                        FeeTypeID = c.Long(nullable: false),
                        Amount = c.Decimal(precision: 18, scale: 2),
                        TaxAmount = c.Decimal(precision: 18, scale: 2),
                        TotalAmount = c.Decimal(precision: 18, scale: 2),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        Discount = c.Decimal(precision: 18, scale: 2),
                        ParentFeeID = c.Long(),
                        AccountID = c.Long(),
                        BatchID = c.Long(),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DocumentFeeID);
            
            CreateTable(
                "dbo.DocumentComment",
                c => new
                    {
                        DocumentCommentID = c.Long(nullable: false, identity: true),
                        DocumentID = c.Long(nullable: false),
                        ObjectID = c.Long(nullable: false),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        CommentType = c.Short(nullable: false),
                        ObjectTypeID = c.Long(nullable: false),
                        Description = c.String(nullable: false, maxLength: 4000),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DocumentCommentID);
            
            CreateTable(
                "dbo.DataCategory",
                c => new
                    {
                        DataCategoryID = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 200),
                        SortOrder = c.Short(nullable: false),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DataCategoryID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.DataCategory");
            DropTable("dbo.DocumentComment");
            DropTable("dbo.DocumentFee");
            DropTable("dbo.DatabaseVersion");
            DropTable("dbo.Document");
            DropTable("dbo.ApplicationRecord");
        }
    }
}
