using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The search bar of the entity list: the quick search by keywords.
    /// </summary>
    [SmartPart]
    public class EntitySearchBarView : SearchBarView
    {
    }
}
