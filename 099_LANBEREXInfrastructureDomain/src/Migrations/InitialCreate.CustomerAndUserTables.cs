namespace LANBEREX.Infrastructure.Domain.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata {
        public override void Up() {
            CreateTable(
                "dbo.Customer",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        StoreId = c.String(nullable: false, maxLength: 4000),
                        CustomerLogon = c.String(maxLength: 4000),
                        CustomerPassword = c.String(maxLength: 4000),
                        LogonTime = c.DateTime(nullable: false),
                        LocaleId = c.Long(nullable: false),
                        AreaId = c.Long(nullable: false),
                        Language = c.String(maxLength: 50),
                        Theme = c.String(maxLength: 50),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Role",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        RoleName = c.String(nullable: false, maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.CustomerRole",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        CustomerId = c.Long(nullable: false),
                        RoleId = c.Long(nullable: false),
                        PrivilegeId = c.Long(nullable: false),
                        IsDefault = c.Short(nullable: false),
                        LogonTime = c.DateTime(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Attachment",
                c => new {
                        ID = c.Guid(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        ContentType = c.String(nullable: false, maxLength: 4000),
                        Length = c.Long(),
                        Content = c.Binary(),
                        UploadTime = c.DateTime(nullable: false),
                        Owner = c.String(nullable: false, maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        IsDeleted = c.Boolean(nullable: false),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Privilege",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        PrivilegeKey = c.Guid(nullable: false),
                        RoleId = c.Long(),
                        CustomerId = c.Long(),
                        UserId = c.Long(),
                        Description = c.String(maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.CustomerLogon",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        StoreId = c.String(nullable: false, maxLength: 4000),
                        CustomerId = c.Long(nullable: false),
                        CustomerCode = c.String(maxLength: 4000),
                        UserId = c.String(maxLength: 4000),
                        RelCustomerId = c.Long(),
                        LogonMedia = c.String(maxLength: 4000),
                        LogonTime = c.DateTime(nullable: false),
                        Language = c.String(maxLength: 50),
                        Theme = c.String(maxLength: 50),
                        Description = c.String(maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Identification",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(),
                        IdentificationNumber = c.String(maxLength: 50),
                        CodeType = c.String(nullable: false, maxLength: 50),
                        Code = c.String(nullable: false, maxLength: 250),
                        CodeChecker = c.Long(),
                        Description = c.String(maxLength: 50),
                        ValidStatus = c.Short(nullable: false),
                        EffectiveTime = c.DateTime(nullable: false),
                        ExpirationTime = c.DateTime(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.User",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        StoreId = c.String(nullable: false, maxLength: 4000),
                        CustomerId = c.Long(),
                        LoginId = c.String(nullable: false, maxLength: 4000),
                        LoginPassword = c.String(nullable: false, maxLength: 4000),
                        OnlineTime = c.DateTime(nullable: false),
                        LocaleId = c.Long(nullable: false),
                        AreaId = c.Long(nullable: false),
                        Language = c.String(maxLength: 50),
                        Theme = c.String(maxLength: 50),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.UserRole",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        UserId = c.Long(nullable: false),
                        RoleId = c.Long(nullable: false),
                        IsDefault = c.Short(nullable: false),
                        LogonTime = c.DateTime(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Relation",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        RelationName = c.String(nullable: false, maxLength: 4000),
                        RelationTable = c.String(nullable: false, maxLength: 4000),
                        CompanyName = c.String(maxLength: 4000),
                        LogoImgData = c.Binary(),
                        PrimaryCustomerId = c.Long(),
                        PrimaryCustomerName = c.String(maxLength: 4000),
                        Language = c.String(maxLength: 50),
                        Theme = c.String(maxLength: 50),
                        Description = c.String(maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.DomainLog",
                c => new {
                        ID = c.Long(nullable: false, identity: true),
                        StoreId = c.String(nullable: false, maxLength: 4000),
                        CustomerId = c.Long(nullable: false),
                        UserId = c.Long(nullable: false),
                        CustomerCode = c.String(maxLength: 4000),
                        UserCode = c.String(maxLength: 4000),
                        ClientIp = c.String(maxLength: 4000),
                        ClientAgent = c.String(maxLength: 4000),
                        ClientMac = c.String(maxLength: 4000),
                        ClientMedia = c.String(maxLength: 4000),
                        SecurityToken = c.String(maxLength: 4000),
                        LogonTime = c.DateTime(nullable: false),
                        Description = c.String(maxLength: 4000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationTime = c.DateTime(nullable: false),
                        Creator = c.String(maxLength: 50),
                        LastModificationTime = c.DateTime(nullable: false),
                        LastModifier = c.String(maxLength: 50),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down() {
            DropTable("dbo.DomainLog");
            DropTable("dbo.Relation");
            DropTable("dbo.UserRole");
            DropTable("dbo.User");
            DropTable("dbo.Identification");
            DropTable("dbo.CustomerLogon");
            DropTable("dbo.Privilege");
            DropTable("dbo.Attachment");
            DropTable("dbo.CustomerRole");
            DropTable("dbo.Role");
            DropTable("dbo.Customer");
        }
    }
}
