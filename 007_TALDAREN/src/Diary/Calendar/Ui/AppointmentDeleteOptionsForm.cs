/*
 * Asks how to handle a recurring appointment's exceptions when it is deleted. The constructor
 * builds the designer layout, then shows the exception count and preselects the standalone option.
 * The caller reads AppointmentDeleteOptions after OK closes the form.
 */
using System;
using System.Windows.Forms;
using CMS.Diary.Calendar.Shared;

namespace CMS.Diary.Calendar.Ui
{
    public partial class AppointmentDeleteOptionsForm : Form
    {
        #region Public Properties

        /// <summary>
        /// Checks the first two radio buttons in order. If neither is checked, the result is
        /// DoNotDelete.
        /// </summary>
        public AppointmentDeleteOptions AppointmentDeleteOptions
        {
            get
            {
                if (_rdoDeleteExceptions.Checked)
                {
                    return AppointmentDeleteOptions.DeleteExceptions;
                }

                if (_rdoCreateStandalone.Checked)
                {
                    return AppointmentDeleteOptions.CreateStandalone;
                }

                return AppointmentDeleteOptions.DoNotDelete;
            }
        }

        #endregion

        #region Constructors

        public AppointmentDeleteOptionsForm(int exceptionCount)
        {
            InitializeComponent();

            CustomInitializeComponent(exceptionCount);
        }

        #endregion

        #region Private Methods

        private void CustomInitializeComponent(int exceptionCount)
        {
            _lblDeleteOptions.Text = $"There are {exceptionCount} exceptions for this recurring appointment. Please choose from one of the following options:";

            _rdoDoNotDelete.Tag = AppointmentDeleteOptions.DoNotDelete;
            _rdoDeleteExceptions.Tag = AppointmentDeleteOptions.DeleteExceptions;
            _rdoCreateStandalone.Tag = AppointmentDeleteOptions.CreateStandalone;
            _rdoCreateStandalone.Checked = true;

            AcceptButton = _btnOK;
            _btnOK.Click += OnOkClick;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion
    }
}
