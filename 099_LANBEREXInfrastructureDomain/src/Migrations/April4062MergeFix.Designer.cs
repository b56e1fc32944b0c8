using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class April4062MergeFix : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(April4062MergeFix));
        
        string IMigrationMetadata.Id
        {
            get { return "202403261042424_April4062MergeFix"; }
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
