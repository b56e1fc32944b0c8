namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class LedgerEntryReversesID : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(LedgerEntryReversesID));
        
        string IMigrationMetadata.Id
        {
            get { return "202002200122239_LedgerEntryReversesID"; }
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
