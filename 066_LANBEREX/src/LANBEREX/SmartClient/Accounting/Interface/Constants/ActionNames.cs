/*
 * Empty subclass exposing the inherited accounting action-name constants under this namespace.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Interface.Constants
{
    public class ActionNames : LANBEREX.Accounting.Interface.Constants.ActionNames
    {

    }
}
