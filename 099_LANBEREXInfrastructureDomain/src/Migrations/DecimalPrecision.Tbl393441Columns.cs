/*
 * Changes the SQL type and nullability of many decimal columns on table dbo.tbl_393441 as an
 * Entity Framework 6 code-first migration. Up queues one AlterColumn operation per column, and the
 * migrations runner turns each one into an ALTER TABLE ... ALTER COLUMN statement, run in the
 * order written. Three columns are set to precision 29 and scale 10, and the rest to precision 18
 * and scale 2. Each call also states whether the column may hold NULL. No rows are read or written
 * here, so any rounding or conversion of stored values happens inside the database as each
 * statement runs.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class DecimalPrecision : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// The migrations runner calls Up when this migration is applied. The lambdas only build
        /// column models and execute nothing themselves. Each call passes the column's complete
        /// definition, so editing one line replaces that column's type, precision and nullability
        /// together.
        /// </summary>
        public override void Up()
        {
            // Precision 29 with scale 10 allows 19 digits before the point and 10 after, so a
            // stored 0.12345678905 is rounded to 0.1234567891. Because nullable is omitted, no NOT
            // NULL is requested and the column is declared as accepting NULL.
            AlterColumn("dbo.tbl_393441", "grd_170704", c => c.Decimal(precision: 29, scale: 10));
            AlterColumn("dbo.tbl_393441", "grd_170708", c => c.Decimal(precision: 29, scale: 10));
            // Passing nullable: false adds NOT NULL to the definition. If any existing row holds
            // NULL in this column, SQL Server rejects the ALTER statement and the migration fails
            // at this point.
            AlterColumn("dbo.tbl_393441", "grd_170720", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // Precision 18 with scale 2 allows 16 digits before the point. A stored 12.345 becomes
            // 12.35 after rounding to two places. A value whose integer part has more than 16
            // digits makes the statement fail with an arithmetic overflow.
            AlterColumn("dbo.tbl_393441", "grd_170721", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // This call and the three after it omit nullable, so these columns are declared
            // without NOT NULL. The neighbouring 18,2 columns on either side require a value, so
            // keep that difference if these lines are edited.
            AlterColumn("dbo.tbl_393441", "grd_170722", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170724", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170726", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170727", c => c.Decimal(precision: 18, scale: 2));
            // From here to the end, every call uses the same NOT NULL decimal(18,2) definition.
            // Each of these statements can fail on existing NULLs or on values too large for 16
            // integer digits.
            AlterColumn("dbo.tbl_393441", "grd_170729", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170730", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170731", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170732", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170733", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170734", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170735", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170736", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170737", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170738", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170739", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170740", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170741", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170742", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170743", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170744", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170745", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170746", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170747", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170748", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Each statement touches only its own column, so the order among these calls matters
            // only for which column reports a failure first.
            AlterColumn("dbo.tbl_393441", "grd_170749", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170750", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170751", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170752", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170753", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170754", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170755", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170756", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170757", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170758", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170759", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170760", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170761", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170762", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170763", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170764", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170765", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170766", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170767", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170768", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // A column added to or removed from this list should stay in step with the precision
            // and nullability mapped on its entity property. Otherwise the database and the model
            // will disagree about the column's type.
            AlterColumn("dbo.tbl_393441", "grd_170769", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170770", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170771", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170772", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170773", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170774", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170775", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170776", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170777", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170778", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170779", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170780", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170781", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170782", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170783", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170784", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170785", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170786", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170787", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.tbl_393441", "grd_170788", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // This is the last column altered. After it runs, every grd_1707xx column named above
            // matches the definition given in its own call.
            AlterColumn("dbo.tbl_393441", "grd_170789", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
