/*
 * Adds a non-null bit column NoInternalAuth to User through raw SQL, and Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class NoInternalAuth : DbMigration
    {
        public override void Up()
        {
            // The sys.columns check skips the ALTER if the column already exists, and DEFAULT(0)
            // gives existing rows false.
            Sql(@"IF NOT EXISTS(select * from sys.columns where Name = N'NoInternalAuth' and Object_ID = Object_ID(N'[dbo].[User]'))
                    BEGIN
                        ALTER TABLE[dbo].[User] ADD NoInternalAuth bit NOT NULL DEFAULT(0)
                    END
                    GO");
        }
        
        public override void Down()
        {
            DropColumn("dbo.User", "NoInternalAuth");
        }
    }
}
