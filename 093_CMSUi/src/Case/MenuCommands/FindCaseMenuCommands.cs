/*
 * Menu commands that search cases by name, date, reference or inactivity and show what they find.
 * Each subclass's OnClick shows a modal dialog for the search value, queries the case business
 * adapter under a wait cursor, and passes the results to the shared ShowCases. ShowCases narrows
 * the results to the client given at construction when there is one. A NotAuthorizedException
 * shows the no-access box, and any other exception is logged and reported with a generic error
 * message.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;
using System.Windows.Forms;
using CMS.Ui.Case.Forms;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Case.MenuCommands
{
	/// <summary>
	/// Base command that holds the optional client used to narrow search results.
	/// </summary>
	public class FindCaseMenuCommandBase : CMSMenuCommand
	{
		protected IClientInfoDescriptor clientInfoDes = null;
		
		public FindCaseMenuCommandBase(CMS.Business.DataDriven.IClientInfoDescriptor clientInfoDes) : base()
		{
			this.clientInfoDes = clientInfoDes;
		}

		/// <summary>
		/// Returns Text by default; the setter throws its value away, and subclasses override the
		/// getter to include the domain's plural term for cases.
		/// </summary>
		public virtual string DisplayName
		{
			get { return this.Text; }
			set { }
		}

		/// <summary>
		/// With a client set, only non-null cases whose ClientId equals the client's ID are kept,
		/// so three results of which one belongs to the client leave one. With no client the list
		/// is shown as given. An empty result shows an information box instead of a form.
		/// </summary>
		public void ShowCases(List<ICaseInfoDescriptor> cases, string displayText)
		{
			if (this.clientInfoDes != null)
			{
				List<ICaseInfoDescriptor> caseInfos = new List<ICaseInfoDescriptor>();

				foreach(ICaseInfoDescriptor clInfo in cases)
				{

                    if (clInfo is null)
					{
						continue;
					}

                    if (clInfo.ClientId == this.clientInfoDes.ID)
					{
						caseInfos.Add(clInfo);
					}


					
				}
					
				cases = caseInfos;

			}

			if (cases.Count == 0)
			{
			    MessageBox.Show("No " + DomainManager.Instance.CasePlural + " were found matching '" + displayText + "'.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// The results open as a maximized MDI child of the desktop, so this returns
				// without waiting for the form to close.
				FindCaseForm form = new FindCaseForm();
                form.Text = DomainManager.Instance.Domain + " - " + DomainManager.Instance.CasePlural + " matching '" + displayText + "'.";
				form.Cases = cases;
				form.MdiParent = DesktopMdiParent.Instance.MdiParent;
				form.StartPosition = FormStartPosition.CenterParent;
				form.BringToFront();
				form.WindowState = FormWindowState.Maximized;
				form.Show();
			}
		}
	}


	public class FindCasesByName : FindCaseMenuCommandBase
	{
		
		public FindCasesByName(CMS.Business.DataDriven.IClientInfoDescriptor clientInfo) : base(clientInfo)
		{
			this.Text = "Find by Name...";
		}


		public override string  DisplayName
		{
			get
			{
                return  string.Format("Find {0} by Name...", DomainManager.Instance.CasePlural);
			}
		}


		/// <summary>
		/// Any dialog result other than Cancel runs the search with the entered name, which also
		/// appears in the result title or in the no-match message.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			FindCaseByNameForm caseForm = new FindCaseByNameForm();
			caseForm.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = caseForm.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			else
			{
				try
				{
					// Set inside try so that the finally block restores it even if the query
					// throws.
					Cursor.Current = Cursors.WaitCursor;
					List<ICaseInfoDescriptor> caseInfos = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCasesByName(caseForm.CaseName);
					this.ShowCases(caseInfos, caseForm.CaseName);
				}
				catch(CMS.Business.Exceptions.NotAuthorizedException notAuthEx)
				{
					// The exception object itself is not used; only the no-access box is shown.
					notAuthEx = null;
					CMS.Security.Ui.Forms.MessageHelper.ShowNoAccessBox();
				}
				catch(Exception ex)
				{
					CMS.Business.Util.CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// Runs after success and after both catch paths, so the wait cursor is reset
					// in every case.
					Cursor.Current = Cursors.Default;
				}
			}
		}
		
	}

	public class FindCasesByDate : FindCaseMenuCommandBase
	{
		
		public FindCasesByDate(CMS.Business.DataDriven.IClientInfoDescriptor clientInfo) : base(clientInfo)
		{
			this.Text = "Find by Date...";
		}

		public override string  DisplayName
		{
			get
			{
                return  string.Format("Find {0} by Date...", DomainManager.Instance.CasePlural);
			}
		}


		/// <summary>
		/// Follows the same steps as the name search; the chosen date is shown in the title or
		/// message using the short date pattern.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			FindCaseByDateForm caseForm = new FindCaseByDateForm();
			caseForm.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = caseForm.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			else
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					List<ICaseInfoDescriptor> caseInfos = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCasesByDate(caseForm.CaseDate);
					this.ShowCases(caseInfos, caseForm.CaseDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)));
				}
				catch(CMS.Business.Exceptions.NotAuthorizedException notAuthEx)
				{
					notAuthEx = null;
					CMS.Security.Ui.Forms.MessageHelper.ShowNoAccessBox();
				}
				catch(Exception ex)
				{
					CMS.Business.Util.CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}
		
	}

	public class FindCasesByReference : FindCaseMenuCommandBase
	{
		
		public FindCasesByReference(CMS.Business.DataDriven.IClientInfoDescriptor clientInfo) : base(clientInfo)
		{
			this.Text = "Find by Reference...";
		}

		public override string  DisplayName
		{
			get
			{
                return  string.Format("Find {0} by Reference...", DomainManager.Instance.CasePlural);
			}
		}


		/// <summary>
		/// Follows the same steps, searching for the entered reference text and showing it in the
		/// title or message.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			FindCaseByReferenceForm caseForm = new FindCaseByReferenceForm();
			caseForm.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = caseForm.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			else
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					List<ICaseInfoDescriptor> caseInfos = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCasesByReference(caseForm.CaseReference);
					this.ShowCases(caseInfos, caseForm.CaseReference);
				}
				catch(CMS.Business.Exceptions.NotAuthorizedException notAuthEx)
				{
					notAuthEx = null;
					CMS.Security.Ui.Forms.MessageHelper.ShowNoAccessBox();
				}
				catch(Exception ex)
				{
					CMS.Business.Util.CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}
		
	}

	public class FindCasesByLastActivity : FindCaseMenuCommandBase
	{
		
		public FindCasesByLastActivity(CMS.Business.DataDriven.IClientInfoDescriptor clientInfo) : base(clientInfo)
		{
			this.Text = "Find by Inactivity...";
		}

		public override string  DisplayName
		{
			get
			{
                return  string.Format("Find {0} by Inactivity...", DomainManager.Instance.CasePlural);
			}
		}



		/// <summary>
		/// Searches by the chosen last-activity date with the extra arguments null and true, and
		/// shows that date in the full date-time pattern.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			FindCaseByLastActivityForm caseForm = new FindCaseByLastActivityForm();
			caseForm.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = caseForm.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			else
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					List<ICaseInfoDescriptor> caseInfos = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCasesByLastActivity(caseForm.LastActivityDate, null, true);
					this.ShowCases(caseInfos, caseForm.LastActivityDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.FullDateTime)));
				}
				catch(CMS.Business.Exceptions.NotAuthorizedException notAuthEx)
				{
					notAuthEx = null;
					CMS.Security.Ui.Forms.MessageHelper.ShowNoAccessBox();
				}
				catch(Exception ex)
				{
					CMS.Business.Util.CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}
		
	}
}
