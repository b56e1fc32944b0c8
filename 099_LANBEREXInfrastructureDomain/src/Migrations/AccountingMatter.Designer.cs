namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AccountingMatter : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AccountingMatter));
        
        string IMigrationMetadata.Id
        {
            get { return "201808171557188_AccountingMatter"; }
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
