/*
 * Backs the employee billing grade list view by holding the view object and offering one lookup
 * that fetches formatted billing grades from the shared accounting client services.
 */
using SelbeRa.SmartClient.Accounting.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using DevExpress.XtraEditors;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class EmployeeBillingGradeListViewPresenter : BaseAccountingPresenter<IEmployeeBillingGradeListView>
    {
        public EmployeeBillingGradeListView View { get; internal set; }

        internal void OnViewReady()
        {
        }

        internal IList<FormattedBillingGrade> FindBillingGrades()
        {
            // Passes false as the single flag and returns the service's list unchanged, with no
            // filtering or copying in this presenter.
            return AccountingClientServices.FindBillingGrades(false);
        }
    }
}
