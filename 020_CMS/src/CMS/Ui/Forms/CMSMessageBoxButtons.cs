/*
 * Names the buttons a CMS message box can show, one value per standard button.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Alerter;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    internal enum CMSMessageBoxButtons
    {
        OK,
        ABORT,
        YES,
        NO,
        CANCEL,
        RETRY,
        IGNORE
    }
}
