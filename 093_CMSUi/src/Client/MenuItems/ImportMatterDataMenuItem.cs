using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Archive;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Ui.Images;

namespace CMS.Ui.Client.MenuItems
{
	public class ImportMatterDataMenuItem : BaseClientMenuCommand
	{
		/// <summary>
		/// These lists are fields and are never cleared, so a second run on the same menu item
		/// carries over results from the first.
		/// </summary>
		private List<string> noMatchingProperties = new List<string>();
		private List<string> updatedMatters = new List<string>();
		private List<string> nonUpdatedMatters = new List<string>();

		public ImportMatterDataMenuItem()
		{
			this.Text = "Import Matter Data";
			this.ImageIndex = CMSImageList.Instance.ImportExisting;
		}

		#region Event Handlers
		/// <summary>Update matters from the rows of a selected Excel workbook</summary>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		protected override void OnClick(EventArgs e)
		{
			OpenFileDialog fileSelector = new OpenFileDialog();

			// Setup the file selection dialog
			fileSelector.Title = "Select Import File";
			fileSelector.Multiselect = false;
			fileSelector.CheckFileExists = true;
			fileSelector.CheckPathExists = true;
			// With name validation off the chosen path is checked by extension below instead.
			fileSelector.ValidateNames = false;

			var filterBuilder = new StringBuilder();
			filterBuilder.Append(
				"All files (*.*)" + "|" + "*.*");
			filterBuilder.Append(
				"|" + "Microsoft Excel files (*.xls)" + "|" + "*.xls");
			filterBuilder.Append(
				"|" + "Microsoft Excel files  (*.xlsx)" + "|" + "*.xlsx");
			fileSelector.Filter = filterBuilder.ToString();

			// Open the file selection dialog
			DialogResult dialogResult = fileSelector.ShowDialog();
			if (dialogResult == DialogResult.Cancel)
			{
				return;
			}
			if (fileSelector.FileNames.Length == 0)
			{
				return;
			}

			try
			{
				// Get the selected filepath
				string filepath = fileSelector.FileNames[0];

				// If it's not an excelfile, show a message
				if (!this.IsExcelExtension(filepath))
				{
					// The extension check runs before the workbook is loaded, so non-Excel files
					// never reach the parser.
					MessageBox.Show("Import Matter(s) Data - File extension should be xls or xlsx.", DomainManager.Instance.Domain + " - Import Matter Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Instantiate the dictionary to use it with the cse properties
				var properties = new Dictionary<String, String>();

				// Load the workbook
				var workbook = new Workbook(fileSelector.FileNames[0]);

				// Access the first worksheet
				var worksheet = workbook.Worksheets[0];

				// Get the total columns
				int totalCols = worksheet.Cells.MaxDataColumn + 1;

				// Start from the second row, the first row holds the headers
				int curRowIndex = 1;

				// Get the value of the first cell of current row and loop untill the current cell is empty
				while (!String.IsNullOrEmpty(worksheet.Cells[curRowIndex, 0].StringValue))
				{
					// Get the value of current cell 
					string reference = worksheet.Cells[curRowIndex, 0].StringValue;

					// Get matters
					ICaseInfoDescriptor matterInfoDesc = DDCaseMgmtSession.Session.GetCaseByReference(reference);
					if (matterInfoDesc != null)
					{
						ICaseInfo matter = DDCaseMgmtSession.Session.GetCaseByCaseID(matterInfoDesc.ID);

						// Add the current cell value as value of first cell of header row as key
						for (int j = 1; j < totalCols; j++)
						{
							// Column 0 holds the reference; columns 1 onward map header text to
							// the cell value, so a header of "Status" with "Closed" in the row
							// sets Status to Closed.
							properties[worksheet.Cells[0, j].StringValue] = worksheet.Cells[curRowIndex, j].StringValue;
						}

						// Update the matter
						matter = this.UpdateProperties(matter, properties);
						// Each found matter is saved as its row is read, so a failure midway
						// leaves earlier rows already updated.
						DDCaseMgmtSession.Session.Update(matter, out matter);
						this.updatedMatters.Add(reference);
						// Cleared after each row so no values leak into the next matter.
						properties.Clear();
					}
					else
					{
						// References with no matching case are collected for the validations
						// sheet.
						nonUpdatedMatters.Add(reference);
					}

					//Increase the index of the current row
					curRowIndex++;
				}

				// The workbook is written back only when some column or reference did not match.
				if (this.noMatchingProperties.Distinct().Any() || this.nonUpdatedMatters.Any())
				{
					this.CreateValidationTab(fileSelector, workbook);
				}

				MessageBox.Show("Import Matter(s) Data Finished. Check the spreadsheet Validations tab ", DomainManager.Instance.Domain + " - Import Matter Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to Import Matter(s) Data." + exc, DomainManager.Instance.Domain + " - Import Matter Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void CreateValidationTab(OpenFileDialog fileSelector, Workbook workbook)
		{
			int curRowIndex = 0;
			// A timestamp in the sheet name gives each run its own tab, so repeated imports don't
			// collide on the name.
			var validationsSheet = workbook.Worksheets.Add("Validations " + DateTime.Now.ToString("yyyyMMddHHmmss"));
			string updateCount = "Updated " + this.updatedMatters.Count + " matters";

			if (this.nonUpdatedMatters.Any())
			{
				updateCount = "Updated " + this.updatedMatters.Count + " matters, " + this.nonUpdatedMatters.Count + " matters not found as listed below ";
			}

			validationsSheet.Cells[curRowIndex, 0].PutValue(updateCount);
			curRowIndex++;

			foreach (string nonUpdatedMatter in this.nonUpdatedMatters)
			{
				validationsSheet.Cells[curRowIndex, 1].PutValue(nonUpdatedMatter);
				curRowIndex++;
			}

			curRowIndex++;

			// This header is written on the same row as the first unmatched column name.
			validationsSheet.Cells[curRowIndex, 0].PutValue("These columns were not found on the Matter Schema porperties :");

			foreach (string noMatchingProperty in this.noMatchingProperties.Distinct().ToList())
			{
				validationsSheet.Cells[curRowIndex, 1].PutValue(noMatchingProperty);
				curRowIndex++;
			}

			// Overwrites the imported file itself, adding the validations tab.
			workbook.Save(fileSelector.FileNames[0]);
		}

		public ICaseInfo UpdateProperties(ICaseInfo caseInfo, Dictionary<String, String> properties)
		{
			foreach (var item in properties)
			{
				// Header names with no matching attribute on the case are recorded instead of set;
				// a non-data-driven case makes this cast null and throws.
				var attribute = (caseInfo as IDataDrivenCaseInfo)[item.Key];
				if (attribute != null)
				{
					(caseInfo as IDataDrivenCaseInfo)[item.Key].Value = item.Value;
				}
				else
				{
					this.noMatchingProperties.Add(item.Key);
				}

			}

			return caseInfo;
		}

		public bool IsExcelExtension(string filename)
		{
			return DocumentTypeManager.Instance.IsDocumentType(filename, DocumentExtension.XLS) || DocumentTypeManager.Instance.IsDocumentType(filename, DocumentExtension.XLSX);
		}

		#endregion
	}
}
