/*
 * Prints tasks from a task list view to a landscape A4 PDF, and supplies a helper for opening a
 * task's attachment. The "Print" command holds two child commands, one for the selected tasks and
 * one for all tasks. Each child gathers a list of ReminderInfo and passes it to the shared
 * PrintTasks method in the base class. PrintTasks lays out a caption table and an eight-column
 * digest table, lays out the paragraphs so the page count is known, and stamps page numbers on
 * every page. It then saves the document under a temporary name and opens it. All three commands
 * are enabled only if the logged-on user has READ permission on "Tasks", checked once when each
 * command is constructed.
 */
using Aspose.Pdf;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = System.Drawing.Color;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven;
using CMS.Ui.Images;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class TaskAttachmentOpenHelper
    {
        /// <summary>
        /// Case and client descriptors go through the accounts explorer command when the factory
        /// has one, and are otherwise opened directly as a case or a client. Any other descriptor
        /// uses the attachment text box's default action.
        /// </summary>
        public static void OpenAttachment(IDDInfoDescriptor infoDes)
        {
            if (infoDes is ICaseInfoDescriptor || infoDes is IClientInfoDescriptor)
            {
                if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    // Force-clicks the account command the factory builds for this descriptor.
                    AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(infoDes).OnForceClick();
                }
                else
                {
                    if (infoDes is ICaseInfoDescriptor)
                    {
                        DataDrivenUiUtil.OpenCase(infoDes as ICaseInfoDescriptor);
                    }
                    else
                    {
                        DataDrivenUiUtil.OpenClient(infoDes as IClientInfoDescriptor);
                    }
                }
            }
            else
            {
                AttachmentTextBox.DefaultAttachmentOpenAction(infoDes);
            }
        }
    }

    public class PrintTaskMenuCommand : CMSMenuCommand
    {
        public PrintTaskMenuCommand(TaskListViewControl taskControl)
        {
            Text = "Print";
            ImageIndex = CMSImageList.Instance.Print;
            // The child commands appear in this order: selected tasks first, then all tasks.
            MenuCommands.Add(new PrintSelectedTasksMenuCommand(taskControl));
            MenuCommands.Add(new PrintAllTasksMenuCommand(taskControl));

            // The permission is checked here only, so Enabled does not follow later role changes.
            Enabled = RoleController.Instance.HasPermission("Tasks", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);

        }
    }

    public class PrintTaskMenuCommandBase : CMSMenuCommand
    {
        /// <summary>
        /// When userInfo is null, the header's User row reads "All".
        /// </summary>
        protected void PrintTasks(List<ReminderInfo> tasks, IUserInfo userInfo)
        {
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            Page page1 = document.Pages.Add();
            // A new PageInfo with A4's height as width and A4's width as height gives a landscape
            // page; the margins are set afterwards because this assignment replaces the object
            // that holds them.
            page1.PageInfo = new PageInfo()
            {
                Width = PageSize.A4.Height,
                Height = PageSize.A4.Width
            };
            page1.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            page1.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            page1.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            page1.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

            // Header
            Table header = new Table();
            header.ColumnWidths = "165 495";
            AsposeTableHelper.SetDefaultCellSettings(header);
            page1.Paragraphs.Add(header);
            Row headerRow = new Row();
            header.Rows.Add(headerRow);

            Cell headerCell = headerRow.Cells.Add("Tasks", AsposeReportingHelper.Instance.CaptionText);
            headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            headerCell = headerRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

            // The generation time joins two DateTime.Now readings, formatted with the yyyyMMdd and
            // ddHHmm patterns, using " : ".
            string[][] headerInfo = new string[][] {
                new string[] {"Report generation date", 
                    DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.yyyyMMdd)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddHHmm))},
                new string[] {"User", userInfo == null ? "All" : userInfo.FriendlyName}
            };

            foreach (string[] header2 in headerInfo)
            {
                Row row = new Row();
                header.Rows.Add(row);
                row.Cells.Add(header2[0], AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(header2[1], AsposeReportingHelper.Instance.CellText);
            }

            // Digest
            Table t = new Table();
            page1.Paragraphs.Add(t);
            t.Margin.Top = 5;
            // The percentages sum to 100 (9+9+18+21+9+9+9+16) across the eight headings named
            // next.
            t.ColumnWidths = "9% 9% 18% 21% 9% 9% 9% 16%";
            AsposeTableHelper.SetDefaultCellSettings(t);

            // Create header of table
            Row row1 = t.Rows.Add();
            // Each task row below adds eight cells in this order. The Comment column holds the
            // task's MessageBody.
            string[] headerCollection = new string[] { "Date", "Reference", "Attachment", "Subject", "From", "Status", "Follow Up", "Comment" };
            foreach (string header2 in headerCollection)
            {
                Cell cell1 = row1.Cells.Add(header2, AsposeReportingHelper.Instance.HeaderText);
                cell1.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            // Caches client descriptors by client id. For example, three tasks on cases of client
            // 7 cause one GetClientDescriptor call. A null result is cached too, because
            // ContainsKey is true once null has been stored.
            var map = new Dictionary<int, IClientInfoDescriptor>();
            foreach (ReminderInfo ri in tasks)
            {
                string followUpDesc = string.Empty;
                string followUpTxt = string.Empty;
                Color back = Color.White;
                Color fore = Color.Black;
                // Assigned without a cast, so a ReminderInfo is itself an IFollowUpInfo.
                IFollowUpInfo follow = ri;
                if (follow != null)
                {
                    FollowUpDisplayManager.Instance.GetDetails(follow, ref followUpDesc, ref back, ref fore);
                    // The note replaces the description from GetDetails; only the back colour is
                    // used in the row.
                    followUpDesc = follow.FollowUpNote;
                    if (follow.FollowUp != FollowUpType.None)
                    {
                        followUpTxt = follow.FollowUp.ToString();
                    }
                }

                Row row = t.Rows.Add();
                // When is converted to local time before it is formatted.
                row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(ri.When), true), AsposeReportingHelper.Instance.CellText);

                string refe = string.Empty;
                string attach = string.Empty;
                // The attachment text defaults to the Info name and is left empty when there is no
                // Info.
                if (ri.Info != null)
                {
                    attach = ri.Info.Name;
                }

                // Client descriptors are tested first and only supply their reference.
                if (ri.Info is IClientInfoDescriptor)
                {
                    refe = (ri.Info as IClientInfoDescriptor).Reference;
                }
                else if (ri.Info is ICaseInfoDescriptor)
                {
                    refe = (ri.Info as ICaseInfoDescriptor).Reference;
                    ICaseInfoDescriptor desc = ri.Info as ICaseInfoDescriptor;
                    if (!map.ContainsKey(desc.ClientId))
                    {
                        map[desc.ClientId] = ClientMgmtSessionSingleton.Session.GetClientDescriptor(desc.ClientId);
                    }

                    // When the client is found, the case attachment reads "ClientName: CaseName";
                    // otherwise it keeps the case's own name.
                    if (map[desc.ClientId] != null)
                    {
                        attach = String.Format("{0}: {1}", map[desc.ClientId].Name, desc.Name);
                    }
                }
                row.Cells.Add(refe, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(attach, AsposeReportingHelper.Instance.CellText);

                row.Cells.Add(ri.Subject, AsposeReportingHelper.Instance.CellText);
                string s = string.Empty;
                IUserInfo userFrom = ri.FromUser;
                if (userFrom != null)
                {
                    s = userFrom.FriendlyName;
                }
                row.Cells.Add(s, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(ri.Status.ToString(), AsposeReportingHelper.Instance.CellText);

                Cell cell = row.Cells.Add(followUpTxt, AsposeReportingHelper.Instance.HighlightText);
                cell.BackgroundColor = Aspose.Pdf.Color.FromRgb(back);

                row.Cells.Add(ri.MessageBody, AsposeReportingHelper.Instance.CellText);
            }

            // Conert it - necessary to get PageCount contains result
            document.ProcessParagraphs();

            //Add page numbers
            PageNumberStamp pageNumberStamp = new PageNumberStamp();
            pageNumberStamp.Background = false;
            // The total is fixed into the format once, and '#' is filled in per page: with 3
            // pages, the second page shows "Page 2 of 3".
            pageNumberStamp.Format = "Page # of " + document.Pages.Count.ToString();
            pageNumberStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
            pageNumberStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
            pageNumberStamp.BottomMargin = 10;
            pageNumberStamp.LeftMargin = 10;

            // The same stamp instance is added to every page after layout, so overflow pages are
            // stamped too.
            foreach (Page page2 in document.Pages)
            {
                page2.AddStamp(pageNumberStamp);
            }

            // Save pdf
            string file = FileSystemLayer.GetTempDocumentName("Task Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(Business.Util.CMSDateTimePattern.yyyyMMdd)), ".pdf");
            // Saved under "Task Report - " plus today's date in the yyyyMMdd pattern, with the
            // .pdf extension.
            document.Save(file);

            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
                   " - Created temp file '" + file + "'");
            // Opened only after the save, so the file on disk is complete.
            DocumentOpenHelper.OpenDocument(file);
        }
    }

    /// <summary>
    /// Prints only the tasks currently selected in the task list view.
    /// </summary>
    public class PrintSelectedTasksMenuCommand : PrintTaskMenuCommandBase
    {
        private TaskListViewControl taskControl = null;
        public PrintSelectedTasksMenuCommand(TaskListViewControl taskControl)
        {
            Text = "Selected Tasks";
            this.taskControl = taskControl;
            Enabled = RoleController.Instance.HasPermission("Tasks", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // An empty selection shows an information box and builds no PDF.
            if (taskControl.SelectedTasks.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("There are currently no Selected Tasks in the view to be printed.",
                  DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // FirstOrDefault gives null when no current users are set, and the header then
                // shows "All".
                PrintTasks(taskControl.SelectedTasks, taskControl.CurrentUsers.FirstOrDefault());

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Prints either the visible tasks or, when the view is grouped, its full task array.
    /// </summary>
    public class PrintAllTasksMenuCommand : PrintTaskMenuCommandBase
    {
        private TaskListViewControl taskControl = null;
        public PrintAllTasksMenuCommand(TaskListViewControl taskControl)
        {
            Text = "All Tasks";
            this.taskControl = taskControl;
            Enabled = RoleController.Instance.HasPermission("Tasks", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The empty check uses VisibleTasks even in the grouped case, where Tasks is what gets
            // printed.
            if (taskControl.VisibleTasks.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("There are currently no Tasks in the view to be printed.",
                    DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                ReminderInfo[] tasks = taskControl.IsGrouped ? taskControl.Tasks : taskControl.VisibleTasks;

                // The array is copied into a new List because PrintTasks takes a List.
                PrintTasks(new List<ReminderInfo>(tasks), taskControl.CurrentUsers.FirstOrDefault());

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
