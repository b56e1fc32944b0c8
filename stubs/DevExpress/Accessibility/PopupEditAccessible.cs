// Stand-in for DevExpress (DevExpress.Accessibility): the accessibility object a popup editor registers.
using System.Windows.Forms;

namespace DevExpress.Accessibility
{
    public class BaseAccessible : AccessibleObject { }
    public class PopupEditAccessible : BaseAccessible { }
}
