/*
 * Runs a report from start to finish for the logged-on user. It first stops if any model the
 * report uses is no longer visible to that user. It then gathers parameters, showing the criteria
 * form only when a non-private criterion exists. Columns whose attribute starts with the generic
 * matter prefix are rewritten to the "Case" form. The method tries a safe query and offers an
 * unsafe one after a RetrieveException. It then either shows the rows or reports that none were
 * found. Any other exception is shown and logged, and the finally block always restores the
 * cursor.
 */
namespace CMS.Ui.Reports.Forms 
{
		using System;
		using System.Collections.Generic;
		using System.Windows.Forms;
		using System.Security;
		using System.Security.Permissions;
		using System.Diagnostics;

		using CMS.Business.DataDriven;
		using CMS.Business.Domain;
		using CMS.Business.Exceptions;
		using CMS.Business.Reports;
		using CMS.Business.Security;
		using CMS.Business.Util;
		using CMS.Ui.Forms;
		using CMS.Ui.Util;
		
		public class ReportRunnerUtil 
		{
			/// <summary>
			/// Runs the specified runnable information.
			/// </summary>
			/// <param name="reportInfo">The runnable information.</param>
			public static void Run(IReportInfo reportInfo)
			{
				Stopwatch stopWatch = Stopwatch.StartNew();
				List<IReportRow> rows = new List<IReportRow>();
				try
				{
					// Each cached model is matched case-insensitively against every report
					// ModelIds entry. The first match the user cannot see ends the run with only a
					// logged warning and no message box.
					List<IDataDrivenModel> models = new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values);
					foreach (IDataDrivenModel entry in models)
					{
						foreach (string modelId in reportInfo.ModelIds)
						{
							if (string.Compare(entry.ID, modelId, true) == 0 &&
								!SecurityListManager.Instance.Evaluate(entry, Ui.Util.Authentication.Instance.LoggedOnUser))
							{
								CMSLogger.Logger.WarnFormat("The User '{0}' no longer has visibility of '{1}'", Ui.Util.Authentication.Instance.LoggedOnUser.FriendlyName, reportInfo.Name);
								return;
							}
						}
					}
					List<DDQueryParameter> parameters = new List<DDQueryParameter>();
					string parameterText = string.Empty;
					if (reportInfo.Criteria.Count > 0)
					{
						RunReportCriteriaForm criteriaForm = new RunReportCriteriaForm();
						criteriaForm.StartPosition = FormStartPosition.CenterParent;
						criteriaForm.Report = reportInfo;
						// If every criterion is private, the form is never shown. Its Parameters
						// and ParametersText are still read below.
						bool areAllPrivate = true;
						foreach (IReportCriteria criteriaInfo in reportInfo.Criteria)
						{
							if (!criteriaInfo.IsPrivate)
							{
								areAllPrivate = false;
								break;
							}
						}
						if (!areAllPrivate && criteriaForm.ShowDialog() == DialogResult.Cancel)
						{
							return;
						}
						parameters = criteriaForm.Parameters;
						parameterText = criteriaForm.ParametersText;
					}
					// This changes reportInfo's columns in place. With prefix P, an attribute P +
					// "Name" becomes "Case", then AttributeSeparator, then "Name", because the
					// substring keeps everything after the prefix.
					foreach (IReportColumn output in reportInfo.Columns) 
					{
						output.Attribute =
							output.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? 
							string.Format("Case{0}{1}", ReportsUtil.AttributeSeparator,
								output.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length,
									output.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) :
							output.Attribute;
					}
					// The wait cursor is reset in the finally block on every exit, including the
					// early returns.
					Cursor.Current = Cursors.WaitCursor;
					try 
					{
						rows = ReportsUtil.Instance.Session.QuerySafe(reportInfo, parameters, Ui.Util.Authentication.Instance.LoggedOnUser.ID, false);
					}
					catch(RetrieveException retrieveException)
					{
						// The exception message is used as the item count in the prompt. Yes
						// reruns the query through QueryUnsafe, and No ends the run without
						// showing anything.
						if (MessageBox.Show(string.Format("The report '{0}' has resulted in {1} items being found. Are you sure you want to run this as an external report?",
							reportInfo.Name, retrieveException.Message), string.Format("{0} - Large Volume Report", DomainManager.Instance.Domain),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							rows = ReportsUtil.Instance.Session.QueryUnsafe(reportInfo, parameters, Ui.Util.Authentication.Instance.LoggedOnUser.ID, false);
						}
						else
						{
							return;
						}
					}
					if (rows.Count == 0)
					{
						MessageBox.Show("No report information was found.", DomainManager.Instance.Domain,
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					ReportsUtil.Instance.ReportUiFactory.ShowReport(reportInfo, rows, reportInfo.Name);
					// Elapsed time includes any time the criteria form or prompts were open, and
					// it is logged only on the successful path.
					stopWatch.Stop();
					if (CMSLogger.Logger.IsDebugEnabled) 
					{
						CMSLogger.Logger.Debug("Ran and generated report in " + stopWatch.Elapsed.ToString());
					}
				}
				catch (Exception ex)
				{
					// This also catches failures from QueryUnsafe and ShowReport, which are shown
					// only as this generic message.
					MessageBox.Show(string.Format("An unexpected problem occurred while attempting to run the report '{0}'.", 
						reportInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					CMSLogger.Logger.Error(ex);
				}
				finally 
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

}
