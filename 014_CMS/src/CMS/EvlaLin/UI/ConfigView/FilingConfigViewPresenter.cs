/*
 * Presenter for FilingConfigView that adds no members to its BaseAccountingPresenter base.
 */
using LANBEREX.SmartClient.Accounting;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;

namespace CMS.EvlaLin.UI.ConfigView
{
    public class FilingConfigViewPresenter : BaseAccountingPresenter<FilingConfigView>
    {
    }
}
