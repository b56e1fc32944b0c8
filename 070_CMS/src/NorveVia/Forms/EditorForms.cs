/*
 * Builds the small modal dialogs that the workflow editors use to pick or type one value.
 * ValueEditorForm places a single editor control above fixed OK and Cancel buttons and gives
 * subclasses the accounting service from the module's work item. PickEditorForm fills a drop-down
 * from a sequence, which each concrete picker loads from the accounting service or from enum
 * display names while it is being constructed. The numeric editors wrap a NumericUpDown, and
 * LabelEditorForm enlarges the dialog for a checked list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace NorveVia.Forms
{
    /// <summary>
    /// The workflow editors' dialogs: one value edited in the control on top, OK and Cancel below.
    /// </summary>
    public class ValueEditorForm : CMSForm
    {
        /// <summary>
        /// The editor is resized to a fixed 296 by 24 slot, whatever size it came with. OK and
        /// Cancel carry DialogResult values, so either one closes the dialog when it is shown
        /// modally.
        /// </summary>
        public ValueEditorForm(string title, Control editor)
        {
            Text = title;
            ClientSize = new Size(320, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            editor.SetBounds(12, 12, 296, 24);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(152, 46, 75, 23) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(233, 46, 75, 23) };
            Controls.AddRange(new Control[] { editor, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Fetched afresh on every access. The pickers call it inside their base-constructor
        /// arguments, so the service has to be available before any picker is created.
        /// </summary>
        protected static IAccountingService AccountingService
        {
            get { return Module.WorkItem.Services.Get<IAccountingService>(); }
        }
    }

    /// <summary>
    /// A choice among what the accounting back end offers; an item is found again by its text.
    /// </summary>
    public class PickEditorForm<T> : ValueEditorForm where T : class
    {
        private readonly ComboBox choices;

        /// <summary>
        /// The combo box is created in the chain so that the private constructor can pass it to the
        /// base as the editor and also keep it in a field.
        /// </summary>
        public PickEditorForm(string title, IEnumerable<T> items) : this(title, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, items)
        {
        }

        private PickEditorForm(string title, ComboBox choices, IEnumerable<T> items) : base(title, choices)
        {
            this.choices = choices;
            // Items keep the sequence's order; DropDownList lets the user choose only among them,
            // and nothing is selected at first.
            choices.Items.AddRange(items.Cast<object>().ToArray());
        }

        public T Value
        {
            get { return choices.SelectedItem as T; }
            // Matching by ToString lets an object that is not one of the list's own instances
            // still select the item with the same text. When several items share a text the first
            // one wins, and no match clears the selection.
            set { choices.SelectedItem = value == null ? null : choices.Items.Cast<T>().FirstOrDefault(item => item.ToString() == value.ToString()); }
        }
    }

    public class RateSetEditorForm : PickEditorForm<RateSetAggregate>
    {
        /// <summary>
        /// Enabled is copied onto each aggregate rather than used as a filter, so any disabled sets
        /// the search returns are listed as well.
        /// </summary>
        public RateSetEditorForm() : base("Rate Set", AccountingService.FindRateSets(new RateSetCriteria())
            .Select(r => new RateSetAggregate { RateSetID = r.RateSetID, RateName = r.SetName, Enabled = r.Enabled }))
        {
        }
    }

    public class DebtorPlanEditorForm : PickEditorForm<DebtorPlanAggregate>
    {
        public DebtorPlanEditorForm() : base("Debtor Plan", AccountingService.FindDebtorPlans()
            .Select(d => new DebtorPlanAggregate { DebtorPlanID = d.DebtorPlan.DebtorPlanID, PlanName = d.DebtorPlan.PlanName }))
        {
        }
    }

    public class TaskTypeEditorForm : PickEditorForm<TaskTypeAggregate>
    {
        public TaskTypeEditorForm() : base("Task Type", AccountingService.FindWorkItemTaskTypes(new WorkItemTaskTypeCriteria())
            .Select(t => new TaskTypeAggregate { TaskTypeID = t.TaskTypeID, TaskTypeName = t.TaskTypeName }))
        {
        }
    }

    public class PaymentMethodEditorForm : PickEditorForm<PaymentMethodAggregate>
    {
        public PaymentMethodEditorForm() : base("Payment Method", AccountingService.FindPaymentMethods()
            .Select(p => new PaymentMethodAggregate { PaymentMethodID = p.PaymentMethodID, PaymentMethodName = p.PaymentMethodName }))
        {
        }
    }

    public class TaxCodeEditorForm : PickEditorForm<string>
    {
        /// <summary>
        /// The values are plain strings, so the ToString match in PickEditorForm is an ordinary
        /// text comparison.
        /// </summary>
        public TaxCodeEditorForm() : base("Tax Code", AccountingService.FindTaxCodeDefinitions().Select(t => t.CodeName))
        {
        }
    }

    public class CurrencyEditorForm : ValueEditorForm
    {
        private readonly NumericUpDown amount;

        public CurrencyEditorForm() : this(new NumericUpDown { DecimalPlaces = 2, Maximum = decimal.MaxValue, Minimum = decimal.MinValue })
        {
        }

        private CurrencyEditorForm(NumericUpDown amount) : base("Amount", amount)
        {
            this.amount = amount;
        }

        public decimal? Value
        {
            // Never null when read, despite the nullable type; a null assignment shows and reads
            // back as 0.
            get { return amount.Value; }
            set { amount.Value = value ?? 0; }
        }
    }

    public class DurationEditorForm : ValueEditorForm
    {
        private readonly NumericUpDown minutes;

        /// <summary>
        /// Minimum stays at the NumericUpDown default of 0, so a duration runs from 0 to 100000
        /// minutes.
        /// </summary>
        public DurationEditorForm() : this(new NumericUpDown { Maximum = 100000 })
        {
        }

        private DurationEditorForm(NumericUpDown minutes) : base("Duration (minutes)", minutes)
        {
            this.minutes = minutes;
        }

        public TimeSpan Value
        {
            // For example, 90 in the box reads back as 1 hour 30 minutes.
            get { return TimeSpan.FromMinutes((double)minutes.Value); }
            // A span outside 0 to 100000 minutes makes NumericUpDown throw
            // ArgumentOutOfRangeException.
            set { minutes.Value = (decimal)value.TotalMinutes; }
        }
    }

    public class UnitEditorForm : ValueEditorForm
    {
        private readonly NumericUpDown units;

        public UnitEditorForm() : this(new NumericUpDown { Maximum = 100000 })
        {
        }

        private UnitEditorForm(NumericUpDown units) : base("Units", units)
        {
            this.units = units;
        }

        public int Value
        {
            get { return (int)units.Value; }
            set { units.Value = value; }
        }
    }

    /// <summary>
    /// The labels of one type (client or matter) that the accounting back end holds; the checked
    /// ones are the value.
    /// </summary>
    public class LabelEditorForm : ValueEditorForm
    {
        private readonly CheckedListBox labels;

        public LabelEditorForm(LANBEREX.Accounting.Interface.Constants.LabelType type, LabelCollection current)
            : this(new CheckedListBox { CheckOnClick = true }, type)
        {
            // Set here, after the private constructor has filled the list, because checking items
            // needs them to be present.
            Value = current;
        }

        private LabelEditorForm(CheckedListBox labels, LANBEREX.Accounting.Interface.Constants.LabelType type) : base("Labels", labels)
        {
            this.labels = labels;
            // The base laid out a short dialog. This makes it taller, stretches the list and moves
            // OK and Cancel to 206, just below the list's end at 12 + 182 = 194.
            ClientSize = new Size(320, 240);
            labels.Height = 182;
            foreach (Control button in Controls.OfType<Button>())
                button.Top = 206;
            labels.Items.AddRange(AccountingService.FindLabels(new LabelCriteria { Type = (short)type, ShowEnabledOnly = true })
                .Select(l => (object)new LabelAggregate { LabelID = l.LabelID, LabelName = l.Name }).ToArray());
            labels.DisplayMember = "LabelName";
        }

        public LabelCollection Value
        {
            // Builds a new collection from the checked aggregates on each read; with nothing
            // checked the array is empty, not null.
            get { return new LabelCollection { Collection = labels.CheckedItems.Cast<LabelAggregate>().ToArray() }; }
            set
            {
                // Items are matched on LabelID. A null value unchecks everything, and a current
                // label that is not offered, such as a disabled one, is dropped without notice.
                for (int i = 0; i < labels.Items.Count; i++)
                    labels.SetItemChecked(i, value != null && value.Collection.Any(l => l.LabelID == ((LabelAggregate)labels.Items[i]).LabelID));
            }
        }
    }

    /// <summary>
    /// A time entry's type, by the display names of the accounting work item types.
    /// </summary>
    public class EntryTypeEditorForm : PickEditorForm<string>
    {
        public EntryTypeEditorForm() : base("Entry Type", EnumUtils.GetDisplayNames(typeof(WorkItemType)))
        {
        }
    }

    public class RequisitionTypeEditorForm : PickEditorForm<PaymentRequestTypeAggregate>
    {
        /// <summary>
        /// Every member of the enum is offered, with its numeric value cast to short as the ID and
        /// its display name as the label. ApproverEditorForm below does the same with long IDs.
        /// </summary>
        public RequisitionTypeEditorForm() : base("Requisition Type", Enum.GetValues(typeof(ChequeRequisitionType)).Cast<ChequeRequisitionType>()
            .Select(t => new PaymentRequestTypeAggregate { PaymentRequestTypeID = (short)t, PaymentRequestTypeName = EnumUtils.GetDisplayName(typeof(ChequeRequisitionType), t) }))
        {
        }
    }

    /// <summary>
    /// Who approves a requisition, by the accounting approver kinds.
    /// </summary>
    public class ApproverEditorForm : PickEditorForm<ApproverAggregate>
    {
        public ApproverEditorForm() : base("Approver", Enum.GetValues(typeof(ChequeRequisitionApprover)).Cast<ChequeRequisitionApprover>()
            .Select(a => new ApproverAggregate { ApproverTypeID = (long)a, ApproverTypeName = EnumUtils.GetDisplayName(typeof(ChequeRequisitionApprover), a) }))
        {
        }
    }
}
