/*
 * Entity Framework migration that creates the AutoBillingSchedule table and adds a nullable
 * AutoBillingScheduleID column to the AccountingMatter, Client and Invoice tables, while Down
 * undoes both in reverse order. The new columns are plain nullable longs, with no constraint tying
 * them to the new table.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AutoBillingSchedule : DbMigration
    {
        public override void Up()
        {
            // Amounts use precision 29 and scale 10, so they hold up to 19 digits before the
            // decimal point and 10 after. RowVersionId is a SQL Server rowversion column, which
            // the server sets itself on every insert and update.
            CreateTable(
                "dbo.AutoBillingSchedule",
                c => new
                    {
                        AutoBillingScheduleID = c.Long(nullable: false, identity: true),
                        UserLogin = c.String(maxLength: 100),
                        ComputerName = c.String(maxLength: 100),
                        IngressTypeCD = c.String(maxLength: 50),
                        RecurringAmount = c.Decimal(precision: 29, scale: 10),
                        CurrencyCD = c.String(maxLength: 20),
                        BillingContactID = c.Long(),
                        ThresholdAmount = c.Decimal(precision: 29, scale: 10),
                        DatasetId = c.Guid(nullable: false),
                        RowVersionId = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        RowStartDate = c.DateTime(nullable: false),
                        RowStatusCD = c.String(maxLength: 50),
                        RowEndDate = c.DateTime(nullable: false),
                        SchemaName = c.String(maxLength: 50),
                        RowId = c.Guid(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.AutoBillingScheduleID);
            
            // Being nullable, these columns can be added to tables that already hold rows, which
            // simply get NULL.
            AddColumn("dbo.AccountingMatter", "AutoBillingScheduleID", c => c.Long());
            AddColumn("dbo.Client", "AutoBillingScheduleID", c => c.Long());
            AddColumn("dbo.Invoice", "AutoBillingScheduleID", c => c.Long());
        }
        
        public override void Down()
        {
            // Columns go first and the table last, mirroring Up in reverse.
            DropColumn("dbo.Invoice", "AutoBillingScheduleID");
            DropColumn("dbo.Client", "AutoBillingScheduleID");
            DropColumn("dbo.AccountingMatter", "AutoBillingScheduleID");
            DropTable("dbo.AutoBillingSchedule");
        }
    }
}
