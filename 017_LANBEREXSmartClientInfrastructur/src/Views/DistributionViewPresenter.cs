/*
 * Presenter for DistributionView that adds nothing to its base.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public class DistributionViewPresenter : SmartClientPresenter<DistributionView>
    {
    }
}
