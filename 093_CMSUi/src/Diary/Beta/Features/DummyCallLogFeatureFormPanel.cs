/*
 * A form panel subclass with no controls or behaviour of its own.
 */
using CMS.Ui.Forms;
using CMS.Business.Notification;

namespace CMS.Ui.Diary.Beta.Features
{
    public class DummyCallLogFeatureFormPanel : OutlookBarFormPanel
    {
        public DummyCallLogFeatureFormPanel()
        {
        }
    }
}
