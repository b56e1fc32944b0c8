namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations.History;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private sealed partial class mg
        {
            internal ah<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> dkd(ColumnBuilder c)
            {
                return new ah<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>
                (
                    c.Long(nullable: false, identity: true),
                    c.Long(),
                    c.Long(),
                    c.Short(nullable: false),
                    c.String(nullable: false, maxLength: 4000),
                    c.Int(),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Decimal(precision: 18, scale: 2),
                    c.Long(nullable: false),
                    c.Short(nullable: false),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Long(),
                    c.DateTime(nullable: false),
                    c.Long(),
                    c.String(maxLength: 4000),
                    c.Long(nullable: false),
                    c.Long(),
                    c.Guid(nullable: false)
                );
            }
            
            internal ai<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> dke(ColumnBuilder c)
            {
                return new ai<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>
                (
                    c.Long(nullable: false, identity: true),
                    c.String(nullable: false, maxLength: 50),
                    c.String(maxLength: 500),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.Guid(),
                    c.Boolean(nullable: false),
                    c.Guid(nullable: false)
                );
            }
            
            internal aj<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> dkf(ColumnBuilder c)
            {
                return new aj<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>
                (
                    c.Long(nullable: false, identity: true),
                    c.Long(nullable: false),
                    c.String(),
                    c.Long(),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Boolean(nullable: false),
                    c.String(maxLength: 4000),
                    c.Guid(),
                    c.Long(),
                    c.Long(),
                    c.String(maxLength: 4000),
                    c.Int(),
                    c.Long(),
                    c.Long(),
                    c.Long(),
                    c.Long(),
                    c.Guid(nullable: false)
                );
            }
        }
    }
}
