/*
 * A shared dialog frame, and four single-input dialogs built on it, for finding matters by name,
 * reference, opening date or inactivity date. Each subclass's public constructor creates its input
 * control and passes it through a private constructor, so the same control reaches both the base,
 * which places it, and the subclass field, which reads it.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;

namespace CMS.Ui.Case.Forms
{
    /// <summary>
    /// The find-matters dialogs' frame: one input above OK and Cancel.
    /// </summary>
    public class FindCaseInputForm : Form
    {
        protected FindCaseInputForm(string caption, Control input)
        {
            // Example: the caption "Name" gives "<domain> - Find <case plural> by Name", with both
            // parts taken from DomainManager.
            Text = string.Format("{0} - Find {1} by {2}", DomainManager.Instance.Domain, DomainManager.Instance.CasePlural, caption);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 90);
            input.SetBounds(12, 12, 296, 24);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.SetBounds(152, 52, 75, 25);
            cancel.SetBounds(233, 52, 75, 25);
            Controls.AddRange(new Control[] { input, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>The name of the matters to find.</summary>
    public class FindCaseByNameForm : FindCaseInputForm
    {
        private readonly TextBox name;

        /// <summary>
        /// The text box is created here and handed to both the base and the field, since a field
        /// cannot be passed in the base constructor call.
        /// </summary>
        public FindCaseByNameForm() : this(new TextBox()) { }

        private FindCaseByNameForm(TextBox name) : base("Name", name) { this.name = name; }

        /// <summary>
        /// Trimmed, so blanks around the text do not reach the search.
        /// </summary>
        public string CaseName { get { return name.Text.Trim(); } }
    }

    /// <summary>The reference of the matters to find.</summary>
    public class FindCaseByReferenceForm : FindCaseInputForm
    {
        private readonly TextBox reference;

        public FindCaseByReferenceForm() : this(new TextBox()) { }

        private FindCaseByReferenceForm(TextBox reference) : base("Reference", reference) { this.reference = reference; }

        public string CaseReference { get { return reference.Text.Trim(); } }
    }

    /// <summary>The day the matters to find were opened.</summary>
    public class FindCaseByDateForm : FindCaseInputForm
    {
        private readonly DateTimePicker date;

        public FindCaseByDateForm() : this(new DateTimePicker()) { }

        private FindCaseByDateForm(DateTimePicker date) : base("Date", date) { this.date = date; }

        /// <summary>
        /// Only the day is returned; the picker's time of day is dropped.
        /// </summary>
        public DateTime CaseDate { get { return date.Value.Date; } }
    }

    /// <summary>The date since which the matters to find have had no activity.</summary>
    public class FindCaseByLastActivityForm : FindCaseInputForm
    {
        private readonly DateTimePicker date;

        public FindCaseByLastActivityForm() : this(new DateTimePicker()) { }

        private FindCaseByLastActivityForm(DateTimePicker date) : base("Inactivity", date) { this.date = date; }

        /// <summary>
        /// Day only, as in FindCaseByDateForm.
        /// </summary>
        public DateTime LastActivityDate { get { return date.Value.Date; } }
    }
}
