using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class InterestBandRateType : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InterestBandRateType));
        
        string IMigrationMetadata.Id
        {
            get { return "202304280241393_InterestBandRateType"; }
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
