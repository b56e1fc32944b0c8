/*
 * Adds nine nullable string code columns with no length limit to Disbursement, Client, Employee,
 * InvoiceItem and TaskType, and Down drops the same nine.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class Ledes : DbMigration
    {
        /// <summary>
        /// c.String() with no maxLength maps to nvarchar(max) by default, and because the columns
        /// are nullable, existing rows simply get NULL.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.Disbursement", "UTBMSExpenseCode", c => c.String());
            AddColumn("dbo.Client", "LedesClientCode", c => c.String());
            AddColumn("dbo.Employee", "LedesJobTitleCode", c => c.String());
            AddColumn("dbo.InvoiceItem", "UTBMSTaskCode", c => c.String());
            AddColumn("dbo.InvoiceItem", "UTBMSActivityCode", c => c.String());
            AddColumn("dbo.InvoiceItem", "UTBMSExpenseCode", c => c.String());
            AddColumn("dbo.TaskType", "UTBMSTaskCode", c => c.String());
            AddColumn("dbo.TaskType", "UTBMSActivityCode", c => c.String());
            AddColumn("dbo.TaskType", "UTBMSExpenseCode", c => c.String());
        }
        
        /// <summary>
        /// Drops the columns in the reverse of Up's order, and any codes stored in them are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.TaskType", "UTBMSExpenseCode");
            DropColumn("dbo.TaskType", "UTBMSActivityCode");
            DropColumn("dbo.TaskType", "UTBMSTaskCode");
            DropColumn("dbo.InvoiceItem", "UTBMSExpenseCode");
            DropColumn("dbo.InvoiceItem", "UTBMSActivityCode");
            DropColumn("dbo.InvoiceItem", "UTBMSTaskCode");
            DropColumn("dbo.Employee", "LedesJobTitleCode");
            DropColumn("dbo.Client", "LedesClientCode");
            DropColumn("dbo.Disbursement", "UTBMSExpenseCode");
        }
    }
}
