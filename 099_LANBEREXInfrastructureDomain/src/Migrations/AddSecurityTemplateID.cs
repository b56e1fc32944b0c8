namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class AddSecurityTemplateID : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddSecurityTemplateID));
        
        public override void Up()
        {
            this.AddColumn("dbo.ResourceACLEntry", "SecurityTemplateEntryID", c => c.Long());
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.ResourceACLEntry", "SecurityTemplateEntryID");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202209141332070_AddSecurityTemplateID"; }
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
