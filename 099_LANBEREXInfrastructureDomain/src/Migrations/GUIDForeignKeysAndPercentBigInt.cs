/*
 * Adds a PercentBigInt table, nullable GUID reference columns on several tables and a foreign key
 * from Derivative to Page, and widens one WordAutoSuggest counter from short to long. Down undoes
 * each step in reverse order, so dependent objects are removed before the things they depend on.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GUIDForeignKeysAndPercentBigInt : DbMigration
    {
        public override void Up()
        {
            // Each row gets an auto-incrementing long key and a rowversion column that SQL Server
            // updates itself on every write.
            CreateTable(
                "dbo.PercentBigInt",
                c => new
                    {
                        PercentBigIntID = c.Long(nullable: false, identity: true),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FromObject = c.String(nullable: false, maxLength: 50),
                        FromDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(nullable: false),
                        SvrRowId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.PercentBigIntID);
            
            // Every added GUID column is nullable, so existing rows receive NULL and no default
            // value is needed.
            AddColumn("dbo.DataSource", "DataletterSvrRowId", c => c.Guid());
            AddColumn("dbo.Document", "DocumentRefSvrRowId", c => c.Guid());
            AddColumn("dbo.Page", "InkDocumentPageRefSvrRowId", c => c.Guid());
            AddColumn("dbo.Document", "DataSourceSvrRowId", c => c.Guid());
            AddColumn("dbo.Document", "RootDocumentSvrRowId", c => c.Guid());
            AddColumn("dbo.DocumentPacket", "DocumentSvrRowId", c => c.Guid());
            AddColumn("dbo.DocumentPacket", "DataSourceSvrRowId", c => c.Guid());
            AddColumn("dbo.Page", "DocumentSvrRowId", c => c.Guid());
            AddColumn("dbo.Page", "RootPageSvrRowId", c => c.Guid());
            AddColumn("dbo.Derivative", "PageSvrRowId", c => c.Guid());
            AddColumn("dbo.Derivative", "DocumentSvrRowId", c => c.Guid());
            AlterColumn("dbo.WordAutoSuggest", "CurrentValuePercentBigInt", c => c.Long(nullable: false));
            // Both Derivative columns are indexed, but only PageSvrRowId gets a foreign key.
            CreateIndex("dbo.Derivative", "DocumentSvrRowId");
            CreateIndex("dbo.Derivative", "PageSvrRowId");
            // Rows whose PageSvrRowId is NULL are not checked by the constraint, so existing
            // Derivative rows stay valid.
            AddForeignKey("dbo.Derivative", "PageSvrRowId", "dbo.Page", "SvrRowId");
        }
        
        public override void Down()
        {
            // The foreign key and indexes go before their columns, because SQL Server refuses to
            // drop a column that a constraint or index still uses.
            DropForeignKey("dbo.Derivative", "PageSvrRowId", "dbo.Page");
            DropIndex("dbo.Derivative", new[] { "PageSvrRowId" });
            DropIndex("dbo.Derivative", new[] { "DocumentSvrRowId" });
            // Narrowing back to short fails if any stored value lies outside the 16-bit range.
            AlterColumn("dbo.WordAutoSuggest", "CurrentValuePercentBigInt", c => c.Short(nullable: false));
            DropColumn("dbo.Derivative", "DocumentSvrRowId");
            DropColumn("dbo.Derivative", "PageSvrRowId");
            DropColumn("dbo.Page", "RootPageSvrRowId");
            DropColumn("dbo.Page", "DocumentSvrRowId");
            DropColumn("dbo.DocumentPacket", "DataSourceSvrRowId");
            DropColumn("dbo.DocumentPacket", "DocumentSvrRowId");
            DropColumn("dbo.Document", "RootDocumentSvrRowId");
            DropColumn("dbo.Document", "DataSourceSvrRowId");
            DropColumn("dbo.Page", "InkDocumentPageRefSvrRowId");
            DropColumn("dbo.Document", "DocumentRefSvrRowId");
            DropColumn("dbo.DataSource", "DataletterSvrRowId");
            DropTable("dbo.PercentBigInt");
        }
    }
}
