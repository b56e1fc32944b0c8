using CMS.Business.User;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// Fills VelraFens forms for a folder or a workflow request's data; the snap-in and the workflow
    /// invoker call it.
    /// </summary>
    public interface IVelraFensHelper
    {
        bool Invoke(ref object obj, IUserInfo userInfo, out string msg);
    }
}
