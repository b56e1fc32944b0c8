namespace LANBEREX.Infrastructure.Domain.Constants
{
    public class AssociationCategories
    {
        /// <summary>
        /// Two-letter codes are stored values. The first letter is the associated party's kind and
        /// the second is what it is associated with.
        /// </summary>
        public const string IndividualOrganisation = "IO"; //an individual association of an organisation
        public const string Individual = "II";             //an individual association of an individual
        public const string Organisation = "OO";           //an organisational association of an organisation
        public const string MatterEmployee = "ME";         //An employee associated to a matter
        public const string MatterContact = "MA";          //A contact associated to a matter

    }
}
