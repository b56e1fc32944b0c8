/*
 * Sets a fixed precision of 18 and scale of 2 on the price, cost, fee, discount, margin and amount
 * decimal columns of the proposal and product tables, using an Entity Framework code-first
 * migration. Up applies the change and Down undoes it, and the migrations runner calls one or the
 * other. Down visits the same columns in reverse order and keeps each column's nullability, so
 * only the precision and scale differ between the two directions. The class is partial, so other
 * members of this migration may be declared elsewhere.
 */
using System;
using System.Data.Entity.Migrations;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class DecimalPrecision : DbMigration
    {
        /// <summary>
        /// Each AlterColumn queues one ALTER COLUMN statement, and the runner executes them in the
        /// order listed. On SQL Server, converting existing data to scale 2 rounds extra digits, so
        /// a stored 12.345 becomes 12.35. With precision 18 and scale 2, sixteen digits remain
        /// before the point, so the largest value allowed is 9999999999999999.99, and a larger
        /// existing value makes the statement fail.
        /// </summary>
        public override void Up()
        {
            // Each of these tables gets the same triple of ListPrice, MinPrice and Cost columns.
            // nullable: false emits NOT NULL, so the statement fails if any existing row holds a
            // null in that column.
            AlterColumn("dbo.ProductLine", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProductLine", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProductLine", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalProductLine", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalProductLine", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalProductLine", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.EntityProductLine", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.EntityProductLine", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.EntityProductLine", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // These tables are in the Proposal schema rather than dbo, so the schema prefix in the
            // name is required for the statement to find the table.
            AlterColumn("Proposal.ProposalService", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.ProposalService", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.ProposalService", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.EntityService", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.EntityService", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.EntityService", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Product", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Product", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Product", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Service", "ListPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Service", "MinPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("Proposal.Service", "Cost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Fee follows the same non-nullable decimal(18,2) rule as the price columns above it.
            AlterColumn("Reference.ProposalServiceFeeType", "Fee", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Here nullable is omitted, so the altered column allows nulls, and existing null
            // values pass through unchanged.
            AlterColumn("dbo.ChangeLog", "CreatedBy", c => c.Decimal(precision: 18, scale: 2));
            // A percentage stored at scale 2 keeps two decimal places, so 12.5 stays 12.50 but
            // 12.505 is rounded.
            AlterColumn("dbo.Proposal", "IpDiscountPercentage", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Proposal", "NextIpDiscountPercentage", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Proposal", "MaintenanceDiscountPercentage", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Proposal", "NextMaintenanceDiscountPercentage", c => c.Decimal(precision: 18, scale: 2));
            // CustomerPrice and Base allow nulls, while the discount, rate, margin and amount
            // columns after them are NOT NULL.
            AlterColumn("dbo.ProposalItem", "CustomerPrice", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "Base", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "StandardDiscount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "ExtraDiscount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "AbsoluteDiscount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "DiscountRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "MinDiscountRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "MarginCost", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "MarginPercent", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "ExtendedAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // These three columns also omit nullable, so they keep accepting nulls like
            // CustomerPrice and Base.
            AlterColumn("dbo.ProposalItem", "PendingApprovalLeft", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "PendingApprovalRight", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ProposalItem", "PendingApprovalWidth", c => c.Decimal(precision: 18, scale: 2));
        }
        
        /// <summary>
        /// Reverts every column changed by Up, in the opposite order. Each call repeats the
        /// nullability that Up used, so the reverse step does not touch null handling. It cannot
        /// restore decimal digits that were rounded away when Up ran.
        /// </summary>
        public override void Down()
        {
            // Decimal() with no arguments drops the explicit precision and scale, so the column
            // takes the provider's default decimal type. Leaving nullable out keeps the column
            // nullable, matching its state in Up.
            AlterColumn("dbo.ProposalItem", "PendingApprovalWidth", c => c.Decimal());
            AlterColumn("dbo.ProposalItem", "PendingApprovalRight", c => c.Decimal());
            AlterColumn("dbo.ProposalItem", "PendingApprovalLeft", c => c.Decimal());
            // Each non-nullable column in Up is reverted with nullable: false, so it stays NOT
            // NULL after the rollback.
            AlterColumn("dbo.ProposalItem", "ExtendedAmount", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "MarginPercent", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "MarginCost", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "MinDiscountRate", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "DiscountRate", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "AbsoluteDiscount", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "ExtraDiscount", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "StandardDiscount", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalItem", "Base", c => c.Decimal());
            AlterColumn("dbo.ProposalItem", "CustomerPrice", c => c.Decimal());
            AlterColumn("dbo.Proposal", "NextMaintenanceDiscountPercentage", c => c.Decimal());
            AlterColumn("dbo.Proposal", "MaintenanceDiscountPercentage", c => c.Decimal());
            AlterColumn("dbo.Proposal", "NextIpDiscountPercentage", c => c.Decimal());
            AlterColumn("dbo.Proposal", "IpDiscountPercentage", c => c.Decimal());
            // CreatedBy is reverted as a nullable decimal, matching Up, where nullable was also
            // omitted.
            AlterColumn("dbo.ChangeLog", "CreatedBy", c => c.Decimal());
            // From here down, the fee and price columns are reverted one table at a time, in the
            // reverse of the order they were altered in Up.
            AlterColumn("Reference.ProposalServiceFeeType", "Fee", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Service", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Service", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Service", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Product", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Product", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.Product", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.EntityService", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.EntityService", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.EntityService", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.ProposalService", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.ProposalService", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("Proposal.ProposalService", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("dbo.EntityProductLine", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("dbo.EntityProductLine", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("dbo.EntityProductLine", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalProductLine", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalProductLine", "MinPrice", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProposalProductLine", "ListPrice", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProductLine", "Cost", c => c.Decimal(nullable: false));
            AlterColumn("dbo.ProductLine", "MinPrice", c => c.Decimal(nullable: false));
            // ListPrice of ProductLine was the first column altered in Up, so it is the last one
            // reverted here.
            AlterColumn("dbo.ProductLine", "ListPrice", c => c.Decimal(nullable: false));
        }
    }
}
