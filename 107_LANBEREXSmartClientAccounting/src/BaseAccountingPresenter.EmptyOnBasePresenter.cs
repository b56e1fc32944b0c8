/*
 * Declares the generic base presenter for the accounting views, adding nothing to the library
 * BasePresenter<V>. Presenters such as AccountsHomeViewPresenter derive from it with their view
 * interface as V.
 */
#region

using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Presenter;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Library.Validation;
using LANBEREX.SmartClient.Infrastructure.Library.Caching;
using LANBEREX.SmartClient.Infrastructure.Interface;

#endregion

namespace LANBEREX.SmartClient.Accounting
{
	/// <summary>
	/// Empty, so accounting presenters get only the base presenter's members.
	/// </summary>
	public class BaseAccountingPresenter <V>: BasePresenter<V>
	{
	}
}
