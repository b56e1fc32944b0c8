/*
 * Builds the column models for one wide table in the initial migration. The single method dmu
 * takes a ColumnBuilder and returns every column model packed into one da instance, in a fixed
 * order. The generic argument list and the constructor arguments must stay in step, so adding,
 * removing or moving a column means editing both together. Most columns are required bigint or
 * decimal(18,2) values, mixed with a few strings, dates and one rowversion column.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private sealed partial class mg
        {
            /// <summary>
            /// Uses c only to create column models and keeps no state of its own, so each call
            /// yields a fresh set of models. The return type lists 39 ColumnModel type parameters:
            /// ten on each of the first three lines and nine on the last. These match, one for one,
            /// the 39 builder calls passed to the constructor below.
            /// </summary>
            internal da<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>  dmu  ( ColumnBuilder c )
            {
                // Argument positions, in order: 1 is a required bigint identity, so the database
                // supplies its values. 2 is a DateTime. 3 to 8 are required longs, and 9 is a long
                // with nullability left unset. 10 to 12 are strings capped at 4000 characters, of
                // which only 11 and 12 are required. 13 to 22 are decimal(18,2). 23 is a
                // fixed-length rowversion marked as a timestamp, which SQL Server rewrites
                // whenever the row changes. 24 to 27 alternate between DateTime and 50-character
                // strings with nullability unset. 28 to 39 mix required longs and decimals.
                // Precision 18 with scale 2 leaves 16 integer digits, so the largest value is
                // 9999999999999999.99.
                return new da<ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel,
                ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel>  (
                c.Long  (
                nullable:  false,
                identity:  true),
                c.DateTime  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Long  (),
                c.String  (
                maxLength:  4000),
                c.String  (
                nullable:  false,
                maxLength:  4000),
                c.String  (
                nullable:  false,
                maxLength:  4000),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Binary  (
                nullable:  false,
                fixedLength:  true,
                timestamp:  true,
                storeType:  "rowversion"),
                c.DateTime  (
                nullable:  false),
                c.String  (
                maxLength:  50),
                c.DateTime  (
                nullable:  false),
                c.String  (
                maxLength:  50),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Long  (
                nullable:  false),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Long  (
                nullable:  false),
                c.Long  (
                nullable:  false),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Long  (
                nullable:  false),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2),
                c.Decimal  (
                nullable:  false,
                precision:  18,
                scale:  2)
                );
            }
        }
    }
}
