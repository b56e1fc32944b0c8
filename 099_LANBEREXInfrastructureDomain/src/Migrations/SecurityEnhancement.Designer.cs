namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using LANBEREX.Infrastructure.Domain;
    using SelbeRa.BusinessCore.Resources;
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
   
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class SecurityEnhancement : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SecurityEnhancement));

        string IMigrationMetadata.Id
        {
            get { return "201605161236356_SecurityEnhancement"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.Employee", "IsSystem", c => c.Boolean(nullable: false));
            AddColumn("dbo.Employee", "Inactive", c => c.Boolean(nullable: false));
            AddColumn("dbo.User", "Inactive", c => c.Boolean(nullable: false));
            AddColumn("dbo.User", "IsSystem", c => c.Boolean(nullable: false));
            Sql("UPDATE [User] SET IsSystem=1 WHERE UserName='admin'");
            Sql("UPDATE [User] SET IsSystem=1 WHERE UserName='integration-service'");
            Sql("UPDATE [User] SET IsSystem=1 WHERE UserName='cloud-service'");
            Sql(@"UPDATE em SET IsSystem=1 FROM Employee em 
                INNER JOIN (Entity en
                    INNER JOIN [User] u ON en.UserID = u.UserID
                ) ON em.EntityID = en.EntityID
                WHERE u.IsSystem=1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.User", "IsSystem");
            DropColumn("dbo.User", "Inactive");
            DropColumn("dbo.Employee", "Inactive");
            DropColumn("dbo.Employee", "IsSystem");
        }
    }
}
