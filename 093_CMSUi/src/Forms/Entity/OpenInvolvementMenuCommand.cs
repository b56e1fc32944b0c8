/*
 * Opens the entity behind a menu item that was built either from an EntityInvolvement or from an
 * already loaded IDataDrivenInfo. An involvement is first resolved by model name and Id, with a
 * permission check beforehand when its context type is the singular case term. The loaded info is
 * then dispatched by kind. Clients and cases open through the accounts explorer command when one
 * exists, and through DataDrivenUiUtil otherwise. Aggregate models open as info, and any other
 * model opens through EntityActions with a "Save" action.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Ui.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;

namespace CMS.Ui.Forms.Entity
{
    public class OpenInvolvementMenuCommand : MenuItem
    {
        EntityInvolvement involvement = null;
        IDataDrivenInfo ddInfo = null;

        #region Constructors

        public OpenInvolvementMenuCommand(EntityInvolvement involvement)
        {
            this.Text = "Open...";
            this.involvement = involvement; 
        }

        public OpenInvolvementMenuCommand(IDataDrivenInfo info)
        {
            this.Text = "Open...";
            this.ddInfo = info;
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnClick(EventArgs e)
        {
            // The involvement is looked up only while ddInfo is unset. The result is stored in the
            // field, so later clicks on this item reuse it without another lookup.
            if (ddInfo == null && involvement != null)
            {
                // Checking here refuses a case the user may not view before it is loaded; the case
                // branch below checks again on the loaded info.
                if (string.Compare(involvement.ContextType, DomainManager.Instance.CaseSingular, true) == 0)
                {
                    ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(involvement.Id);
                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDescriptor))
                    {
                        MessageBox.Show(string.Format("You do not have permission to view this {0}", DomainManager.Instance.CaseSingular),
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                ddInfo = EntityUtil.Instance.FindByPrimaryKey(involvement.ModelName, involvement.Id, null);
            }

            // If the lookup finds nothing, ddInfo stays null and the click does nothing.
            if (ddInfo == null) return;
            if (ddInfo is IClientInfo)
            {
                IClientInfoDescriptor client = ClientMgmtSession.Session.GetClientDescriptor(ddInfo.ID);
                if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(client).OnForceClick();
                }
                else
                    DataDrivenUiUtil.OpenClient(client);
            }
            else if (ddInfo is IDataDrivenCaseInfo)
            {
                ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(ddInfo.ID);
                // This check also covers items built directly from an IDataDrivenInfo, which skip
                // the involvement block above.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDescriptor))
                {
                    MessageBox.Show(string.Format("You do not have permission to view this {0}", DomainManager.Instance.CaseSingular), 
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(caseDescriptor).OnForceClick();
                }
                else
                {
                    DataDrivenUiUtil.OpenCase(caseDescriptor, null);
                }
            }
            else if (EntityUtil.IsAggregateModel(ddInfo.ModelId, true))
            {
                DataDrivenUiUtil.OpenInfo(ddInfo, string.Empty);
            }
            else
            {
                // The info is passed by ref, so OpenAction may replace the instance this item
                // holds for later clicks.
                EntityActions.OpenAction(ref ddInfo, "Save");
            }
        }

        #endregion

        #endregion

    }
}
