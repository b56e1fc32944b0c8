using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.History;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class SplitInvoice : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Invoice", "SplitInvoiceSetID", c => c.Guid());
            RenameColumn(table: "dbo.InvoiceItem", name: "OriginalAdjustedTotal", newName: "OriginalBillingAmount");
            AddColumn("dbo.InvoiceItem", "AdjustedOriginalTotal", c => c.Decimal(precision: 18, scale: 2));
        }

        public override void Down()
        {
            RenameColumn(table: "dbo.InvoiceItem", name: "OriginalBillingAmount", newName: "OriginalAdjustedTotal");
            DropColumn("dbo.InvoiceItem", "AdjustedOriginalTotal");
            DropColumn("dbo.Invoice", "SplitInvoiceSetID");
        }
    }
}
