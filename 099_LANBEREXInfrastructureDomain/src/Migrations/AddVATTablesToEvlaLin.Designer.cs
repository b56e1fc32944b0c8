namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class AddVATTablesToEvlaLin : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddVATTablesToEvlaLin));
        
        string IMigrationMetadata.Id
        {
            get { return "202408021109574_AddVATTablesToEvlaLin"; }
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
