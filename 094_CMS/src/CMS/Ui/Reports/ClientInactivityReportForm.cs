/*
 * Dialog that collects a last-activity date, an optional client reference and whether to include
 * closed cases, and exposes them through read-only properties after it closes with OK. A caller
 * can hide the reference fields with ShowClientReferenceFields before showing it, and the OK
 * handler then skips the reference check.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Reports
{
    public partial class ClientInactivityReportForm : Form
    {
        public ClientInactivityReportForm()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        public bool ShowClientReferenceFields
        {
            set
            {
                // The chained assignment keeps the label and the text box shown or hidden
                // together.
                _txtClientReference.Visible =
                _lblClientReference.Visible = value;
            }
        }

        public string ClientReference
        {
            get
            {
                return _txtClientReference.Text;
            }
        }

        public DateTime InactivityDate
        {
            get
            {
                return _dtInactivity.Value;
            }
        }

        public bool IncludeClosedCases
        {
            get
            {
                return _chkIncludeClosedCases.Checked;
            }
        }

        private void CustomInitializeComponent()
        {
            this.AcceptButton = _btnOK;
            this.CancelButton = _btnCancel;

            _btnCancel.Click += OnCancelClick;
            _btnOK.Click += OnOkClick;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // An empty reference blocks OK only while the field is shown, and the dialog stays
            // open so the user can fill it in.
            if (_txtClientReference.Visible && string.IsNullOrEmpty(_txtClientReference.Text))
            {
                MessageBox.Show("Please enter a Client Reference", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Setting DialogResult on a modal form closes it, so no explicit Close call is needed.
            DialogResult = DialogResult.OK;
            return;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            return;
        }
    }
}
