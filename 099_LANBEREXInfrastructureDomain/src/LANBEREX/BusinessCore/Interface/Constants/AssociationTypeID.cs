namespace LANBEREX.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Association type keys stored on entity and matter associations. The values are persisted, so
    /// changing a number remaps existing rows.
    /// </summary>
    public class AssociationTypeID
    {
        /// <summary>
        /// Common and sub-client association codes sit apart from the grouped sections below.
        /// </summary>
        public const long CommonAssociation = 25;
        public const long CommonSubClient = 26;
        // Individual-Organisation Associations
        /// <summary>
        /// Individual is an employee of an organisation association.
        /// </summary>
        public const long IndividualOrganisationEmploys = 1;
        /// <summary>
        /// Individual is a director of an organisation association.
        /// </summary>
        public const long IndividualOrganisationDirector = 2;
        /// <summary>
        /// Individual is not an employee or a director but has an ownership of the organisation.
        /// </summary>
        public const long IndividualOrganisationOwns = 3;
        /// <summary>
        /// Individual is associated with an organisation not as an employee, director or as an owner.
        /// </summary>
        public const long IndividualOrganisationAssociation = 4;
        /// <summary>
        /// Individual has a subclient status relative to an organisation.
        /// </summary>
        public const long IndividualOrganisationSubClient = 21;

        //Organisation-Organisation associations

        /// <summary>
        /// Organisation is an owner or part owner in another organisation.
        /// </summary>
        public const long OrganisationOwnership = 6;
        /// <summary>
        /// Organisation is associated to another, not as an owner.
        /// </summary>
        public const long OrganisationAssociate = 7;

        /// <summary>
        /// Sub-client status of one organisation relative to another organisation.
        /// </summary>
        public const long OrganisationSubClient = 22;

        // Individual - Individual Associations
        /// <summary>
        /// Individual is a spouse to another individual.
        /// </summary>
        public const long IndividualSpouse = 8;
        /// <summary>
        /// Individual is a kin to another individual.
        /// </summary>
        public const long IndividualNextOfKin = 9;
        /// <summary>
        /// Individual is a parent or guardian to a person.
        /// </summary>
        public const long IndividualParent = 10;
        /// <summary>
        /// Individual is associated as an employee to an entity.
        /// </summary>
        public const long IndividualEmploys = 11;
        /// <summary>
        /// Individual is associated.
        /// </summary>
        public const long IndividualAssociation = 12;
        /// <summary>
        /// Individual has a subclient status relative to an individual.
        /// </summary>
        public const long IndividualSubClient = 20;
        /// <summary>
        /// The Matter-Responsible Entity.
        /// </summary>
        public const long MatterResponsiblePerson = 13;
        /// <summary>
        /// The Matter-Business Source Entity.
        /// </summary>
        public const long MatterBusinessSourcePerson = 14;
        /// <summary>
        /// The Matter-Acting Entity.
        /// </summary>
        public const long MatterActingPerson = 15;
        /// <summary>
        /// The Matter-Team Member Entity. This is a person associated with a matter.
        /// </summary>
        public const long MatterTeamMemberPerson = 16;
        /// <summary>
        /// The Matter-Client Contact Entity.
        /// </summary>
        public const long MatterClientContact = 17;
        /// <summary>
        /// The Matter-Opposition Entity.
        /// </summary>
        public const long MatterOpposition = 18;
        /// <summary>
        /// The Matter-Opposition Representative of Entity.
        /// </summary>
        public const long MatterOppositionRep = 19;
        /// <summary>
        /// The Matter-Associate Entity.
        /// </summary>
        public const long MatterAssociate = 23;

        /// <summary>
        /// The 200-range codes are client-level relationships, separate from the matter roles in
        /// 13–19, 23 and 24.
        /// </summary>
        public const long ClientRelationshipManager = 200;
        public const long ClientIntroducer = 201;
        /// <summary>
        /// The billing contact for a matter, kept alongside the matter roles.
        /// </summary>
        public const long MatterBillingContact = 24;

        /// <summary>
        /// The billing contact at client level.
        /// </summary>
        public const long ClientBillingContact = 202;

    }
}
