/*
 * Shows the accounting configuration and a data analysis status for editing through the presenter.
 * LoadSettings and Cancel only ask the presenter to load; what appears on the page is set when
 * UpdateData is called, either with the configuration and its status text or with a single
 * division. Commit checks the child controls before the presenter saves.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The accounting settings page ("General"): the stored accounting configuration edited in a
    /// property grid, with how far the background data analysis has got; Commit saves it.
    /// </summary>
    [SmartPart]
    public class AccountingConfigView : BaseView, IAccountingConfigView
    {
        private AccountingConfigViewPresenter _presenter;
        /// <summary>
        /// The property grid edits the selected object directly, so changes land in that object
        /// itself rather than in a copy.
        /// </summary>
        private readonly PropertyGrid configPropertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly LabelControl analysisProgressLabel = new LabelControl { Dock = DockStyle.Top };

        public AccountingConfigView()
        {
            Controls.AddRange(new Control[] { configPropertyGrid, analysisProgressLabel });
        }

        [CreateNew]
        public AccountingConfigViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void LoadSettings()
        {
            _presenter.LoadData();
        }

        public void UpdateData(AccountingConfig accountingConfig, string preCalcStatus)
        {
            configPropertyGrid.SelectedObject = accountingConfig;
            // The status text follows a fixed prefix and a space.
            analysisProgressLabel.Text = "Data analysis " + preCalcStatus;
        }

        public void UpdateData(AccountingDivision division)
        {
            // Swaps the grid to one division's settings and leaves the status label as it was.
            configPropertyGrid.SelectedObject = division;
        }

        public bool Commit()
        {
            // If validation fails, the presenter's Commit is never called and false is returned.
            return ValidateChildren() && _presenter.Commit();
        }

        public void Cancel()
        {
            // Does not undo anything itself; it only asks the presenter to load the settings
            // again.
            _presenter.LoadData();
        }
    }
}
