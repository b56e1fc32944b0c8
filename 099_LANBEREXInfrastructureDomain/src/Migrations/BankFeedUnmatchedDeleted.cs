namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class BankFeedUnmatchedDeleted : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(BankFeedUnmatchedDeleted));
        
        public override void Up()
        {
            this.AddColumn("dbo.BankFeedUnmatched", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            this.AddColumn("dbo.BankFeedUnmatched", "MatchedJournalEntry", c => c.Long());
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.BankFeedUnmatched", "MatchedJournalEntry");
            this.DropColumn("dbo.BankFeedUnmatched", "Deleted");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202210210910074_BankFeedUnmatchedDeleted"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return ((global::System.Resources.ResourceManager)(Resources)).GetString("Target"); }
        }
    }
}
