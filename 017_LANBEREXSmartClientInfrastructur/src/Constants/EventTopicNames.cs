/*
 * Exposes the inherited event topic name constants under this module's namespace and adds none of
 * its own.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    public class EventTopicNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.EventTopicNames
    {
        public EventTopicNames() : base()
        {
        }
    }
}
