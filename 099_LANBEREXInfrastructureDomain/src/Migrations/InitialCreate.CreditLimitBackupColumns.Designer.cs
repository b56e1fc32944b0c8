namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        [System.Serializable]
        private sealed class TableColumns
        {
            internal object CreditLimitBackupColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                return new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        BdAdjustmentDetailID = c.Long(nullable: false),
                        BdAdjustmentID = c.Long(),
                        BdBatchType = c.Long(),
                        BdInputSetAttributeID = c.Long(nullable: false),
                        BdPurchaseObjectID = c.Long(nullable: false),
                        ClientID = c.Long(),
                        Cmt = c.String(maxLength: 4000),
                        CreditID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreditNoteID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreditPaymentID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreditRefundID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Credit_Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Credit_Limit = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Credit_Spent = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Debt_Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Debt_Limit = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DebtorID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DebtorPaymentID = c.Long(nullable: false),
                        Deposit_Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DepositCashPlusID = c.Long(nullable: false),
                        Deposit_Limit = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DepositID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DepositPaymentID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        UpdateTime = c.DateTime(nullable: false),
                        UpdateUser = c.String(maxLength: 50),
                        DepositPlusID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DepositRefundID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        InvoiceID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ProductSaleID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PurContractID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PurContractTempID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        UnitSaleID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        WarehouseReceiptSaleID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Date01 = c.DateTime(),
                        Date02 = c.DateTime(),
                        WarehouseReceiptSaleTempID = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount01 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount02 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount03 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount04 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount05 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount06 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount07 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount08 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Date03 = c.DateTime(),
                        Amount09 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount10 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount11 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount12 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount13 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount14 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount15 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount16 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount17 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount18 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount19 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount20 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount21 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount22 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount23 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount24 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        OptionalAmount01 = c.Decimal(precision: 18, scale: 2),
                        OptionalAmount02 = c.Decimal(precision: 18, scale: 2),
                        OptionalAmount03 = c.Decimal(precision: 18, scale: 2),
                        OptionalAmount04 = c.Decimal(precision: 18, scale: 2),
                        Date04 = c.DateTime(),
                        Date05 = c.DateTime(),
                        Date06 = c.DateTime(),
                        Date07 = c.DateTime(),
                        Amount25 = c.Decimal(nullable: false, precision: 18, scale: 2),
                    };
            }
        }
    }
}
