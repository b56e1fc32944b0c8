/*
 * Widens Supplier.BSBCode and Supplier.AccountNumber to 200 characters, and Down shrinks them back
 * to 10 and 20.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IncreaseSupplierFieldLimit : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Supplier", "BSBCode", c => c.String(maxLength: 200));
            AlterColumn("dbo.Supplier", "AccountNumber", c => c.String(maxLength: 200));
        }
        
        /// <summary>
        /// On SQL Server, shrinking fails if any stored value is longer than the old limit, so
        /// whether rollback succeeds depends on the data.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Supplier", "BSBCode", c => c.String(maxLength: 10));
            AlterColumn("dbo.Supplier", "AccountNumber", c => c.String(maxLength: 20));
        }
    }
}
