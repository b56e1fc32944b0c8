/*
 * Form for entering a new unusual activity record. It starts from a fresh instance of that model
 * and can prefill the client name. On Accept, it creates the record through the entity session,
 * announces the creation and closes.
 */
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;

namespace IxmeVex.AML.Jalravel.Client
{
    public class AddNewUnusualActivityForm : DataDrivenForm
    {
        public AddNewUnusualActivityForm() : base()
        {
            DataDrivenInfo = DDMdlCache.Instance.MakeInstance("Unusual Activity", false);
            AcceptClicked += OnAcceptClicked;
        }

        public void SetData(AddNewUnusualActivityFormData data)
        {
            if (!string.IsNullOrWhiteSpace(data.ClientName))
            {
                DataDrivenInfo.AttributePairs["client"].Value = data.ClientName;
            }
        }

        private void OnAcceptClicked(object sender, System.EventArgs e)
        {
            var dataDrivenInfo = DataDrivenInfo;
            // Create takes the record by ref, so the notification sends the object as it stands
            // after the call.
            EntityUtil.Instance.Session.Create(ref dataDrivenInfo);

            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs("Unusual Activity", NotificationType.CREATE, dataDrivenInfo));
            Close();
        }
    }
}
