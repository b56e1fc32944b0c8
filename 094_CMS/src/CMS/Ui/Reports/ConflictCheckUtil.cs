/*
 * Builds a PDF conflict-check report for one or more names typed into a dialog.
 * CreateConflictCheck shows the dialog and either builds one report directly or hands the names to
 * a thread-pool worker that builds one PDF per name. It drives a progress window while the worker
 * runs. DoConflictCheck searches entities through Find and fetches their contexts and
 * involvements. It also fetches matter-name conflicts, lays all of it out as Aspose tables and
 * saves the document to a temp file. Find turns free text, name filters and decorators into a
 * nested DDQueryGroup, sends it to the session and decompresses the paged result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Aspose.Pdf;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Archive.Util;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using CMS.Legal.Reports;
using CMS.Legal.Ireland.Server;
using CMS.Ui.Forms;
using CMS.Ui.Reports;
using CMS.Ui.Reporting;
using CMS.Ui.Util;

namespace CMS.Ui.Reports
{
	public class ConflictCheckUtil
	{
		/// <summary>
		/// Collects the entity model's attributes that EntityUtil.IsSummaryDisplay accepts; Find
		/// searches these attributes and uses their count to choose how date terms are grouped.
		/// </summary>
		private List<IDataDrivenAttributeModel> GetSearchOneAttributeModels()
		{
			List<IDataDrivenAttributeModel> result = new List<IDataDrivenAttributeModel>();
			IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
			foreach (IDataDrivenAttributeModel attrModel in model.AttributeModels)
			{
				if (!EntityUtil.IsSummaryDisplay(attrModel))
				{
					continue;
				}
				result.Add(attrModel);
			}
			return result;
		}

		/// <summary>
		/// Returns DataDrivenEntityPaggedResult.Empty when there is no entity model, when the
		/// server returns null, or when anything throws; the exception is logged.
		/// </summary>
		private IDataDrivenEntityPaggedResult Find(string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
		{
			try
			{
				IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
				if (model == null)
				{
					return DataDrivenEntityPaggedResult.Empty;
				}

				// Build the search terms
				List<string> searchTerms = new List<string>();
				string trimedText = searchText.Trim();
				// Quoted phrases become single terms and are cut out of the text before the split
				// on spaces. For example, "John Smith" Dublin gives the terms John Smith and
				// Dublin. Duplicates and empty pieces are dropped.
				foreach (Match match in new Regex("\".*?\"").Matches(trimedText))
				{
					trimedText = trimedText.Replace(match.Value, string.Empty);
					string term = match.Value.Trim(new char[] { '"' }).Trim();
					if (!searchTerms.Contains(term) && !string.IsNullOrEmpty(term))
					{
						searchTerms.Add(term);
					}
				}

				// Splitting on single spaces yields empty pieces for repeated spaces; the
				// IsNullOrEmpty check discards them.
				foreach (string term in trimedText.Split(' '))
				{
					string s = term.Trim();
					if (!searchTerms.Contains(s) && !string.IsNullOrEmpty(s))
					{
						searchTerms.Add(s);
					}
				}

				// Build Queries
				DDQueryGroup rootQueryGroup = new DDQueryGroup();

				// Search text
				if (searchTerms.Count > 0)
				{
					// Build search query
					DDQueryGroup searchQueryGroup = new DDQueryGroup();
					// A single search group holds every attribute/term parameter, so a row matches
					// if any summary attribute contains any term, unless a term's operator says
					// otherwise.
					rootQueryGroup.QueryGroups.Add(searchQueryGroup);

					List<IDataDrivenAttributeModel> attrModels = GetSearchOneAttributeModels();

					// Gather all attr descriptors that can be searched on
					foreach (IDataDrivenAttributeModel attributeModel in attrModels)
					{
						// We can only search attributes that it makes sense to search 
						if (string.IsNullOrEmpty(attributeModel.Attributes.GetString("summarydisplay", string.Empty)) ||
							attributeModel.SqlClass == null || string.IsNullOrEmpty(attributeModel.SqlClass.ClassName))
						{
							continue;
						}

						IDataDrivenAttributeModel attrModelCopy = EntityUtil.DeepCopy<IDataDrivenAttributeModel>(attributeModel);
						string attrName = attrModelCopy.Attributes.GetString("role", string.Empty);
						if (string.IsNullOrEmpty(attrName))
						{
							attrName = attributeModel.Name;
						}
						// A role value may hold several ';'-separated parts, and only the first
						// part is used as the query column name.
						attrName = attrName.Split(';')[0];
						foreach (string term in searchTerms)
						{
							if (string.IsNullOrEmpty(term))
							{
								continue;
							}

							// Attributes without an ISqlTypeFactoryEx factory cannot convert
							// terms, so none of their terms are queried.
							ISqlTypeFactoryEx attrFactory = SqlTypeFactoryCache.Instance[attributeModel] as ISqlTypeFactoryEx;
							if (attrFactory == null)
							{
								continue;
							}

							// Calcuate the type that we are searching for put it in sqlValue
							object sqlValue = term;
							try
							{
								// Converts the text term into the attribute's type, for example a
								// date string into a DateTime. If conversion throws, the catch
								// below leaves sqlValue as the raw string.
								sqlValue = attrFactory.ToDefaultValue(term);
								// Collection results and the minimum date mean the term does not
								// fit this attribute, so the term is skipped. When only one
								// attribute is searchable, the whole search returns no results
								// instead.
								if (sqlValue is OneToManyCollection || sqlValue is DateTime && (DateTime)sqlValue == DateTimeUtil.MIN_VALUE)
								{
									if (attrModels.Count == 1)
									{
										return DataDrivenEntityPaggedResult.Empty;
									}

									continue;
								}
							}
							catch (Exception) { }//we know term can't be converted to the attr type

							// By default each parameter is OR-ed into the group and compared with
							// a LIKE contains match.
							string critOp = " OR ";
							string compOp = " like ";
							if (sqlValue is string)
							{
								// "+" = means match all search terms
								if ((sqlValue as string).StartsWith("+"))
								{
									sqlValue = (sqlValue is string) ? string.Format("%{0}%", sqlValue) : sqlValue;
									sqlValue = (sqlValue as string).Substring(1, (sqlValue as string).Length - 1);
									if (searchTerms.IndexOf(term) != 1)
									{
										critOp = " AND ";
									}
								}
								// "-" = means don't match this term
								else if ((sqlValue as string).StartsWith("-"))
								{
									// A leading '-' excludes the term. The prefix is stripped and
									// the value is compared with != and no wildcards.
									compOp = " != ";
									sqlValue = (sqlValue as string).Substring(1, (sqlValue as string).Length - 1);
								}
								else
								{
									// Plain text becomes a contains pattern, so Smith becomes
									// %Smith%.
									sqlValue = (sqlValue is string) ? string.Format("%{0}%", sqlValue) : sqlValue;
								}
							}

							if (sqlValue is DateTime)
							{
								// A date matches the whole day with a start-of-day >= bound and an
								// end-of-day <= bound joined by AND. With several attributes, each
								// date term gets its own group under the root, so the two bounds
								// are not OR-ed in with the text matches.
								DDQueryGroup dateSearchQueryGroup = (attrModels.Count == 1) ? searchQueryGroup : new DDQueryGroup();
								if (attrModels.Count > 1)
								{
									rootQueryGroup.QueryGroups.Add(dateSearchQueryGroup);
								}

								// Add START of day sql term
								DateTime dt = DateTimeUtil.StartOfDay((DateTime)sqlValue);
								dateSearchQueryGroup.Parameters.Add(new DDQueryParameter(attrName, dt, " AND ", " >= "));

								// Add END of day sql term
								dt = DateTimeUtil.EndOfDay((DateTime)sqlValue);
								dateSearchQueryGroup.Parameters.Add(new DDQueryParameter(attrName, dt, " AND ", " <= "));
							}
							else
							{
								searchQueryGroup.Parameters.Add(new DDQueryParameter(attrName, sqlValue, critOp, compOp));
							}
						}
					}
				}

				// Filters
				if (filters != null && filters.Count > 0)
				{
					// Filters restrict the results by prefix matches on the entity's "name"
					// attribute, and their group is joined with AND.
					DDQueryGroup filterOnQueryGroup = new DDQueryGroup();
					rootQueryGroup.QueryGroups.Add(filterOnQueryGroup);
					filterOnQueryGroup.Op = " AND ";
					IDataDrivenAttributeModel attrModel = EntityUtil.GetAttribute("name", model, false);
					// The first filter alone decides the operators for all filters. With a leading
					// '!', the filters use NOT LIKE, and with more than one filter they are also
					// AND-ed. Otherwise they use LIKE and are OR-ed.
					string op = (filters.Count > 1 && filters[0].StartsWith("!")) ? " AND " : " OR ";
					string cond = (filters[0].StartsWith("!")) ? " not like " : " like ";
					if (attrModel != null)
					{
						string attrName = attrModel.Attributes.GetString("role", string.Empty);
						if (string.IsNullOrEmpty(attrName))
						{
							attrName = attrModel.Name;
						}
						attrName = attrName.Split(';')[0];
						ISqlTypeFactoryEx attrFactory = SqlTypeFactoryCache.Instance[attrModel] as ISqlTypeFactoryEx;

						if (attrFactory != null)
						{
							foreach (string filter in filters)
							{
								string filterValue = filter;
								if (filterValue.StartsWith("!"))
								{
									// The '!' marker is stripped from every filter before its
									// value is matched.
									filterValue = filterValue.Substring(1, filterValue.Length - 1);
								}

								try
								{
									// Check if value can be converted to the attr type
									filterValue = attrFactory.ToDefaultValue(filterValue) as string;
									// A conversion that yields a non-string drops the filter. A
									// conversion that throws keeps the unconverted text.
									if (filterValue == null)
									{
										continue;
									}
								}
								catch (Exception) { }//we know filter can't be converted to the attr type

								// Matches names that start with the filter value, so Ac becomes
								// Ac%.
								filterOnQueryGroup.Parameters.Add(new DDQueryParameter(attrName, string.Format("{0}%", filterValue), op, cond));
							}
						}
					}
				}

				// Decorators restrict the results to entities whose context decorator equals any
				// of the listed values; this group is AND-ed with the others.
				if (decorators.Count > 0)
				{
					DDQueryGroup decoratorsQueryGroup = new DDQueryGroup();
					rootQueryGroup.QueryGroups.Add(decoratorsQueryGroup);
					decoratorsQueryGroup.Op = " AND ";
					foreach (string decorator in decorators)
					{
						decoratorsQueryGroup.Parameters.Add(new DDQueryParameter("[EntityContext].[decorator]", decorator, " OR ", " = "));
					}
				}

				// Page size
				rootQueryGroup.PageSize = CMSConfigurationSettings.GetConfigInt("cms.entity.page.size", 200);

				// Search
				byte[] summaryResults = EntityUtil.Instance.Session.FindEntityWithContexts(rootQueryGroup, orderOn, orderAscending);
				// The server returns compressed serialised bytes that must be unpacked into the
				// paged result.
				return (summaryResults == null) ? DataDrivenEntityPaggedResult.Empty : ZipUtil.DecompressSerialisedBytes<IDataDrivenEntityPaggedResult>(summaryResults);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return DataDrivenEntityPaggedResult.Empty;
			}
		}

		/// <summary>
		/// Builds one landscape PDF for a name and returns the temp file path. The caller shows
		/// that path or copies the file elsewhere.
		/// </summary>
		private string DoConflictCheck(string name)
		{
			// Wrapping the name in quotes makes Find treat it as one phrase. For example, Mary
			// Byrne is searched as %Mary Byrne% rather than as two separate words.
			IDataDrivenEntityPaggedResult searchResult = Find(string.Format("\"{0}\"", name), new List<string>(), new List<string>(), "Name", true);
			Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> entities = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
			// Contexts are fetched only for a real result set, that is, a non-empty Id and at
			// least one hit. Otherwise the report lists only matter-name conflicts.
			if (searchResult.Id != Guid.Empty && searchResult.TotalResults != 0)
			{
				byte[] contexts = EntityUtil.Instance.Session.FindEntityWithContexts(searchResult.Id, 0);
				entities = (contexts == null) ? entities : ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(contexts);
			}
			// Involvements are keyed by entity ID and are only requested when some entity was
			// found.
			Dictionary<int, List<EntityInvolvement>> involvements = (entities.Count == 0) ? new Dictionary<int, List<EntityInvolvement>>() : ZipUtil.DecompressSerialisedBytes<Dictionary<int, List<EntityInvolvement>>>(EntityUtil.Instance.Session.FindEntityInvolvement(entities.Select(x => x.Key.ID).ToList()));

			Aspose.Pdf.Document document = new Aspose.Pdf.Document();
			document.PageInfo.IsLandscape = true;
			Page page = document.Pages.Add();
			page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

			// Aspose replaces $p and $P with the current page number and the page count.
			TextStamp ts = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
			ts.TopMargin = 12;
			ts.LeftMargin = 300;
			page.AddStamp(ts);

			Table mainTable = new Table();
			mainTable.ColumnWidths = "165 495";
			AsposeTableHelper.SetDefaultCellSettings(mainTable);
			page.Paragraphs.Add(mainTable);

			Row row = new Row();
			mainTable.Rows.Add(row);
			Cell cell = row.Cells.Add("Conflict Check Report", AsposeReportingHelper.Instance.CaptionText);
			cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

			// Summary details first
			string[] summaryDetails = new string[] {"Report Date", DateTime.Now.ToShortDateString(),
													"Search Term", name,
													"User", Authentication.Instance.LoggedOnUser.FriendlyName,};
			// summaryDetails holds label/value pairs, so i steps by two through 0, 2 and 4, and
			// each row shows a label and its value.
			for (int i = 0; i < summaryDetails.Length - 1; i += 2)
			{
				Row summaryRow = new Row();
				mainTable.Rows.Add(summaryRow);
				summaryRow.Cells.Add(summaryDetails[i], AsposeReportingHelper.Instance.CellText);
				summaryRow.Cells.Add(summaryDetails[i + 1], AsposeReportingHelper.Instance.CellText);
			}

			Table table = new Table();
			page.Paragraphs.Add(table);
			table.Margin.Top = 5;
			table.ColumnWidths = "100 195 100 100 100";
			AsposeTableHelper.SetDefaultCellSettings(table);
			Row headerRow = table.Rows.Add();
			string[] headers = new string[] { "Name", "Address", "Type", "Involvement", "Comment" };
			foreach (string headerText in headers)
			{
				Cell headercell = headerRow.Cells.Add(headerText, AsposeReportingHelper.Instance.HeaderText);
				headercell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			}
			foreach (KeyValuePair<IDataDrivenEntityInfoDescriptor, List<string>> kvp in entities)
			{
				// Entities with no involvement entry get no row at all.
				if (!involvements.ContainsKey(kvp.Key.ID))
				{
					continue;
				}
				foreach (EntityInvolvement ei in involvements[kvp.Key.ID])
				{
					Row tr = table.Rows.Add();
					string clientName = kvp.Key.Name;
					tr.Cells.Add(clientName, AsposeReportingHelper.Instance.CellText);
					tr.Cells.Add((kvp.Key.SummaryAttributes.ContainsKey("Address") ? kvp.Key.SummaryAttributes["Address"].ToString() : string.Empty), AsposeReportingHelper.Instance.CellText);
					// Context types are shown with "Case" replaced by "Matter".
					tr.Cells.Add(ei.ContextType.Replace("Case", "Matter"), AsposeReportingHelper.Instance.CellText);
					tr.Cells.Add(ei.DisplayName);
					tr.Cells.Add(string.Empty);
				}
			}

			LegalReportsMgmtSession session = SessionResolver.Resolve<LegalReportsMgmtSession>("LegalReportsMgmtSession");
			// Matter-name conflicts are appended after the entity rows in the same five-column
			// table, with Type fixed to "Matter Name".
			List<MatterConflictCheckResult> results = session.GetMatterNameConflicts(name);
			foreach (MatterConflictCheckResult result in results)
			{
				Row tr = table.Rows.Add();
				tr.Cells.Add(result.ClientName, AsposeReportingHelper.Instance.CellText);
				tr.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
				tr.Cells.Add("Matter Name", AsposeReportingHelper.Instance.CellText);
				tr.Cells.Add(string.Format("{0} - {1}", result.MatterName, result.MatterReference));
				tr.Cells.Add(string.Empty);
			}

			// The report is written to a new temp .pdf file.
			string tempFileName = FileSystemLayer.GetTempFileName(".pdf");
			document.Save(tempFileName);
			CMSLogger.Logger.Debug(String.Format("{0}.{1} - Created temp file '{2}'",
				MethodBase.GetCurrentMethod().ReflectedType.Name,
				MethodBase.GetCurrentMethod().Name,
				tempFileName));
			return tempFileName;
		}

		/// <summary>
		/// Returns the temp PDF path only when exactly one name was selected. A cancelled dialog,
		/// an empty selection or a multi-name batch all return an empty string.
		/// </summary>
		public string CreateConflictCheck()
		{
			AsposeLicenceHelper.SetLicences();
			// Get open form to host dialog
			Form parentForm = Application.OpenForms[Application.OpenForms.Count - 1];

			// Display Printing Dialog
			ConflictCheckForm ccForm = new ConflictCheckForm();
			ccForm.StartPosition = FormStartPosition.CenterScreen;
			if (ccForm.ShowDialog(parentForm) == DialogResult.OK)
			{
				if (ccForm.SelectedNames.Count == 0)
				{
					MessageBox.Show("No names selected to run Conflict Check against", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return string.Empty;
				}

				if (ccForm.SelectedNames.Count == 1)
				{
					// A single name is built synchronously, and its temp file path is returned to
					// the caller.
					return DoConflictCheck(ccForm.SelectedNames[0]);
				}

				// Need to show progress window here
				ProgressWindow progressWindow = new ProgressWindow();
				progressWindow.Text = "Running conflict checks";
				// The order of progress window, names and output directory must match the
				// unpacking in AsyncGenerateConflictChecks.
				object[] params_ = { progressWindow, ccForm.SelectedNames, ccForm.OutputDir };
				// Start thread pool job to run the conflict checks
				ThreadPool.QueueUserWorkItem(AsyncGenerateConflictChecks, params_);

				// Open Progress dialog
				progressWindow.StartPosition = FormStartPosition.CenterParent;
				// ShowDialog blocks here until the progress window closes, which happens after the
				// worker calls End. Only then is "Conflict Check Complete" shown.
				progressWindow.ShowDialog();

				MessageBox.Show("Conflict Check Complete", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return string.Empty;
		}

		/// <summary>
		/// Runs on a thread-pool thread and reports through IProgressCallback. For each name it
		/// builds a PDF and copies it into the output directory.
		/// </summary>
		private void AsyncGenerateConflictChecks(object threadState)
		{
			object[] parameters = (object[])threadState;
			IProgressCallback progressCallback = parameters[0] as IProgressCallback;
			List<string> selectedNames = parameters[1] as List<string>;
			string outputDir = parameters[2] as string;

			// The range is 1 to the number of names, and each finished name advances the progress
			// by one.
			progressCallback.SetRange(1, selectedNames.Count);
			progressCallback.Begin();

			foreach (string name in selectedNames)
			{
				progressCallback.SetText("Checking: " + name);
				string tempFileName = DoConflictCheck(name);
				string filePath = FileSystemLayer.CombinePaths(outputDir, DocumentHelper.GetValidDocumentName(string.Format("{0}.pdf", name)));
				// An existing file is not overwritten. For example, if Acme.pdf exists, the copy
				// is named Acme-<ticks>.pdf with the current DateTime ticks.
				if (FileSystemLayer.FileExists(filePath))
				{
					filePath = FileSystemLayer.CombinePaths(outputDir, DocumentHelper.GetValidDocumentName(string.Format("{0}-{1}.pdf", name, DateTime.Now.Ticks)));
				}
				FileSystemLayer.FileCopy(tempFileName, filePath);
				progressCallback.Increment(1);
				Thread.Sleep(500);
			}
			progressCallback.End();
		}
	}
}
