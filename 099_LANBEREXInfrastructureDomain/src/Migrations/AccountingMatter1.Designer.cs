namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AccountingMatter1 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AccountingMatter1));
        
        string IMigrationMetadata.Id
        {
            get { return "201809131624360_AccountingMatter1"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
