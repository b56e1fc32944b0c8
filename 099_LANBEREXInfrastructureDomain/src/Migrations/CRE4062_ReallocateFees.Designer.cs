using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class CRE4062_ReallocateFees : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CRE4062_ReallocateFees));
        
        string IMigrationMetadata.Id
        {
            get { return "202402201107560_CRE-4062_ReallocateFees"; }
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
