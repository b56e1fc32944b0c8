using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    /// <summary>
    /// The entity types (Entity.EntityTypeID) as the lists compare them.
    /// </summary>
    public static class EntityTypes
    {
        public const short Individual = (short)EntityType.Individual;
        /// <summary>An employee's entity is a person.</summary>
        public const short Employee = Individual;
    }
}
