/*
 * Moves a ribbon page to a given index by removing it from its collection and inserting it back; a
 * page with no collection is left alone.
 */
using DevExpress.XtraBars.Ribbon;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public static class RibbonUIExtensions
    {
        public static void MoveTo(this RibbonPage ribbonPage, int index)
        {
            if (ribbonPage.Collection == null)
                return;

            ribbonPage.Collection.Remove(ribbonPage);
            ribbonPage.Collection.Insert(index, ribbonPage);
        }
    }
}
