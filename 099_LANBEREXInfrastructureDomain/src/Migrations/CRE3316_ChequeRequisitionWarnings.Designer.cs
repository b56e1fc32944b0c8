using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class CRE3316_ChequeRequisitionWarnings : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CRE3316_ChequeRequisitionWarnings));
        
        string IMigrationMetadata.Id
        {
            get { return "202306261434336_CRE-3316_ChequeRequisitionWarnings"; }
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
