namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private sealed partial class ColumnDefinitions
        {
            internal object BuildColumns(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c)
            {
                return new
                {
                Id = c.Long(nullable: false, identity: true),
                PrimaryKey = c.Guid(nullable: false),
                ParentPrimaryKey = c.Long(),
                ParentType = c.Long(),
                Logics = c.String(nullable: false, maxLength: 4000),
                Description = c.String(maxLength: 4000),
                TransactionType = c.String(nullable: false, maxLength: 4000),
                IsSelected = c.Boolean(nullable: false),
                RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                CreatedDate = c.DateTime(nullable: false),
                CreatedBy = c.String(maxLength: 50),
                LastModifiedDate = c.DateTime(nullable: false),
                LastModifiedBy = c.String(maxLength: 50),
                Discriminator = c.String(maxLength: 4000),
                Key = c.Guid(nullable: false),
                FYI = c.String(maxLength: 4000),
                CloseOfMonthDate = c.DateTime(),
                TransactionDate = c.DateTime(),
                PLAccountCategory = c.String(maxLength: 4000),
                LedgerAccountPrimaryKey = c.String(maxLength: 4000),
                LedgerAccountParentPrimaryKey = c.String(maxLength: 4000),
                LedgerAccountParentType = c.String(maxLength: 4000),
                MonthlyDate = c.DateTime(),
                LedgerAccountCategory = c.String(maxLength: 4000),
                ApprovedAmount = c.Long(),
                ResetBudget = c.Boolean(),
                OneTimeDate = c.DateTime(),
                OldAmount = c.Long(),
                DisplayOrder = c.Long(),
                Month = c.Short(),
                UpdatedDate = c.DateTime(),
                Frequency = c.String(maxLength: 4000),
                CashJournalKey = c.String(maxLength: 4000),
                Title = c.String(maxLength: 4000),
                Note = c.String(maxLength: 4000),
                RequestedAmount = c.Decimal(precision: 18, scale: 2),
                UpdatedBy = c.String(maxLength: 4000),
                PaymentMode = c.String(maxLength: 4000),
                PaymentStatus = c.String(maxLength: 4000),
                Year = c.Long()
                };
            }
        }
    }
}
