/*
 * Entity Framework 6 code-first migration that creates the single table
 * LANBEREX.companySystemVariableInstance and removes it again on rollback. The migration runner
 * calls Up when applying the migration and Down when reverting it, so the two methods must stay
 * exact inverses. The class is declared partial and implements IMigrationMetadata.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Builds the table in the LANBEREX schema with id as a bigint identity primary key, so the
        /// database assigns each id on insert.
        /// </summary>
        public override void Up()
        {
            // The table has one primary key on id and no foreign keys or indexes, so the *_id
            // columns are plain strings with no database constraint. Columns with nullable: false
            // and no default, such as the flags, rowGUID, appRowGUID, createdAt and updatedAt,
            // must be supplied on every insert. On SQL Server, timestamp is a rowversion that the
            // server changes on each update, and textValue4, which has no maxLength, becomes
            // nvarchar(max). Precision 18 with scale 2 holds values up to 9999999999999999.99.
            CreateTable(
                "LANBEREX.companySystemVariableInstance",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        variableMasterName = c.String(nullable: false, maxLength: 150),
                        variableInstanceIntValue = c.Long(nullable: false),
                        variableInstanceDateValue = c.DateTime(),
                        variableInstanceDecimalValue = c.Decimal(precision: 18, scale: 2),
                        companySystemVariablesInstance_id = c.Long(nullable: false),
                        rowGUID = c.Guid(nullable: false),
                        timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        createdAt = c.DateTime(nullable: false),
                        createdBy = c.String(maxLength: 50),
                        updatedAt = c.DateTime(nullable: false),
                        updatedBy = c.String(maxLength: 50),
                        variableInstanceStringValue = c.String(maxLength: 4000),
                        variableInstanceStringValue1 = c.String(maxLength: 4000),
                        variableInstanceStringValue2 = c.String(maxLength: 4000),
                        textValue1 = c.String(maxLength: 4000),
                        flagValue1 = c.Boolean(nullable: false),
                        textValue2 = c.String(maxLength: 4000),
                        flagValue2 = c.Boolean(nullable: false),
                        textValue3 = c.String(maxLength: 4000),
                        textValue4 = c.String(),
                        flagValue3 = c.Boolean(nullable: false),
                        flagValue4 = c.Boolean(nullable: false),
                        flagValue5 = c.Boolean(nullable: false),
                        companyInformation_id = c.String(maxLength: 4000),
                        departments_id = c.String(maxLength: 4000),
                        legalManager_id = c.String(maxLength: 4000),
                        legalStaff_id = c.String(maxLength: 4000),
                        department_id = c.String(maxLength: 4000),
                        matterType_id = c.String(maxLength: 4000),
                        decimalValue1 = c.Decimal(precision: 18, scale: 2),
                        dateValue1 = c.DateTime(),
                        dateValue2 = c.DateTime(),
                        dateValue3 = c.DateTime(),
                        intValue1 = c.Int(),
                        shortValue1 = c.Short(),
                        matterAreaOfLaw_id = c.String(maxLength: 4000),
                        decimalValue2 = c.Decimal(precision: 18, scale: 2),
                        manager_id = c.String(maxLength: 4000),
                        lineManager = c.String(maxLength: 4000),
                        assistants = c.String(maxLength: 4000),
                        appRowGUID = c.Guid(nullable: false),
                        dateValue4 = c.DateTime(),
                    })
                .PrimaryKey(t => t.id);
            
        }
        
        /// <summary>
        /// Undoes Up by removing the one table it created.
        /// </summary>
        public override void Down()
        {
            // The table name must match the one in Up exactly, and dropping it also deletes every
            // row stored in it.
            DropTable("LANBEREX.companySystemVariableInstance");
        }
    }
}
