/*
 * Declares a generic parameterless delegate that returns a T value.
 */
namespace CMS.Events
{
    public delegate T TypedReturnMethod<T>();
}
