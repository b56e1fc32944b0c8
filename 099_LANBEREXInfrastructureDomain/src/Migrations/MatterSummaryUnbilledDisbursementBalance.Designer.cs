using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class MatterSummaryUnbilledDisbursementBalance : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MatterSummaryUnbilledDisbursementBalance));
        
        string IMigrationMetadata.Id
        {
            get { return "202304191547037_MatterSummaryUnbilledDisbursementBalance"; }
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
