/*
 * Adds a nullable string column with no length limit, BillingEntityContact, to both the
 * AccountingMatter and Invoice tables; Down removes both columns.
 */
using System;
using System.Data.Entity.Migrations;

namespace LANBEREX.Infrastructure.Domain.Migrations {
    public partial class BillingEntityContact : DbMigration {
        public override void Up() {
            AddColumn("dbo.AccountingMatter", "BillingEntityContact", c => c.String());
            AddColumn("dbo.Invoice", "BillingEntityContact", c => c.String());
        }
        
        public override void Down() {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.Invoice", "BillingEntityContact");
            DropColumn("dbo.AccountingMatter", "BillingEntityContact");
        }
    }
}
