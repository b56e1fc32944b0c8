namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private sealed partial class mg
        {
            internal ao<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                        ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                        ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildAuditedEntityColumns (ColumnBuilder c) {
                return new ao<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                              ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                              ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> (
                    c.Long (nullable: false, identity: true),
                    c.Long (nullable: false),
                    c.Long (nullable: false),
                    c.DateTime (nullable: false),
                    c.String (maxLength: 50),
                    c.DateTime (nullable: false),
                    c.String (maxLength: 50),
                    c.Short (nullable: false),
                    c.Long (),
                    c.Boolean (nullable: false),
                    c.Long (),
                    c.Guid (nullable: false),
                    c.Long (),
                    c.Long (),
                    c.Long ());
            }
            
            internal ap<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                        ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                        ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                        ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> BuildVersionedEntityColumns (ColumnBuilder c) {
                return new ap<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                              ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                              ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                              ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> (
                    c.Long (nullable: false, identity: true),
                    c.Long (nullable: false),
                    c.Decimal (nullable: false, precision: 18, scale: 2),
                    c.Int (),
                    c.Decimal (precision: 18, scale: 2),
                    c.Binary (nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime (nullable: false),
                    c.String (maxLength: 50),
                    c.DateTime (nullable: false),
                    c.String (maxLength: 50),
                    c.Boolean (nullable: false),
                    c.String (maxLength: 4000),
                    c.String (maxLength: 4000),
                    c.Int (),
                    c.Decimal (precision: 18, scale: 2),
                    c.String (maxLength: 4000),
                    c.String (maxLength: 4000),
                    c.Long (),
                    c.Long (),
                    c.Guid (nullable: false));
            }
        }
    }
}
