using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Rejects approval tasks with a reason (written from its callers: the approvals list, the
    /// invoice list and the approval notification open it in a modal window for one or more tasks;
    /// <see cref="Rejected"/> is raised with the reason once the tasks are rejected).
    /// </summary>
    [SmartPart]
    public class ApprovalRejectView : BaseView
    {
        private ApprovalRejectViewPresenter _presenter;
        private readonly TextBox reasonTextBox = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly Button rejectButton = new Button { Text = "Reject", Dock = DockStyle.Bottom };
        private long[] approvalTaskIDs = new long[0];

        public event EventHandler<string> Rejected;

        public ApprovalRejectView()
        {
            Width = 400;
            Height = 200;
            Controls.Add(reasonTextBox);
            Controls.Add(new Label { Text = "Reason", Dock = DockStyle.Top });
            Controls.Add(rejectButton);
            rejectButton.Click += (sender, e) => Reject();
        }

        [CreateNew]
        public ApprovalRejectViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void LoadTask(long approvalTaskID)
        {
            LoadTask(new[] { approvalTaskID });
        }

        public void LoadTask(long[] approvalTaskIDs)
        {
            this.approvalTaskIDs = approvalTaskIDs;
        }

        public string Reason
        {
            get { return reasonTextBox.Text; }
            set { reasonTextBox.Text = value; }
        }

        public void Reject()
        {
            _presenter.Reject(approvalTaskIDs, Reason);
            Rejected?.Invoke(this, Reason);
            _presenter.Close();
        }
    }
}
