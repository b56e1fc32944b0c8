// @see https://msdn.microsoft.com/en-us/library/7a2t2h4z(v=vs.110).aspx
namespace CMS.Util
{
    public interface IAction
    {
        /// <summary>
        /// Takes any number of arguments as an object array and returns an untyped result.
        /// </summary>
        object Execute(params object[] list);
    }
}
