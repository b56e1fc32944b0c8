/*
 * Exposes an array of case profile plugins through one read-only property.
 */
using CMS.Business.DataDriven;

namespace CMS.Business.Plugin
{
    public interface IDataDrivenCaseProfileLoader
    {
        ICaseProfilePlugin[] Profiles
        {
            get;
        }
    }
}
