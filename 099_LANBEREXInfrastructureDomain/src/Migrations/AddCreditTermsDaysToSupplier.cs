/*
 * Adds a nullable long CreditTermsDays column to dbo.Supplier on upgrade and removes it on
 * downgrade; the designer half of this partial class supplies the migration Id.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddCreditTermsDaysToSupplier : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Supplier", "CreditTermsDays", c => c.Long());
        }
        
        public override void Down()
        {
            // Dropping the column discards any stored values.
            DropColumn("dbo.Supplier", "CreditTermsDays");
        }
    }
}
