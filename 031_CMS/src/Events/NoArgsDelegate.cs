/*
 * Declares a delegate type for methods with no parameters or result.
 */
namespace CMS.Events
{
    public delegate void NoArgsDelegate();
}
