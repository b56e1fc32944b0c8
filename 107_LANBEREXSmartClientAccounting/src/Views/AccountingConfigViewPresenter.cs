/*
 * Loads the accounting configuration and the count of data items still awaiting analysis, pushes
 * both to the view, and later saves the same configuration object and refreshes the view. LoadData
 * must run before Commit, since Commit saves whatever the accountingConfig field holds.
 */
using System.ServiceModel;
using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using LANBEREX.SmartClient.Accounting.Properties;
using AccountingResource = SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.BusinessCore.Library;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountingConfigViewPresenter : BaseAccountingPresenter<IAccountingConfigView>
    {
        /// <summary>
        /// Set by LoadData and saved by Commit; it is the same instance handed to the view.
        /// </summary>
        private AccountingConfig accountingConfig;
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        public override void OnCloseView()
        {
            this.CloseView();
        }
        //Load Data
        public void LoadData()
        {
            accountingConfig = AccountingService.GetAccountingConfig();

            // A missing stored config is replaced by a new default one, so the view always gets an
            // object to show.
            if(accountingConfig == null)
            {
                accountingConfig = new AccountingConfig();
            }
            int remainingCount = AccountingService.GetDataAnalysisProgress();
            // For example, 3 remaining gives "(processing 3 items)"; 0 or less gives "(completed
            // processing)".
            string sAnalysisProgress = (remainingCount > 0) ? string.Format("(processing {0} items)", remainingCount) : "(completed processing)";

            this.View.UpdateData(accountingConfig, sAnalysisProgress);
        }

        public bool Commit()
        {
            bool success = true;

            //save config
            this.AccountingClientServices.SaveAccountingConfig(accountingConfig);

            //indicate data processing progress
            int remainingCount = AccountingService.GetDataAnalysisProgress();
            // Progress is read again after saving, so the view shows the count as it stands after
            // the save.
            string sAnalysisProgress = (remainingCount > 0) ? string.Format("(processing {0} items)", remainingCount) : "(completed processing)";

            this.View.UpdateData(accountingConfig, sAnalysisProgress);            

            return success;
        }
    }
  
}
