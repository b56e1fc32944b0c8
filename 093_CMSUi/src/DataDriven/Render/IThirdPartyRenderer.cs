/*
 * Lets a renderer be given, and expose, a data-driven third-party object.
 */
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven.Render
{
    public interface IThirdPartyRenderer
    {
        IDataDrivenThirdParty ThirdParty { get; set; }

    }
}
