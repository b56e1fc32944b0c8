/*
 * Ties cheque requisitions to suppliers: Up adds supplier and invoice columns, a SupplierID index
 * and a foreign key to Supplier, and makes OtherEntityName and OtherEntityAddress nullable; Down
 * undoes each step in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PurchaseChequeRequest : DbMigration
    {
        public override void Up()
        {
            // Non-nullable long that becomes the foreign key column to Supplier at the end of Up.
            AddColumn("dbo.ChequeRequisition", "SupplierID", c => c.Long(nullable: false));
            AddColumn("dbo.ChequeRequisition", "SupplierName", c => c.String(maxLength: 4000));
            AddColumn("dbo.ChequeRequisition", "SupplierAddress", c => c.String(maxLength: 4000));
            AddColumn("dbo.ChequeRequisition", "InvoiceNumber", c => c.String());
            AddColumn("dbo.ChequeRequisition", "InvoiceDate", c => c.DateTime());
            AddColumn("dbo.ChequeRequisition", "DueDate", c => c.DateTime());
            AddColumn("dbo.ChequeRequisition", "InvoiceDescription", c => c.String());
            // Only maxLength is given, so these columns become nullable.
            AlterColumn("dbo.ChequeRequisition", "OtherEntityName", c => c.String(maxLength: 4000));
            AlterColumn("dbo.ChequeRequisition", "OtherEntityAddress", c => c.String(maxLength: 4000));
            // The index on SupplierID is created before the foreign key that uses it.
            CreateIndex("dbo.ChequeRequisition", "SupplierID");
            AddForeignKey("dbo.ChequeRequisition", "SupplierID", "dbo.Supplier", "SupplierID");
        }
        
        public override void Down()
        {
            // The foreign key goes first, then the index, since both depend on SupplierID, which
            // is dropped last.
            DropForeignKey("dbo.ChequeRequisition", "SupplierID", "dbo.Supplier");
            DropIndex("dbo.ChequeRequisition", new[] { "SupplierID" });
            // Restores the non-null constraint that Up removed.
            AlterColumn("dbo.ChequeRequisition", "OtherEntityAddress", c => c.String(nullable: false, maxLength: 4000));
            AlterColumn("dbo.ChequeRequisition", "OtherEntityName", c => c.String(nullable: false, maxLength: 4000));
            DropColumn("dbo.ChequeRequisition", "InvoiceDescription");
            DropColumn("dbo.ChequeRequisition", "DueDate");
            DropColumn("dbo.ChequeRequisition", "InvoiceDate");
            DropColumn("dbo.ChequeRequisition", "InvoiceNumber");
            DropColumn("dbo.ChequeRequisition", "SupplierAddress");
            DropColumn("dbo.ChequeRequisition", "SupplierName");
            DropColumn("dbo.ChequeRequisition", "SupplierID");
        }
    }
}
