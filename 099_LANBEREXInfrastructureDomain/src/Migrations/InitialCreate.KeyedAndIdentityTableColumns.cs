/*
 * Builds, with Entity Framework 6 migration column builders, the column sets of two tables for the
 * InitialCreate migration: one of nine columns and one of thirty. Each method only creates
 * ColumnModel descriptions from the given ColumnBuilder and returns them packed in argument order,
 * so nothing here touches the database.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        [Serializable]
        private sealed partial class TableColumns
        {
            /// <summary>
            /// Nine columns in fixed order: required long, optional long, required string of up to
            /// 4000 characters, a rowversion column, then two pairs of required date-time and
            /// optional 50-character string, and a required GUID. Swapping two arguments changes
            /// which slot of the returned value holds which column.
            /// </summary>
            internal n<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> KeyedTableColumns(ColumnBuilder c)
            {
                // The rowversion column is marked as a timestamp, so SQL Server fills it on every
                // insert and update and Entity Framework can use it for optimistic concurrency
                // checks.
                return new n<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                    c.Long(nullable: false),
                    c.Long(),
                    c.String(nullable: false, maxLength: 4000),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Guid(nullable: false));
            }
            
            /// <summary>
            /// Thirty columns; unlike the nine-column set, the first long is an identity, so the
            /// database assigns its values and inserts do not supply them.
            /// </summary>
            internal p<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel> IdentityTableColumns(ColumnBuilder c)
            {
                // Both decimal columns use precision 18 and scale 2, so they hold at most 16
                // digits before the point, for example 9999999999999999.99. The tail repeats the
                // rowversion, date-time and 50-character string pairs and the GUID of the
                // nine-column set, with an optional long before and after the GUID.
                return new p<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>(
                    c.Long(nullable: false, identity: true),
                    c.Long(),
                    c.DateTime(nullable: false),
                    c.Short(nullable: false),
                    c.String(nullable: false, maxLength: 4000),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Long(nullable: false),
                    c.Long(),
                    c.String(maxLength: 4000),
                    c.Short(nullable: false),
                    c.Long(nullable: false),
                    c.DateTime(nullable: false),
                    c.Long(),
                    c.DateTime(),
                    c.DateTime(),
                    c.Long(),
                    c.Long(),
                    c.String(nullable: false, maxLength: 4000),
                    c.String(nullable: false, maxLength: 4000),
                    c.Long(),
                    c.Short(nullable: false),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Long(),
                    c.Guid(nullable: false),
                    c.Long());
            }
        }
    }
}
