/*
 * Behaves exactly like IntTypeRenderer under another type name.
 */
namespace CMS.Ui.DataDriven.Render
{
    public class IntegerTypeRenderer : IntTypeRenderer
    {
        public IntegerTypeRenderer()
            : base()
        {
        }
    }
}
