namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class CreditFundsSeparation : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CreditFundsSeparation));
        
        string IMigrationMetadata.Id
        {
            get { return "201611091239378_CreditFundsSeparation"; }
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
