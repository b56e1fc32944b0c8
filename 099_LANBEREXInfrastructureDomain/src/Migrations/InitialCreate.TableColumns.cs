/*
 * Defines EF6 column shapes for three kinds of tables, as part of the InitialCreate migration.
 * Each method takes the ColumnBuilder and describes every column through it. It returns the
 * ColumnModel objects as an unnamed tuple, so a column is identified only by its position. The
 * methods share no state and can be called in any order. Every shape has a non-nullable identity
 * long key first, audit date and user columns, a rowversion column and a trailing non-nullable
 * Guid.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Holds no fields; its methods only turn a ColumnBuilder into column definitions, so a
        /// single instance can serve every table built from these shapes.
        /// </summary>
        [Serializable]
        private sealed class TableColumns
        {
            /// <summary>
            /// Gives the twenty-column amount shape: an owner, four optional references, a date,
            /// flags, the amount, text, audit columns, a status, a last reference and a Guid.
            /// Adding or reordering a column moves every position after it.
            /// </summary>
            internal (ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel) AmountTableColumns(ColumnBuilder c)
            {
                var id = c.Long(nullable: false, identity: true);
                var ownerId = c.Long(nullable: false);
                // Long() with no arguments leaves the column nullable, so these references may be
                // absent.
                var firstReferenceId = c.Long();
                var secondReferenceId = c.Long();
                var thirdReferenceId = c.Long();
                var fourthReferenceId = c.Long();
                var date = c.DateTime(nullable: false);
                var flag = c.Boolean(nullable: false);
                // Precision 18 with scale 2 stores at most 16 digits before the point, so
                // 1234567890123456.78 fits and a third decimal place is rounded away.
                var amount = c.Decimal(nullable: false, precision: 18, scale: 2);
                var text = c.String(nullable: false, maxLength: 4000);
                var secondFlag = c.Boolean(nullable: false);
                var thirdFlag = c.Boolean(nullable: false);
                // Timestamp true marks this as a store-generated concurrency token, so the
                // database sets and updates it and the code never writes it.
                var rowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion");
                var createdOn = c.DateTime(nullable: false);
                var createdBy = c.String(maxLength: 50);
                var modifiedOn = c.DateTime(nullable: false);
                var modifiedBy = c.String(maxLength: 50);
                var status = c.Short(nullable: false);
                var lastReferenceId = c.Long();
                // The twentieth column is built inline, so it has no local name and is known only
                // as the last tuple element.
                return (id, ownerId, firstReferenceId, secondReferenceId, thirdReferenceId, fourthReferenceId, date, flag, amount, text, secondFlag, thirdFlag, rowVersion, createdOn, createdBy, modifiedOn, modifiedBy, status, lastReferenceId, c.Guid(nullable: false));
            }
            
            /// <summary>
            /// Gives the ten-column link shape: an owner, two optional references, the audit
            /// columns, a rowversion and a trailing Guid.
            /// </summary>
            internal (ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel) LinkTableColumns(ColumnBuilder c)
            {
                var id = c.Long(nullable: false, identity: true);
                var ownerId = c.Long(nullable: false);
                var firstReferenceId = c.Long();
                var secondReferenceId = c.Long();
                var createdOn = c.DateTime(nullable: false);
                var createdBy = c.String(maxLength: 50);
                var modifiedOn = c.DateTime(nullable: false);
                var modifiedBy = c.String(maxLength: 50);
                var rowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion");
                return (id, ownerId, firstReferenceId, secondReferenceId, createdOn, createdBy, modifiedOn, modifiedBy, rowVersion, c.Guid(nullable: false));
            }
            
            internal (ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel, ColumnModel) TextTableColumns(ColumnBuilder c)
            {
                var id = c.Long(nullable: false, identity: true);
                var kind = c.Short(nullable: false);
                var text = c.String(nullable: false, maxLength: 4000);
                var referenceId = c.Long();
                var date = c.DateTime(nullable: false);
                // No maxLength is set here, unlike the 4000-character text columns.
                var note = c.String();
                var status = c.Short(nullable: false);
                var createdOn = c.DateTime(nullable: false);
                var createdBy = c.String(maxLength: 50);
                var modifiedOn = c.DateTime(nullable: false);
                var modifiedBy = c.String(maxLength: 50);
                var rowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion");
                var secondText = c.String(nullable: false, maxLength: 4000);
                var secondReferenceId = c.Long();
                // This non-nullable Guid is the fifteenth element, and the unnamed Guid in the
                // return is a second, separate seventeenth column.
                var key = c.Guid(nullable: false);
                var thirdText = c.String(maxLength: 4000);
                return (id, kind, text, referenceId, date, note, status, createdOn, createdBy, modifiedOn, modifiedBy, rowVersion, secondText, secondReferenceId, key, thirdText, c.Guid(nullable: false));
            }
        }
    }
}
