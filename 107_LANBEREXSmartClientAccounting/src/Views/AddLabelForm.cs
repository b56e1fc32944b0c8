using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Picks the labels to put on an invoice (written from its caller: the invoice list shows it as a
    /// dialog and sets the ticked labels on the selected invoice). It offers the invoice labels, type 3,
    /// as the list's label column does.
    /// </summary>
    public class AddLabelForm : Form
    {
        private readonly CheckedListBox labelsListBox = new CheckedListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public AddLabelForm(IAccountingService accountingService)
        {
            Text = "Add Label";
            Width = 300;
            Height = 300;
            var okButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(labelsListBox);
            Controls.Add(okButton);
            AcceptButton = okButton;
            labelsListBox.Items.AddRange(accountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Invoice }).Cast<object>().ToArray());
        }

        /// <summary>The ids of the ticked labels.</summary>
        public long[] SelectedLabels
        {
            get { return labelsListBox.CheckedItems.Cast<LANBEREX.Infrastructure.Domain.Label>().Select(l => l.LabelID).ToArray(); }
        }
    }
}
