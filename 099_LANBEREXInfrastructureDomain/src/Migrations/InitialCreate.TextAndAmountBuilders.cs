/*
 * Builds the column definitions for three tables of the initial schema migration through EF6's
 * ColumnBuilder, with one method per table, each returning its columns in a fixed order. No method
 * keeps state or depends on another, so they can be called in any order and each call returns
 * fresh ColumnModel instances. Meaning comes only from position, so the order of the builder calls
 * must match whatever consumer reads the returned object's type parameters.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class InitialCreate : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private sealed partial class mg
        {
            /// <summary>
            /// Returns sixteen columns as the sixteen type arguments of cm. Adding or removing a
            /// column means changing the arity of both the return type and the constructor call, or
            /// the code will not compile.
            /// </summary>
            internal cm<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> dmg(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                // The first slot is a non-null identity long, so the database generates its
                // values. The rowversion binary has timestamp set, so SQL Server writes it on
                // every update and it cannot be set by inserts. Six strings are required with a
                // maximum length of 4000. The two nullable 50-character strings each follow a
                // required DateTime, and the one DateTime with no arguments accepts NULL.
                return 
                    new cm<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
                        c.Long(nullable: false, identity: true),
                        c.String(nullable: false, maxLength: 4000),
                        c.Short(nullable: false),
                        c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        c.DateTime(nullable: false),
                        c.String(maxLength: 50),
                        c.DateTime(nullable: false),
                        c.String(maxLength: 50),
                        c.String(nullable: false, maxLength: 4000),
                        c.String(nullable: false, maxLength: 4000),
                        c.DateTime(),
                        c.String(nullable: false, maxLength: 4000),
                        c.String(nullable: false, maxLength: 4000),
                        c.Boolean(nullable: false),
                        c.Guid(nullable: false),
                        c.String(nullable: false, maxLength: 4000));
            }
            
            /// <summary>
            /// Returns twelve columns as the twelve type arguments of cn. Changing the column count
            /// requires changing the generic arity in both places.
            /// </summary>
            internal cn<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> dmh(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                // After the identity key comes a required DateTime and two required longs. Both
                // decimals use precision 18 and scale 2, so a value may have at most 16 digits
                // before the point: 9999999999999999.99 fits, but 10000000000000000.00 does not.
                // The rowversion slot and the DateTime and 50-character-string pairs follow the
                // same pattern as the method above, and the last column is a required Guid.
                return 
                new cn<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
                    c.Long(nullable: false, identity: true),
                    c.DateTime(nullable: false),
                    c.Long(nullable: false),
                    c.Long(nullable: false),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Guid(nullable: false));
            }
            
            /// <summary>
            /// Returns twenty columns as the twenty type arguments of co, the largest of the three
            /// sets. The positional order below is the only thing that ties each ColumnModel to its
            /// slot.
            /// </summary>
            internal co<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel> dmi(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                // Two longs here have no arguments, so they allow NULL while the other longs are
                // required. Five booleans are all non-null. Both decimals have scale 2 and
                // precision 18, like the amounts above. The only string without a fixed
                // requirement is a nullable one of up to 4000 characters. Two required Guids
                // appear, one in the middle and one near the end, so swapping calls between
                // same-typed slots would still compile while silently changing which slot gets
                // which column.
                return 
                new co<System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel, System.Data.Entity.Migrations.Model.ColumnModel>(
                    c.Long(nullable: false, identity: true),
                    c.Long(nullable: false),
                    c.Long(),
                    c.Long(nullable: false),
                    c.Boolean(nullable: false),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Long(nullable: false),
                    c.Decimal(nullable: false, precision: 18, scale: 2),
                    c.Boolean(nullable: false),
                    c.Guid(nullable: false),
                    c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.DateTime(nullable: false),
                    c.String(maxLength: 50),
                    c.Boolean(nullable: false),
                    c.String(maxLength: 4000),
                    c.Long(),
                    c.Guid(nullable: false),
                    c.Boolean(nullable: false));
            }
        }
    }
}
