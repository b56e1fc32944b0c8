/*
 * Handler signature for actions, taking the caller and the target object.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public delegate void ActionDelegate(object caller, object target);
}
