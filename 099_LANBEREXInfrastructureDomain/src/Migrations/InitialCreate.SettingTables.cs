namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "LANBEREX.Setting",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        EntityId = c.Long(nullable: false),
                        CategoryId = c.Long(nullable: false),
                        Code = c.String(maxLength: 10),
                        Active = c.String(maxLength: 20),
                        Editable = c.String(maxLength: 100),
                        OwnerType = c.String(maxLength: 100),
                        OwnerId = c.Long(),
                        Description = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        InsertedAt = c.DateTime(nullable: false),
                        InsertedBy = c.String(maxLength: 50),
                        DeletedAt = c.DateTime(nullable: false),
                        DeletedBy = c.String(maxLength: 50),
                        IsDeleted = c.Boolean(nullable: false),
                        SettingText = c.String(maxLength: 4000),
                        SettingText_Normalized = c.String(maxLength: 4000),
                        SettingNumber = c.Long(),
                        SettingDate = c.String(maxLength: 4000),
                        ProgramNode = c.String(maxLength: 4000),
                        UniqueId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "LANBEREX.SettingValue",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SettingId = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        InsertedAt = c.DateTime(nullable: false),
                        InsertedBy = c.String(maxLength: 50),
                        DeletedAt = c.DateTime(nullable: false),
                        DeletedBy = c.String(maxLength: 50),
                        ValueText = c.String(),
                        ValueBoolean = c.Boolean(),
                        ValueDate = c.DateTime(),
                        ValueNumber = c.Long(),
                        ValueDecimal = c.Decimal(precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "LANBEREX.SettingGroup",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Code = c.String(nullable: false, maxLength: 50),
                        ParentId = c.Long(),
                        Level = c.Short(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Name = c.String(nullable: false, maxLength: 4000),
                        Description = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        InsertedAt = c.DateTime(nullable: false),
                        InsertedBy = c.String(maxLength: 50),
                        DeletedAt = c.DateTime(nullable: false),
                        DeletedBy = c.String(maxLength: 50),
                        IsDeleted = c.Boolean(nullable: false),
                        UniqueId = c.Guid(nullable: false),
                        OwnerId = c.Long(),
                        SortOrder = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("LANBEREX.SettingGroup");
            DropTable("LANBEREX.SettingValue");
            DropTable("LANBEREX.Setting");
        }
    }
}
