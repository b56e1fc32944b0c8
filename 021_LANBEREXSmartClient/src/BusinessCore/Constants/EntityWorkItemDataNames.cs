/*
 * Holds one string constant, Entity, so callers share a single literal instead of retyping it.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class EntityWorkItemDataNames 
    {
        public const string Entity = "EntityWorkItemDataNames.FormattedEntity";
        
    }
}
