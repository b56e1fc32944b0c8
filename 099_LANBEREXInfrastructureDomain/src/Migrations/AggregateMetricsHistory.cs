/*
 * Creates the dbo.AggregateMetricHistory table, keyed by a database-generated long, with a unique
 * index over category, name and execution space; Down reverses this, dropping the index before the
 * table.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AggregateMetricsHistory : DbMigration
    {
        public override void Up()
        {
            // Because of the unique index, each category, name and execution space combination can
            // hold only one row, so inserting a second row with the same three values fails.
            CreateTable(
                "dbo.AggregateMetricHistory",
                c => new
                    {
                        MetricHistoryID = c.Long(nullable: false, identity: true),
                        MetricCategory = c.String(nullable: false, maxLength: 5),
                        MetricName = c.String(nullable: false, maxLength: 100),
                        MetricExecutionSpace = c.String(nullable: false, maxLength: 100),
                        MetricScope = c.String(),
                        MetricDate = c.DateTime(nullable: false),
                        Tag = c.String(),
                        METARowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        METAAddedDate = c.DateTime(nullable: false),
                        METAAddedBy = c.String(maxLength: 50),
                        METAModifiedDate = c.DateTime(nullable: false),
                        METAModifiedBy = c.String(maxLength: 50),
                        METAProcessInstance = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.MetricHistoryID)
                .Index(t => new { t.MetricCategory, t.MetricName, t.MetricExecutionSpace }, unique: true);
        }
        
        public override void Down()
        {
            // The index is removed first, while the table that holds it still exists; dropping the
            // table then deletes every stored row.
            DropIndex("dbo.AggregateMetricHistory", new[] { "MetricCategory", "MetricName", "MetricExecutionSpace" });
            DropTable("dbo.AggregateMetricHistory");
        }
    }
}
