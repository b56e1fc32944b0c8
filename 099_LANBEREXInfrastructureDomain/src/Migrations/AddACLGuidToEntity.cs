namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class AddACLGuidToEntity : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddACLGuidToEntity));
        
        public override void Up()
        {
            this.AddColumn("dbo.Entity", "ACLGuid", c => c.Guid());
            this.CreateIndex("dbo.Entity", "ACLGuid");
            this.AddForeignKey("dbo.Entity", "ACLGuid", "dbo.ResourceACL", "ACLGuid");
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.Entity", "ACLGuid", "dbo.ResourceACL");
            this.DropIndex("dbo.Entity", new[] {"ACLGuid" });
            this.DropColumn("dbo.Entity", "ACLGuid");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202209231058588_AddACLGuidToEntity"; }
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
