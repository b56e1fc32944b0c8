namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private static object CreateVersionColumns(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return new
            {
                Id = c.Long(
                    nullable: false,
                    identity: true),
                Version = c.Long(
                    nullable: false),
                VersionGroup = c.String(
                    nullable: false,
                    maxLength: 4000),
                MajorVersion = c.Int(
                    nullable: false),
                MinorVersion = c.String(
                    maxLength: 4000),
                IsOpened = c.Boolean(
                    nullable: false),
                RowVersion = c.Binary(
                    nullable: false,
                    fixedLength: true,
                    timestamp: true,
                    storeType: "rowversion"),
                CreationTime = c.DateTime(
                    nullable: false),
                CreatorUserName = c.String(
                    maxLength: 50),
                LastModificationTime = c.DateTime(
                    nullable: false),
                LastModifierUserName = c.String(
                    maxLength: 50),
                Guid = c.Guid(
                    nullable: false),
                IsDeleted = c.Boolean(
                    nullable: false),
            };
        }

        private static object CreateDetailColumns(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c)
        {
            return new
            {
                Id = c.Long(
                    nullable: false,
                    identity: true),
                ParentId = c.Long(),
                Status = c.Short(
                    nullable: false),
                Code = c.String(
                    nullable: false,
                    maxLength: 4000),
                Name = c.String(
                    maxLength: 4000),
                SortOrder = c.Int(),
                Quantity = c.Decimal(
                    nullable: false,
                    precision: 18,
                    scale: 2),
                Amount = c.Decimal(
                    nullable: false,
                    precision: 18,
                    scale: 2),
                Discount = c.Decimal(
                    precision: 18,
                    scale: 2),
                OwnerId = c.Long(),
                CategoryId = c.Long(),
                EffectiveDate = c.DateTime(),
                Version = c.Long(
                    nullable: false),
                OriginalId = c.Long(
                    nullable: false),
                PreviousId = c.Long(),
                RowVersion = c.Binary(
                    nullable: false,
                    fixedLength: true,
                    timestamp: true,
                    storeType: "rowversion"),
                CreationTime = c.DateTime(
                    nullable: false),
                CreatorUserName = c.String(
                    maxLength: 50),
                LastModificationTime = c.DateTime(
                    nullable: false),
                LastModifierUserName = c.String(
                    maxLength: 50),
                DeleterId = c.Long(),
                IsActive = c.Boolean(
                    nullable: false),
                TenantId = c.Long(),
                Description = c.String(
                    maxLength: 4000),
                Priority = c.Int(),
                IsDeleted = c.Boolean(
                    nullable: false),
                Guid = c.Guid(
                    nullable: false),
                ReferenceId = c.Long(),
                Remark = c.String(
                    maxLength: 4000),
                Note = c.String(
                    maxLength: 4000),
                MinimumAmount = c.Decimal(
                    precision: 18,
                    scale: 2),
                MaximumAmount = c.Decimal(
                    precision: 18,
                    scale: 2),
            };
        }
    }
}
