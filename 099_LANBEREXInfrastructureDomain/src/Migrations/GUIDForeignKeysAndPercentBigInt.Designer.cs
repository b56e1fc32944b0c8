namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class GUIDForeignKeysAndPercentBigInt : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GUIDForeignKeysAndPercentBigInt));
        
        string IMigrationMetadata.Id
        {
            get { return "201412021044209_GUIDForeignKeysAndPercentBigInt"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null ?? Resources.GetString("Source"); }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
