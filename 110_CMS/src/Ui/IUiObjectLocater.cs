using System.Collections;

namespace CMS.Ui
{
    /// <summary>
    /// A plug-in that finds the given objects in the client's views and shows them there.
    /// </summary>
    public interface IUiObjectLocater
    {
        void Locate(ArrayList infos);
    }
}
