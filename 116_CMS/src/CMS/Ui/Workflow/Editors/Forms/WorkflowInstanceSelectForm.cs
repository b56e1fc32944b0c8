/*
 * Lists one user's workflow instances in a checkable list and returns the checked ones. The caller
 * sets User before showing the dialog. OnLoad asks the workflow session for that user's instances
 * and adds one row for each, keeping the instance in the row's Tag. After OK, Wiis reads the Tags
 * of the checked rows back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Workflow.Editors.Forms
{
    /// <summary>
    /// The workflow instances of a user, from the workflow session, to check some of: Wiis holds the
    /// checked ones once the dialog is accepted.
    /// </summary>
    public class WorkflowInstanceSelectForm : CMSForm
    {
        private readonly ListView instances = new ListView { View = View.Details, CheckBoxes = true, FullRowSelect = true, Dock = DockStyle.Fill };

        public IUserInfo User { get; set; }

        public List<WorkflowInstanceInfo> Wiis
        {
            // Built afresh on every read from the rows checked at that moment, in list order; it
            // is empty when none are checked.
            get { return instances.CheckedItems.Cast<ListViewItem>().Select(item => (WorkflowInstanceInfo)item.Tag).ToList(); }
        }

        public WorkflowInstanceSelectForm()
        {
            Text = string.Format("{0} - Select Workflows", DomainManager.Instance.Domain);
            ClientSize = new Size(480, 320);
            instances.Columns.Add("Workflow", 200);
            instances.Columns.Add("Started", 120);
            instances.Columns.Add("State", 120);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(312, 6, 75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(393, 6, 75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            // The filling list is added before the bottom panel because WinForms docks later-added
            // controls first, so the panel takes its strip and the list fills the rest.
            Controls.Add(instances);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            foreach (WorkflowInstanceInfo instance in session.GetInstances(User))
            {
                // The columns follow the order added above: name, start date in the current
                // culture's short date and time, then state.
                ListViewItem item = new ListViewItem(new[] { instance.Name, instance.Date.ToString("g"), instance.State.ToString() }) { Tag = instance };
                instances.Items.Add(item);
            }
        }
    }
}
