namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class BillingAmountReporting : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BillingAmountReporting));
        
        string IMigrationMetadata.Id
        {
            get { return "201611132300348_BillingAmountReporting"; }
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
