/*
 * Runs an interactive conflict check: a multi-select entity search dialog opens pre-filled with
 * the search text, and the user's picks are saved as a results file. When that file exists and the
 * "ConflictCheck" data-driven model is loaded, a ConflictCheck record is created, the file is
 * imported as a document and linked to the record, and both are opened. Any users returned by the
 * save step get a reminder task pointing at the document. RunConflictCheck returns true once the
 * flow gets through its save step without an exception.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CalnoTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Entity
{
    public class EntityConflictCheckUtil
    {
        /// <summary>
        /// Returns false when the dialog is cancelled, nothing is selected or searched, or any step
        /// throws. With blankConflictCheck true the record is not tied to an entity, and entityInfo
        /// may be null.
        /// </summary>
        public static bool RunConflictCheck(IDataDrivenInfo entityInfo, string searchText, string documentName, string folderName, bool blankConflictCheck = false)
        {
            // Without a blank check, both an entity and the ConflictCheck model are required
            // before any UI is shown.
            if ((entityInfo == null || CMS.Business.DataDriven.DDMdlCache.Instance.GetModel("ConflictCheck") == null) && !blankConflictCheck)
            {
                return false;
            }

            // Wraps the text in quotes for an exact-phrase search. An empty or null text becomes a
            // bare pair of quotes, which the Replace strips back to "", so no auto search is run.
            // For example, acme becomes "acme".
            searchText = $"\"{searchText}\"".Replace("\"\"", "");

            EntitySearchForm form = new EntitySearchForm(true)
            {
                EnableOptions = true,
                EnableSearchMatter = true
            };

            // Turns the general search form into a conflict-check dialog. Copy, select and
            // drag-drop are disabled, and paging, add-results, the selected tab and a Save button
            // are shown.
            form.CopyAllButton.Visible = form.CopyButton.Visible = form.SelectButton.Visible = false;
            form.OKButton.Visible = true;
            form.PagComboBox.Visible = true;
            form.PagLabel.Visible = true;
            form.AddResultsButton.Visible = true;
            form.TabPageSelected.PageVisible = true;
            form.AllowCopy = form.AllowDrop = false;
            form.IsMultiSelect = true;
            form.AutoSearchText = searchText;
            form.Text = $"{CMS.Business.Domain.DomainManager.Instance.Domain} - Conflict Check";
            form.AcceptText = form.OkText = "Save";
            form.StartPosition = FormStartPosition.CenterScreen;

            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // EmptySearches lets a check with no matching rows still be recorded, as long as
            // something was searched.
            if (form.SelectedRes.Count == 0 && form.EmptySearches.Count == 0)
            {
                return false;
            }
            
            try
            {
                // Configurable row limit for the inline report, defaulting to 100. With the
                // default, 101 selected rows take the spreadsheet path.
                int safeMax = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.conflict.safe.query.max", 100);

                var searchedResults = string.Empty;
                List<CMS.Business.User.IUserInfo> users = null;
                string searchTextContacts = string.Empty;

                // SaveResults returns the results file path, the users to notify and the text used
                // in their task message. The large-selection branch calls it with false after
                // warning the user.
                if (form.SelectedRes.Count > safeMax)
                {
                    if (MessageBox.Show($"There are more than {safeMax} rows selected. Report will be generated as a spreadsheet.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        var results = form.SaveResults(false);
                        searchedResults = results.Item1;
                        users = results.Item2;
                        searchTextContacts = results.Item3;
                    }
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;

                    var results = form.SaveResults(true);
                    searchedResults = results.Item1;
                    users = results.Item2;
                    searchTextContacts = results.Item3;
                }

                CMS.Business.Doc.IDocumentInfo di = null;

                // The record and document are only created when SaveResults actually produced a
                // file on disk.
                if (FileSystemLayer.FileExists(searchedResults))
                {
                    // Collects the distinct searched texts from the selected rows, then adds the
                    // distinct empty searches. For example, rows for "acme", "acme" and "beta"
                    // plus an empty search "gamma" give "acme, beta, gamma".
                    var commaSeperatedSearchText = form.SelectedRes
                        .GroupBy(pr => pr.searchedText)
                        .Select(k => k.Key)
                        .ToList();

                    commaSeperatedSearchText.AddRange(form.EmptySearches.Distinct().ToList());

                    var searchTexts = string.Join(", ", commaSeperatedSearchText);
                    var model = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel("ConflictCheck");

                    if ((entityInfo != null || blankConflictCheck) && model != null)
                    {
                        // Builds an unsaved ConflictCheck instance. Search text, user and UTC date
                        // are set for both entity and blank checks.
                        var cc = model.MakeInstance(true);

                        EntityUtil.SetAttributeValue("Search Text", cc, searchTexts);
                        EntityUtil.SetAttributeValue("User", cc, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
                        EntityUtil.SetAttributeValue("Date", cc, CMS.Business.Util.DateTimeUtil.CurrentUtcTime);

                        if (!blankConflictCheck)
                        {
                            var entityId = entityInfo.ID;
                            var secMatterId = entityInfo.ID;
                            // Resolves the target folder under the entity, defaulting to
                            // "Documents" when no folder name is given.
                            var folderPath = CMS.Ui.Util.BusinessAdapter.Instance.DocumentFolder.GetFolderPath(entityId, -1, string.IsNullOrWhiteSpace(folderName) ? "Documents" : folderName, true);

                            // The document name defaults to "Conflict Search Results" and keeps
                            // the results file's extension. The entity's ID is passed as both of
                            // the first two arguments.
                            di = CMS.Ui.Doc.Controller.DocumentController.Import(
                                secMatterId,
                                entityId,
                                folderPath.LeafFolder.ID,
                                $"{(string.IsNullOrWhiteSpace(documentName) ? "Conflict Search Results" : documentName)}{FileSystemLayer.GetExtension(searchedResults)}",
                                searchedResults,
                                null);

                            // Raises a local document-created notification for the imported
                            // document.
                            CMS.Ui.Notification.EventSinkResponse.Instance.Respond(
                                new CMS.Ui.Notification.LocalObjectEventArgs(
                                    CMS.Business.Notification.NotificationClass.DOCUMENT,
                                    CMS.Business.Notification.NotificationType.CREATE,
                                    di));

                            EntityUtil.SetAttributeValue("Document", cc, di.ID);
                            EntityUtil.SetAttributeValue("Entity", cc, blankConflictCheck ? form.SelectedRes[0].Entity.ID : entityInfo.ID);
                        }

                        // The record must be created before the blank-check branch, because that
                        // branch reads the new record's ID.
                        EntityUtil.Instance.Session.Create(ref cc);

                        // When a storage plugin is present, its result replaces the document
                        // reference that is opened and used for tasks.
                        if (DocumentStoragePluginManager.Instance.Plugin != null)
                        {
                            di = DocumentStoragePluginManager.Instance.Plugin.SupportsBlankConflictCheck(blankConflictCheck, documentName, folderName, searchedResults, ref cc);
                        }

                        if (blankConflictCheck)
                        {
                            // A blank check has no entity, so the new record's own ID is used as
                            // the owner of the imported document and as its Entity value.
                            var entityId = (int)cc.AttributePairs["ID"].Value;
                            var folderPath = CMS.Ui.Util.BusinessAdapter.Instance.DocumentFolder.GetFolderPath(entityId, -1, string.IsNullOrWhiteSpace(folderName) ? "Documents" : folderName, true);

                            di = CMS.Ui.Doc.Controller.DocumentController.Import(
                                entityId,
                                entityId,
                                folderPath.LeafFolder.ID,
                                $"{(string.IsNullOrWhiteSpace(documentName) ? "Conflict Search Results" : documentName)}{FileSystemLayer.GetExtension(searchedResults)}",
                                searchedResults,
                                null);

                            CMS.Ui.Notification.EventSinkResponse.Instance.Respond(
                                new CMS.Ui.Notification.LocalObjectEventArgs(
                                    CMS.Business.Notification.NotificationClass.DOCUMENT,
                                    CMS.Business.Notification.NotificationType.CREATE,
                                    di));

                            EntityUtil.SetAttributeValue("Document", cc, di.ID);
                            EntityUtil.SetAttributeValue("Entity", cc, entityId.ToString());

                            // The Document and Entity values are set after creation, so the record
                            // is saved a second time.
                            EntityUtil.Instance.Session.Update(ref cc);
                        }

                        CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(di);

                        // Deletes the results file once it has been imported and opened.
                        FileSystemLayer.TryDeleteIfExists(searchedResults);

                        CMS.Ui.DataDriven.DataDrivenUiUtil.OpenInfo(cc, string.Empty);
                    }
                }

                // Users returned by the save step each receive a task linked to the imported
                // document.
                if (users.Count > 0)
                {
                    CreateTask(users, searchTextContacts, di);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and reported to the caller only as a false result.
                CMS.Business.Util.CMSLogger.Logger.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates one unhandled reminder per recipient, sent from the logged-on user, timestamped
        /// now in UTC and carrying a descriptor of the results document.
        /// </summary>
        private static void CreateTask(List<CMS.Business.User.IUserInfo> taskRecipients, string searchText, CMS.Business.Doc.IDocumentInfo documentInfo)
        {
            foreach (var user in taskRecipients)
            {
                ReminderInfo ri = new ReminderInfo
                {
                    ID = InfoBase.INVALID_ID,
                    Status = ReminderStatus.Unhandled,
                    FromUser = CMS.Ui.Util.Authentication.Instance.LoggedOnUser,
                    ToUser = user,
                    When = CMS.Business.Util.DateTimeUtil.CurrentUtcTime,
                    RequestId = InfoBase.INVALID_ID,
                    MessageBody = $"A conflict check search for the following search terms '{searchText}' was performed some of which is secured data, which you are the data owner for.",
                    Subject = "Conflict Check",
                    Info = new CMS.Business.Doc.Impl.DocumentInfoDescriptor(documentInfo)
                };

                // The reminder session is resolved again on each pass of the loop.
                var remSession = (CMS.Business.Reminder.ReminderMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(CMS.Business.Reminder.ReminderMgmtSession), "ReminderMgmtSession");
                if (remSession == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("It was not possible to get a reference to the Task Session.");
                }

                remSession.CreateReminder(ref ri, user);
            }
        }
    }
}
