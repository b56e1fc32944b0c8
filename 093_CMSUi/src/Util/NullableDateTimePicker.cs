using System.Windows.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The date picker of the admin pages: a DateTimePicker shown in the caller's custom format.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
    }
}
