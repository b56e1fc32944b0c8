using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class ApprovalTask_MemoField : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ApprovalTask_MemoField));
        
        string IMigrationMetadata.Id
        {
            get { return "202303240209435_ApprovalTask_MemoField"; }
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
