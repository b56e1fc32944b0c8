using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>The search bar of the users and groups list: the keywords of a name.</summary>
    [SmartPart]
    public class SecurityEntitySearchBarView : SearchBarView
    {
    }
}
