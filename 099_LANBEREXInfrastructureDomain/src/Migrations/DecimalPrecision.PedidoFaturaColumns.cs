/*
 * Widens the stored size of the decimal money, price, rate and balance columns in many tables so
 * that they keep ten fractional digits instead of two, and can narrow them back. Entity Framework
 * migrations call Up when applying the DecimalPrecision migration and Down when rolling it back.
 * The migration's identity and target model come from the other part of this partial class,
 * through its IMigrationMetadata members. Up and Down must name the same tables, columns and
 * nullability, or a rollback would leave a schema that matches neither model.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DecimalPrecision : DbMigration
    {
        /// <summary>
        /// Each AlterColumn changes a column to precision 29 and scale 10, which leaves 19 digits
        /// before the decimal point where precision 18 and scale 2 left 16. Existing values
        /// therefore always fit, and only gain trailing zeros in their fractional part.
        /// </summary>
        public override void Up()
        {
            // A column built with nullable: false is declared non-null. Any column here that
            // carries this flag must keep it in Down, or the rollback would change its nullability
            // as well as its size.
            AlterColumn("dbo.Pedido", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // This call gives no nullable argument, unlike Valor on the line above. It matches its
            // counterpart in Down, so the migration changes only the column's precision and scale
            // in both directions.
            AlterColumn("dbo.Pedido", "ValorContratado", c => c.Decimal(precision: 29, scale: 10));
            AlterColumn("dbo.Pedido", "ValorAPagar", c => c.Decimal(precision: 29, scale: 10));
            AlterColumn("dbo.Pedido", "ValorRecebido", c => c.Decimal(precision: 29, scale: 10));
            // The invoice table follows the same pattern as the order table. The total is non-null
            // and the received amount is left without a nullability flag.
            AlterColumn("dbo.Fatura", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.Fatura", "ValorRecebido", c => c.Decimal(precision: 29, scale: 10));
            AlterColumn("dbo.Pagamento", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.Repasse", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.Upsell", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.Upsell", "ValorContratado", c => c.Decimal(precision: 29, scale: 10));
            AlterColumn("dbo.FaturaItens", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.LancamentoCaixa", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ValorRecebimentoPedido", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ValorRecebimentoFatura", "ValorNotaRecebido", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ValorRecebimentoFatura", "ValorNetoRecebido", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.PlanoPgtoFornecedor", "Preco", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ContaBancaria", "ValorDiario", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // Underscore-prefixed names such as _Saldo are real column names in ContaBancaria and
            // must be spelled exactly this way for the alter to find them.
            AlterColumn("dbo.ContaBancaria", "_Saldo", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ContaBancaria", "_SaldoDisponivel", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.MovimentoConta", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ItemReconciliacao", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.LancamentoTipo", "Preco", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // A rate stored with ten fractional digits, for example 0.0325000000, no longer gets
            // rounded to two places as it would at scale 2.
            AlterColumn("dbo.TaxaEmissaoNota", "Taxa", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.ValorRecebimentoUpsell", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.RecebimentoEvento", "Valor", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.RiscoContasAReceber", "ValorNotaEmFatura", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.RiscoContasAReceber", "ValorLiquidoEmFatura", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.RiscoContasAReceber", "ValorNotaRecebido", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("dbo.RiscoContasAReceber", "ValorLiquidoRecebido", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // This is the last column widened. Down alters the same columns in the reverse order,
            // starting with this one.
            AlterColumn("dbo.HistoricoTaq", "Taq", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        /// <summary>
        /// Narrows every column back to precision 18 and scale 2, so the database must convert the
        /// stored values. A value such as 1234.5678901234 keeps only two fractional digits. A value
        /// with more than 16 digits before the point cannot fit the narrower type.
        /// </summary>
        public override void Down()
        {
            // This column is reverted first, mirroring its position as the last column widened in
            // Up.
            AlterColumn("dbo.HistoricoTaq", "Taq", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.RiscoContasAReceber", "ValorLiquidoRecebido", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.RiscoContasAReceber", "ValorNotaRecebido", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.RiscoContasAReceber", "ValorLiquidoEmFatura", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.RiscoContasAReceber", "ValorNotaEmFatura", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.RecebimentoEvento", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ValorRecebimentoUpsell", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.TaxaEmissaoNota", "Taxa", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.LancamentoTipo", "Preco", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ItemReconciliacao", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.MovimentoConta", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // The available-balance column is narrowed like every other column, so balances that
            // carry extra fractional digits lose them here.
            AlterColumn("dbo.ContaBancaria", "_SaldoDisponivel", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ContaBancaria", "_Saldo", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ContaBancaria", "ValorDiario", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.PlanoPgtoFornecedor", "Preco", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ValorRecebimentoFatura", "ValorNetoRecebido", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ValorRecebimentoFatura", "ValorNotaRecebido", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ValorRecebimentoPedido", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.LancamentoCaixa", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.FaturaItens", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // This column has no nullable flag, just as its counterpart in Up has none.
            AlterColumn("dbo.Upsell", "ValorContratado", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Upsell", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Repasse", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Pagamento", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Fatura", "ValorRecebido", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Fatura", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Pedido", "ValorRecebido", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Pedido", "ValorAPagar", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.Pedido", "ValorContratado", c => c.Decimal(precision: 18, scale: 2));
            // This is the last column reverted. It mirrors the first Up call and keeps its
            // non-null flag.
            AlterColumn("dbo.Pedido", "Valor", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
