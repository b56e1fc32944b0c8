namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        [System.Serializable]
        private sealed partial class ColumnSets
        {
            internal object FirstTableColumns(ColumnBuilder c) {
                return new
                {
                    Id = c.Long(nullable: false, identity: true),
                    ItemId = c.Long(nullable: false),
                    ParentId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreateTime = c.DateTime(nullable: false),
                    CreateBy = c.String(maxLength: 50),
                    LastUpdateDate = c.DateTime(nullable: false),
                    ModifyBy = c.String(maxLength: 50),
                    UniqueKey = c.Guid(nullable: false),
                    ItemDescription = c.String(),
                    IsFrozen = c.Boolean(),
                    FrozenAt = c.DateTime(),
                    Version = c.Long(),
                    Weight = c.Decimal(precision: 18, scale: 2),
                };
            }
            internal object SecondTableColumns(ColumnBuilder c) {
                return new
                {
                    Id = c.Long(nullable: false, identity: true),
                    ItemId = c.Long(nullable: false),
                    ParentId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreateTime = c.DateTime(nullable: false),
                    CreateBy = c.String(maxLength: 50),
                    LastUpdateDate = c.DateTime(nullable: false),
                    ModifyBy = c.String(maxLength: 50),
                    UniqueKey = c.Guid(nullable: false),
                    ItemDescription = c.String(),
                    IsFrozen = c.Boolean(),
                    FrozenAt = c.DateTime(),
                    Version = c.Long(),
                    Weight = c.Decimal(precision: 18, scale: 2),
                };
            }
            internal object ThirdTableColumns(ColumnBuilder c) {
                return new
                {
                    Id = c.Long(nullable: false, identity: true),
                    ItemId = c.Long(nullable: false),
                    ParentId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreateTime = c.DateTime(nullable: false),
                    CreateBy = c.String(maxLength: 50),
                    LastUpdateDate = c.DateTime(nullable: false),
                    ModifyBy = c.String(maxLength: 50),
                    UniqueKey = c.Guid(nullable: false),
                    ItemDescription = c.String(),
                    IsFrozen = c.Boolean(),
                    FrozenAt = c.DateTime(),
                    Version = c.Long(),
                    Weight = c.Decimal(precision: 18, scale: 2),
                };
            }
        }
    }
}
