using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// The form designer's "Show History": the overlays saved for a model, newest first, each with
    /// when and by whom it was saved, its status and message. Shown over the designer it came from.
    /// </summary>
    public class ModelHistoryView : Form
    {
        private readonly ListView listView = new ListView();

        public ModelHistoryView(List<OverlayHistory> history, Form parent)
        {
            Text = "Model History";
            Owner = parent;
            ClientSize = new Size(640, 360);
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Name", 140);
            listView.Columns.Add("Saved", 130);
            listView.Columns.Add("User", 60);
            listView.Columns.Add("Status", 80);
            listView.Columns.Add("Published", 70);
            listView.Columns.Add("Message", 160);
            List<OverlayHistory> sorted = new List<OverlayHistory>(history ?? new List<OverlayHistory>());
            sorted.Sort((a, b) => b.CreatedOn.CompareTo(a.CreatedOn));
            foreach (OverlayHistory item in sorted)
            {
                listView.Items.Add(new ListViewItem(new string[] { item.Name, item.CreatedOn.ToString("g"), item.CreatedByUserId.ToString(),
                    item.Status, item.Published ? "Yes" : "No", item.Message }) { Tag = item });
            }
            Controls.Add(listView);
        }
    }
}
