/*
 * Re-exposes the inherited event topic constants under this namespace without adding any, keeping
 * references uniform.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class EventTopicNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.EventTopicNames
    {
    }
}
