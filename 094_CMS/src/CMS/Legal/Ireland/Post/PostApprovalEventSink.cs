using System;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Legal.Ireland.Post
{
    public partial class PostApprovalForm
    {
        /// <summary>
        /// Keeps the post approval list current: a post record created, changed or deleted on
        /// any desktop (POST_APPROVAL) runs the form's search again on its own thread.
        /// </summary>
        private class PostApprovalEventSink : UiEventSink
        {
            private readonly PostApprovalForm form;

            public PostApprovalEventSink(PostApprovalForm form)
                : base(System.Threading.SynchronizationContext.Current)
            {
                this.form = form;
            }

            public void Register()
            {
                BusinessAdapter.Instance.Notification.Register(this, NotificationClass.POST_APPROVAL.ToString(), NotificationType.ALL);
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                if (!form.IsDisposed)
                {
                    form.OnSearchClicked(this, EventArgs.Empty);
                }
            }
        }
    }
}
