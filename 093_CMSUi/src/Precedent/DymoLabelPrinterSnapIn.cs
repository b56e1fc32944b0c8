/*
 * Adds a "Print Label..." tool for clients and cases. The user picks a label template from the
 * entity's first root document folder, and tag values are XML-escaped and substituted into its
 * placeholders. The result is written to a temp file and printed by running a helper executable
 * found beside the assembly. Invoke shows the import dialog, and the dialog calls
 * OnCreateDymoLabel through its OnCreate callback when the user confirms a selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.Archive.Forms;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;

#region Using Alias

using CaseEntity = CMS.Business.Case.ICaseInfo;
using ClientEntity = CMS.Business.Client.IClientInfo;
using IDataDrivenCaseInfo = CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;
#endregion

namespace CMS.Ui.Precedent
{
	public class DymoLabelPrinterSnapIn : ISnapIn
	{
		#region ISnapIn members
		public string Product => "Tools";
		public string Title => "Print Label...";
		public int Group => 1;
		public int Importance => 1;
		public string IconName => string.Empty;

		public bool IsSupported(object obj, IUserInfo userInfo)
		{
			// Only client and case descriptors, client and case entities, and data-driven cases
			// get the menu entry.
			return obj is IClientInfoDescriptor
				|| obj is ICaseInfoDescriptor
				|| obj is ClientEntity
				|| obj is CaseEntity
				|| obj is IDataDrivenCaseInfo
				;
		}
		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{
			try
			{
				// An ID of -1 from ConvertUtil.ToID marks an object that labels cannot be printed
				// for.
				int id = ConvertUtil.ToID(obj);
				if (id == -1)
				{
					msg = "Label Printing is not supported";
					return false;
				}
				List<IFolderInfo> roots = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(id);
				if (roots.Count == 0)
				{
					msg = "There are no folders, so we can't create a label";
					return false;
				}

				DocumentLibraryImportForm form = new DocumentLibraryImportForm();
				form.StartPosition = FormStartPosition.CenterScreen;
				// Only the first root folder is used as the dialog's starting folder.
				form.Folder = new InfoFolder(ConvertUtil.ToDescriptor(obj), roots[0]);
				// The filter lists the accepted template extensions, separated by a semicolon.
				form.Filter = ".label;.lwl";
				form.OnCreate = OnCreateDymoLabel;
				form.ShowDialog();

				msg = string.Empty;
				return true;
			}
			catch (Exception err)
			{
				// Failures are logged and return false with an empty message, so the caller shows
				// no text of its own.
				CMSLogger.Logger.Error(err);
				msg = string.Empty;
				return false;
			}
		}
		#endregion

		#region Internal Operations
		/// <summary>
		/// The return value drives the dialog. None keeps it open so the user can reselect, Cancel
		/// reports a failure, and OK follows a finished print.
		/// </summary>
		private DialogResult OnCreateDymoLabel(DocumentLibraryImportForm form)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				List<IDocumentInfo> docs = form.SelectedDocuments;
				if (docs.Count > 1)
				{
					MessageBox.Show("Please select one label at a time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return DialogResult.None;
				}

				// The template is downloaded, then copied to a temp file whose text is read into
				// memory for substitution.
				string documentPath = DocumentController.DownloadDocument(docs[0], null);
				if (!FileSystemLayer.FileExists(documentPath))
				{
					MessageBox.Show("It was not possible to read the label template");
					return DialogResult.Cancel;
				}

				string labelFilePath = FileSystemLayer.GetTempFileName(".label");
				FileSystemLayer.FileCopy(documentPath, labelFilePath);
				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + labelFilePath + "'");

				// process
				StreamReader reader = new StreamReader(labelFilePath);
				string filedata = reader.ReadToEnd();
				reader.Close();

				// Tag values are escaped before insertion because the template is markup, e.g. the
				// value "A & B" is inserted as "A &amp; B".
				Dictionary<string, string> escapes = new Dictionary<string, string>();
				escapes["&"] = "&amp;";
				escapes["<"] = "&lt;";
				escapes[">"] = "&gt;";
				escapes["\""] = "&quot;";
				escapes["'"] = "&apos;";

				foreach (ITag tag in form.Tags)
				{
					string value = tag.Value;
					foreach (string escape in escapes.Keys)
						value = value.Replace(escape, escapes[escape]);

					// Placeholders appear in the template as an escaped "<Name>", e.g.
					// "&lt;ClientName&gt;", matched regardless of case. The tag name is used as a
					// regex pattern without escaping.
					filedata = new System.Text.RegularExpressions.Regex(string.Format("&lt;{0}&gt;", tag.Name), System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(filedata, value);
				}

				// The copied template is deleted once its text is in memory. The filled text goes
				// to a fresh temp file.
				FileSystemLayer.DeleteIfExists(labelFilePath);

				// new label data file
				labelFilePath = FileSystemLayer.GetTempFileName(".label");
				StreamWriter writer = new StreamWriter(labelFilePath);
				writer.Write(filedata);
				writer.Close();
				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + labelFilePath + "'");

				// The helper must sit in the same directory as the executing assembly.
				string exePath = $"{System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\DymoPrintLabelApp.exe";
				if (!System.IO.File.Exists(exePath))
				{
					MessageBox.Show($"Dymo is not properly configured {exePath}");
					return DialogResult.Cancel;
				}

				// The path is wrapped in quotes so that one containing spaces reaches the helper
				// as a single argument.
				ProcessStartInfo startInfo = new ProcessStartInfo(exePath, "\"" + labelFilePath + "\"");
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;
				// WaitForExit blocks until the helper ends, so the temp file is deleted only after
				// printing is done.
				Process.Start(startInfo).WaitForExit();
				FileSystemLayer.DeleteIfExists(labelFilePath);

				return DialogResult.OK;
			}
			catch (Exception err)
			{
				// Any exception is logged and shown to the user, and Cancel is returned.
				CMSLogger.Logger.Error(err);
				MessageBox.Show("It was not possible to print the label at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return DialogResult.Cancel;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
	}
}
