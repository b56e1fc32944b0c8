/*
 * Shows undertaking descriptors as rows in a list view and supplies the right-click actions for
 * them: open, open the linked document or its location, delete, print to Excel or PDF, and
 * administrator access control. AddHeaders builds the columns (five fixed columns, then the
 * model's summary attributes), and ConstructRow fills each row in the same order. The print
 * methods read the column headers and the sub-item text straight from the list view, so a printed
 * report mirrors what is on screen. Further actions load the full object by model id and ID to
 * build an audit report or a PDF booklet, or to copy the object into a new one. Edits, creates and
 * deletes are announced through EventSinkResponse so that other views can refresh.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CMS.DataDriven.Ui.Forms;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;
using CMS.Ui;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Undertaking.Shared;
using CMS.Ui.Util;
using CMS.Config;
using CMS.Ui.Dialog.Progress;
using CMS.Ui.Reporting;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc;
using Aspose.Cells;
using Aspose.Pdf;
using CMS.Ui.Undertaking;
using CMS.Ui.Brief.Util;
using CMS.Util;
using CMS.Business.Booklet;
using CMS.Business.Risk;
using CMS.Business.Risk.Audit;
using Row = Aspose.Pdf.Row;
using Cell = Aspose.Pdf.Cell;
using Point = System.Drawing.Point;


namespace CMS.Ui.Forms.Risk.Audit
{
    public class UndertakingListView : DescriptorSummaryListView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UndertakingListView()
        {
            // OpenItem uses this size as the client size of the edit dialog.
            _formSize = new Size(800, 500);
        }

        protected override void OnPopup(Object sender, MouseEventArgs e)
        {
            // Only a right click opens the menu, and only once the controller has a model, because
            // the open-item failure message reads the model name.
            if (e.Button != MouseButtons.Right || (_controller.Model == null))
            {
                return;
            }

            // Are one/more objects selected.
            bool obj_sel = false;

            // one object selected?
            if ((this.SelectedItems.Count == 1) && (this.SelectedItems[0].Tag is IDDInfoDescriptor))
            {
                // Per-item commands are offered only when exactly one row is selected and its Tag
                // is a descriptor. With no selection, an empty menu is still tracked.
                obj_sel = true;
            }

            PopupMenu popupMenu = new PopupMenu();

            if (obj_sel)
            {
               // OPEN MENU COMMAND
                popupMenu.MenuCommands.Add(new DelegateMenuItem(String.Format("Open {0}...",
                        Local.Instance.GetText(200073)), new OnMenuClick(base.OnOpenItem),
                        new object[] { this.SelectedItems[0].Tag as IDDInfoDescriptor }));
                // Open Document
                popupMenu.MenuCommands.Add(new DelegateMenuItem("Open Document...", new OnMenuClick(OpenDocument),
                        new object[] { this.SelectedItems[0].Tag as IDDInfoDescriptor }));
                // Open Location
                popupMenu.MenuCommands.Add(new DelegateMenuItem("Open Location...", new OnMenuClick(OpenLocation),
                        new object[] { this.SelectedItems[0].Tag }));
      
                // The delete handler works on every selected row, not only on the row passed in
                // its argument array.
                popupMenu.MenuCommands.Add(new DelegateMenuItem("Delete "+ Local.Instance.GetText(200073) + "", new OnMenuClick(DeleteUndertaking),
                        new object[] { this.SelectedItems[0].Tag }));


                popupMenu.MenuCommands.Add(new SeparatorMenuCommand());

                {

                    // UnDertaking REPORT
 
                    CMSMenuCommand taldarenMenu = new CMSMenuCommand("Print..");
                    // The print handlers ignore their argument and read the rows from the list
                    // view itself. The "cms.risk.undertakings.pdf" setting picks between PDF and
                    // Excel.
                    taldarenMenu.MenuCommands.Add(new DelegateMenuItem("Print All", new OnMenuClick(PrintAllAction),
                            new object[] { this.SelectedItems[0].Tag }));
                    taldarenMenu.MenuCommands.Add(new DelegateMenuItem("Print Selected", new OnMenuClick(PrintSelectedAction),
                            new object[] { this.SelectedItems[0].Tag }));

                    popupMenu.MenuCommands.Add(taldarenMenu);

                    // ACCESS CONTROL
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel((SelectedItems[0].Tag as
                        IDDInfoDescriptor).ModelId);
                    // The access-control command is added only when all three hold: the row's
                    // model is found in the cache, the logged-on user has the Administrator role,
                    // and the descriptor carries an access control list.
                    if (model != null && (CMS.Ui.Util.Authentication.Instance.LoggedOnUser.HasRole(
                            "Administrator"))
                            && (SelectedItems[0].Tag as IDDInfoDescriptor).AccessControlList != null)
                    {
                        popupMenu.MenuCommands.Add(new CMS.Security.Ui.Forms.DDObjectAccessControlListMenuCommand(
                                SelectedItems[0].Tag as IDDInfoDescriptor));
                    }
                }
            }

            // With several rows selected, only Print Selected is offered. It prints every selected
            // row, even though only the first Tag is passed.
            if (this.SelectedItems.Count > 1 && (this.SelectedItems[0].Tag is IDDInfoDescriptor))
            {
                popupMenu.MenuCommands.Add(new DelegateMenuItem("Print Selected", new OnMenuClick(PrintSelectedAction)
                        ,new object[]{this.SelectedItems[0].Tag}));
            }

            // The menu opens at the mouse position, converted from list-view coordinates to screen
            // coordinates.
            popupMenu.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));
         
        }

        /// <summary>
        /// OpenItem.
        /// </summary>
        /// <param name="ddObject">[in] the object to open.</param>
        /// <param name="returns">[out] true for success, false otherwise.</param>
        public override bool OpenItem(IDataDrivenInfo ddObject)
        {
            try
            {
                // Edits the object in a modal data-driven form. A result other than OK leaves the
                // object unsaved and returns false.
                DataDrivenForm baseForm = new DataDrivenForm();
                baseForm.DataDrivenInfo = ddObject;
                baseForm.StartPosition = FormStartPosition.CenterParent;
                baseForm.BringToFront();
                baseForm.ClientSize = _formSize;
                baseForm.WindowState = FormWindowState.Normal;
                if (baseForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // The form's edited object replaces the one passed in, and the business adapter
                // then persists it for the logged-on user.
                ddObject = baseForm.DataDrivenInfo;
                IUndertakingDescriptor aUndertakingDescriptorInfo =
                        BusinessAdapter.Instance.Undertaking.UpdateUndertakingdescriptor(ddObject,
                        Authentication.Instance.LoggedOnUser);
                // Broadcasts an UPDATE for the returned descriptor so that listeners holding this
                // model id can refresh.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        aUndertakingDescriptorInfo.ModelId,
                        NotificationType.UPDATE, aUndertakingDescriptorInfo));
                return true;
            }
            catch (Exception exception)
            {
                // Any failure in the dialog, the update or the notification is logged and
                // reported, and the method then returns false.
                CMSLogger.Logger.Error(exception);
                MessageBox.Show("Failed to open the " + _controller.Model.ModelName + ".", DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return false;
        }



             
        /// <summary>
        /// PrintAllAction
        /// </summary>
        /// <param name="args"></param>
        public void PrintAllAction(object[] args)
        {
            // With the setting absent, the default of false routes printing to Excel.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.risk.undertakings.pdf", false))
            {
                InternalPrintActionPDF(true);
            }
            else
            {
                InternalPrintActionExcel(true);
            }
        }

        /// <summary>
        /// PrintSelectedAction
        /// </summary>
        /// <param name="args"></param>
        public void PrintSelectedAction(object[] args)
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.risk.undertakings.pdf", false))
            {
                InternalPrintActionPDF(false);
            }
            else
            {
                InternalPrintActionExcel(false);
            }
        }

        /// <summary>
        /// Excel
        /// </summary>
        /// <param name="printAll"></param>
        private void InternalPrintActionExcel(bool printAll)
        {
            // Lays out the sheet as follows: a title in row 0, the generation date in row 1, the
            // user in row 2, row 3 left blank, the column headers in row 4, and data from row 5.
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets[0];
            worksheet.Cells[0, 0].PutValue(Local.Instance.GetText(200131));
            worksheet.Cells[1, 0].PutValue("Report generation date");
            worksheet.Cells[1, 1].PutValue(DateTimeUtil.CurrentLocalTime.ToString());
            worksheet.Cells[2, 0].PutValue("User");
            worksheet.Cells[2, 1].PutValue(Authentication.Instance.LoggedOnUser.FriendlyName);

            Dictionary<string, int> cacheOrder = new Dictionary<string, int>();
            int i = 0;
            foreach (ColumnHeader columnHeader in this.Columns)
            {
                worksheet.Cells[4, i].PutValue(columnHeader.Text);
                // Dictionary.Add throws ArgumentException if two columns share the same header
                // text. That exception is not caught here.
                cacheOrder.Add(columnHeader.Text, i);
                i++;
            }

            List<ListViewItem> toDisplay = new List<ListViewItem>();
            // printAll takes every row in the view, in display order. Otherwise only the selected
            // rows are taken.
            if (printAll)
            {
                foreach (ListViewItem item in this.Items)
                {
                    toDisplay.Add(item);
                }
            }
            else
            {
                foreach (ListViewItem item in this.SelectedItems)
                {
                    toDisplay.Add(item);
                }
            }

            // Data starts below the header row. With three rows to print, they land in rows 5, 6
            // and 7.
            int rowCount = 5;
            foreach (ListViewItem item in toDisplay)
            {
                int cellCount = 0;
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    // Sub-items are written by position, so sub-item n goes under column header n.
                    // The first sub-item is the item's own text.
                    worksheet.Cells[rowCount, cellCount].PutValue(subItem.Text);
                    cellCount++;
                }
                rowCount++;

            }
           
            worksheet.AutoFitColumns();
            // The workbook is written to a temporary .xls path. Any existing file at that path is
            // deleted first, and the file is then opened with its associated application.
            String docLoc = FileSystemLayer.GetTempDocumentName(".xls");

            FileSystemLayer.DeleteIfExists(docLoc);
            workbook.Save(docLoc);

            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name +
                    " - Created temp file '" + docLoc + "'");
            DocumentOpenHelper.OpenDocument(docLoc);
        }

        /// <summary>
        /// PDF
        /// </summary>
        /// <param name="printAll"></param>
        private void InternalPrintActionPDF(bool printAll)
        {
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            // Builds a landscape PDF with a heading table and, below it, a list table that mirrors
            // the view's columns.
            document.PageInfo.IsLandscape = true;

            MarginInfo pageMargin = new MarginInfo();
            pageMargin.Top = 100;
            pageMargin.Left = 50;
            pageMargin.Right = 5;
            pageMargin.Bottom = 50;

            Page taldarenPage = document.Pages.Add();

            taldarenPage.PageInfo.Margin = pageMargin;

            // In Aspose.Pdf, $p and $P are replaced by the current page number and the total page
            // count. The stamp is added only to the page created here.
            TextStamp pageStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            pageStamp.TopMargin = 12;
            pageStamp.LeftMargin = 300;
            taldarenPage.AddStamp(pageStamp);

            Table table = new Table();
            // The heading table has two columns: a label of 165 and a value of 585.
            table.ColumnWidths = "165 585";
            AsposeTableHelper.SetDefaultCellSettings(table);
            taldarenPage.Paragraphs.Add(table);
            Row titleRow = new Row();
            table.Rows.Add(titleRow);
            // The title goes in the first cell with the caption style and border-colour
            // background. An empty second cell completes the row.
            Cell titleCell = titleRow.Cells.Add(Local.Instance.GetText(200131), AsposeReportingHelper.Instance.CaptionText);

            titleCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;

            titleCell = titleRow.Cells.Add(String.Empty, AsposeReportingHelper.Instance.CaptionText);


            // Each pair becomes one heading row of label and value. The date is the local date and
            // time in the configured patterns, joined by " : ".
            string[][] values = new string[][] {
            new string[]{"Report generation date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LOCAL_DATE_PATTERN))
                + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LOCAL_TIME_PATTERN))},
                new string[]{"User", Authentication.Instance.LoggedOnUser.FriendlyName}
            };

            foreach (string[] item in values)
            {
                Row headingRow = new Row();
                table.Rows.Add(headingRow);
                headingRow.Cells.Add(item[0], AsposeReportingHelper.Instance.CellText);
                headingRow.Cells.Add(item[1], AsposeReportingHelper.Instance.CellText);
            }


            Table listTable = new Table();
            taldarenPage.Paragraphs.Add(listTable);
            listTable.Margin.Top = 5;
            StringBuilder sb = new StringBuilder();
            // The first four columns get fixed widths of 80, 60, 120 and 60, and each further
            // column gets 60. With six columns the loop runs for i = 4 and 5, adding two widths of
            // 60.
            sb.Append("80 60 120 60");
            int rowCount = 4;
            for (int i = rowCount; i < this.Columns.Count; i++)
                sb.Append(" 60 ");
            listTable.ColumnWidths = sb.ToString().Trim();
            AsposeTableHelper.SetDefaultCellSettings(listTable);

            // The first row of the list table holds the column headers, shaded with the border
            // colour.
            Row rowItem = listTable.Rows.Add();
            Dictionary<string, int> cacheOrder = new Dictionary<string, int>();
            int i1 = 0;
            foreach (ColumnHeader columnHeader in this.Columns)
            {
                Cell cell = rowItem.Cells.Add(columnHeader.Text, AsposeReportingHelper.Instance.HeaderText);
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                // As in the Excel export, a duplicate header text makes Dictionary.Add throw.
                cacheOrder.Add(columnHeader.Text, i1);
                i1++;
            }

            List<ListViewItem> toDisplay = new List<ListViewItem>();
            if (printAll)
            {
                foreach (ListViewItem item in this.Items)
                {
                    toDisplay.Add(item);
                }
            }
            else
            {
                foreach (ListViewItem item in this.SelectedItems)
                {
                    toDisplay.Add(item);
                }
            }

            foreach (ListViewItem item in toDisplay)
            {
                // One table row per list item. Cells are added in sub-item order, so they line up
                // with the header cells by position.
                Row row = listTable.Rows.Add();
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {

                    row.Cells.Add(subItem.Text, AsposeReportingHelper.Instance.CellText);
                }

            }
            // The PDF is saved to a temporary .pdf path, replacing any existing file there, and
            // then opened.
            String docLoc = FileSystemLayer.GetTempDocumentName(".pdf");

            FileSystemLayer.DeleteIfExists(docLoc);
            document.Save(docLoc);

            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name +
                    " - Created temp file '" + docLoc + "'");
            DocumentOpenHelper.OpenDocument(docLoc);
            Cursor.Current = Cursors.Default;

        }


        /// <summary>
        /// GenerateAuditReportAction
        /// </summary>
        /// <param name="args"></param>
        public void GenerateAuditReportAction(object[] args)
        {
            // Needs exactly one argument that is a descriptor. Anything else returns quietly.
            if (args == null || args.Length != 1 || !(args[0] is IDDInfoDescriptor))
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                IDDInfoDescriptor iInfoDescriptor = args[0] as IDDInfoDescriptor;
                // Loads the full object by model id and primary key. The descriptor alone is not
                // passed to the report generator.
                IDataDrivenInfo ddInfo = EntityUtil.Instance.FindByPrimaryKey(iInfoDescriptor.ModelId, iInfoDescriptor.ID, null);
                // A missing object returns without a message. The finally block still restores the
                // cursor.
                if (ddInfo == null)
                    return;
                // The generator returns the path of the file it wrote, and that file is then
                // opened.
                string filename = AuditReportGenerator.GenerateReport(ddInfo);

                DocumentOpenHelper.OpenDocument(filename);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to generate report for this Audit log.", DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on every exit path, including the early return and a failure, so the wait
                // cursor never stays up.
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// GenerateAuditBookletAction
        /// </summary>
        /// <param name="args"></param>
        public void GenerateAuditBookletAction(object[] args)
        {
            if (args == null || args.Length != 1 || !(args[0] is IDDInfoDescriptor))
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                IDDInfoDescriptor iInfoDescriptor = args[0] as IDDInfoDescriptor;
                IDataDrivenInfo ddInfo = EntityUtil.Instance.FindByPrimaryKey(iInfoDescriptor.ModelId, iInfoDescriptor.ID, null);
                if (ddInfo == null)
                    return;

                //
                // Get the attributes to group the contents by...
                //
                Dictionary<string, string> _lookup = new Dictionary<string, string>();
                // Maps each attribute name to the name of the group that declares it. If a name
                // appears in more than one group, the last group wins.
                foreach (IDataDrivenAttributeGroup grp in ddInfo.Model.Groups)
                {
                    DataDrivenAttributeGroup ddGroup = (DataDrivenAttributeGroup)grp;
                    foreach (IDataDrivenAttributeModel ddAttrM in ddGroup.DDAttributes)
                    {
                        _lookup[ddAttrM.Name] = ddGroup.Name;
                    }
                }

                IBooklet booklet = new BookletImpl();
                booklet.Name = ddInfo.Name + " Booklet";

                List<IBookletContent> contents = new List<IBookletContent>();

                // Now, scan the Audit for those which are audit questions.  Pair those up with their 
                // Monikers and produce the array to post back to the renderer.
                //
                int index = 1;
                String lastGroup = null;
                foreach (IDataDrivenAttribute att in ddInfo.Attributes)
                {
                    // Keeps only attributes whose value is a risk audit question and whose model
                    // has a non-empty "auditquestion" property. The second test's result is not
                    // used when the first already fails.
                    if (!(att.Value is IRiskAuditQuestion) || (String.IsNullOrEmpty(att.Model.Attributes.GetString("auditquestion", String.Empty))))
                    {
                        // Not one which requires a backing moniker...
                        continue;
                    }

                    IRiskAuditQuestion question = att.Value as IRiskAuditQuestion;
                    if (question == null)
                        continue;

                    // Questions with no monikers add no document and cannot open a section
                    // heading.
                    if (question.OidMonikers.Count == 0)
                    {
                        // nothing to display...
                        continue;
                    }

                    
                    // So, find the group for this IRiskAuditQuestion
                    String grp = _lookup[att.Model.Name];
                    // Opens a new section whenever the group changes, ignoring case. lastGroup
                    // starts as null, which compares as different from any group name, so the
                    // first kept question always opens a section. If the attribute has no group
                    // entry, the lookup throws KeyNotFoundException, and the catch block reports
                    // it as a booklet failure.
                    if (String.Compare(lastGroup, grp, true) != 0)
                    {
                        // create a new Heading...
                        lastGroup = grp;
                        BookletContentImpl heading = new BookletContentImpl(BookletContentType.Section);
                        heading.Level = 1;
                        // One counter orders both headings and documents. For example, group A
                        // with two monikers gives heading 1 and documents 2 and 3; a following
                        // question in group A with one moniker gives document 4.
                        heading.Order = index++;
                        heading.Name = lastGroup;
                        contents.Add(heading);
                    }
                                   
                    List<String> monikers = question.OidMonikers;
                    foreach (String moniker in monikers)
                    {
                        //
                        // parse out the DocId/VersionId from this moniker.
                        //

                        IDDInfoDescriptor iddInfo = MonikerHelper.GetOid(moniker);

                        // Each moniker becomes a level-2 document entry under the current heading.
                        // The ID parsed from the moniker is used as the document id, and the
                        // question attribute's name as the entry name.
                        BookletContentImpl content = new BookletContentImpl(BookletContentType.Document);
                        content.DocId = iddInfo.ID;
                        content.Level = 2;
                        content.Order = index++;
                        content.Name = att.Model.Name;
                        contents.Add(content);
                    }
                }

                // Configures a whole-book PDF that is not saved as a brief, with a table of
                // contents and page numbers and without an introduction, an appendix or a
                // template. Other options come from configuration settings, with the defaults
                // shown.
                AsyncBriefCreator briefCreator = new AsyncBriefCreator();
                briefCreator.BookletDocName = ddInfo.Name;
                briefCreator.infoDes = new DummyInfoDescriptor(ddInfo.Model.ID, ddInfo.ID, ddInfo.Name);
                briefCreator.Booklet = booklet;
                briefCreator.BookletContent = contents;
                briefCreator.replacements = new Hashtable();
                briefCreator.entireBrief = true;
                briefCreator.saveBrief = false;
                briefCreator.title = booklet.Name + ".pdf";
                briefCreator.config = new BookletConfig();
                briefCreator.config.PageNumberFormat = CMSConfigurationSettings.GetConfigString(
                        "cms.booklet.pagenumbers.format", "Page # of <total>");
                // When the location setting is not a valid integer, TryParse leaves val at 0.
                int val = 0;
                int.TryParse(CMSConfigurationSettings.GetConfigString("cms.booklet.pagenumbers.location",
                        "0"), out val);
                briefCreator.config.PageNumberLocation = val;
                briefCreator.config.Appendix = false;
                briefCreator.config.Introduction = false;
                briefCreator.config.TableOfContents = true;
                briefCreator.config.ShowDocumentsInBookMark = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.toc.docs", true);
                briefCreator.config.UseSectionNumbering = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.heading.numbering", true);
                briefCreator.BookFormat = BookletFormat.PDF;
                briefCreator.config.PageNumbers = true;

                briefCreator.template = null;

                var window = new CMS.Ui.Util.ProgressWindow();
                window.Text = "Generating Audit Booklet...";
                // The brief is built on a thread-pool thread, with the progress window passed as
                // its state. ShowDialog then blocks this UI thread until the window closes.
                ThreadPool.QueueUserWorkItem(new WaitCallback(briefCreator.OnAsyncCreateBrief), window);
                window.ShowDialog();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to generate booklet for this Audit log.", DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// CopyToNewAuditAction
        /// </summary>
        /// <param name="args"></param>        
        public void CopyToNewAuditAction(object[] args)
        {
            // Takes the same single-descriptor argument as the report actions.
            if (args == null || args.Length != 1 || !(args[0] is IDDInfoDescriptor))
                return;

            try
            {
                IDDInfoDescriptor iInfoDescriptor = args[0] as IDDInfoDescriptor;
                IDataDrivenInfo ddInfo = EntityUtil.Instance.FindByPrimaryKey(iInfoDescriptor.ModelId, iInfoDescriptor.ID, null);
                if (ddInfo == null)
                    return;

                // The name attribute is found by its known role. It is left blank in the copy so
                // that the user must supply a new name.
                IDataDrivenAttribute nameAttr = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, ddInfo);
                // Creates a fresh instance of the same model. Each other attribute is then looked
                // up by name on it and given the source attribute's value object.
                IDataDrivenInfo newInfo = DDMdlCache.Instance.MakeInstance(ddInfo.Model, true);
                foreach (IDataDrivenAttribute att in ddInfo.Attributes)
                {
                    // name...
                    if (nameAttr != null && String.Compare(nameAttr.Model.Name, att.Model.Name, true) == 0)
                    {
                        // Let the user do this...
                        continue;
                    }

                    // Assumes every attribute of the source exists on the new instance under the
                    // same name. Otherwise copiedAtt is null, and the catch block reports a failed
                    // copy.
                    IDataDrivenAttribute copiedAtt = EntityUtil.GetAttribute(att.Model.Name, newInfo);
                    copiedAtt.Value = att.Value;
                }

                // Ensure it's a create...
                newInfo.ID = -1;

                // Set blank name to force the displayed dg to complain...
                if (!CreateItem(newInfo))
                    return;

                // The ID of -1 marks the object as new. It is persisted only after CreateItem
                // returns true, and the session may update newInfo through the ref parameter
                // before the notification uses it.
                if (!EntityUtil.Instance.Session.Create(ref newInfo))
                {
                    // A failed create is turned into an exception so that it reaches the same
                    // log-and-message path as other failures.
                    throw new CMSException("Failed to create the new object");
                }

                // Sends a CREATE notification for the new object so that the views of this model
                // can add it.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                                newInfo.Model.ID,
                                NotificationType.CREATE, newInfo));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to copy the Audit.", DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// This method was moved from DataDrivenObjectSummaryListView.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        private string ToDisplayValue(object rawValue)
        {
            // Turns a summary value into cell text, showing dates as local short dates and blanks
            // for sentinel dates.
            if (rawValue is DateTime)
            {
                // Dates earlier than DateTimeUtil.MIN_VALUE are shown as empty.
                return ((DateTime)rawValue) >= DateTimeUtil.MIN_VALUE ? ((DateTime)rawValue).ToShortDateString() : String.Empty;
            }
            else
            {
                // A null value becomes an empty string here, fails to parse, and so comes back
                // empty.
                string dt = Convert.ToString(rawValue);
                // These two exact strings are treated as no date and shown as empty. The
                // comparison ignores case.
                if (String.Compare(dt, "01/01/0001 00:00:00", true) == 0 || String.Compare(dt, "01/01/1900 00:00:00", true) == 0)
                {
                    return String.Empty;
                }
                else
                {
                    DateTime result = DateTimeUtil.MIN_VALUE;
                    bool dateTimeMatch = DateTime.TryParse(dt, out result);
                    if (dateTimeMatch)
                    {
                        // A parsed value of Local kind is shown as it is. Any other kind is
                        // treated as UTC and converted to local time before being shown. Text that
                        // does not parse is returned unchanged.
                        return result.Kind == DateTimeKind.Local ?
                            result.ToShortDateString() : DateTimeUtil.ToLocalDt(DateTimeUtil.AsUtcDt(result)).ToShortDateString();
                    }
                    else return dt;
                }
            }
        }

        public override string[] ConstructRow(IDDInfoDescriptor sOid, List<IDataDrivenAttributeModel> aModelList)
        {
            // Five fixed columns come first, then one per attribute model. With three attribute
            // models the array holds eight strings. The descriptor must be an
            // IUndertakingDescriptor, or riskAudit is null and the first read throws.
            string[] arr = new string[aModelList.Count + 5];

            IUndertakingDescriptor riskAudit = sOid as IUndertakingDescriptor;
            // The fixed columns are client name and reference, case name and reference, then
            // document name, in the same order as the first five headers from AddHeaders. Each is
            // empty when its object is null.
            arr[0] = riskAudit.Client != null ? riskAudit.Client.Name : string.Empty;
            arr[1] = riskAudit.Client != null ? riskAudit.Client.Reference : string.Empty;

            arr[2] = riskAudit.Case != null ? riskAudit.Case.Name : string.Empty;
            arr[3] = riskAudit.Case != null ? riskAudit.Case.Reference : string.Empty;

            arr[4] = riskAudit.Document != null ? riskAudit.Document.Name : string.Empty;

            for (int i = 0; i < aModelList.Count; i++)
            {
                if (sOid.SummaryAttributes.ContainsKey(aModelList[i].Name) && (aModelList[i].Name != "Info ID" || aModelList[i].Name != "Document ID"))
                {
                    // Attribute i is placed at i + 5, after the fixed columns. An attribute with
                    // no summary value gets an empty cell.
                    arr[i + 5] = ToDisplayValue(sOid.SummaryAttributes[aModelList[i].Name]);
                }
                else
                {
                    arr[i + 5] = string.Empty;
                }
            }
            return arr;
        }
        public override List<IDataDrivenAttributeModel> AddHeaders(IDataDrivenModel model)
        {
            List<IDataDrivenAttributeModel> autList = new List<IDataDrivenAttributeModel>();

            // Collects the attributes flagged with the "summarydisplay" property from a throwaway
            // instance of the model.
            List<IDataDrivenAttribute> attributes = EntityUtil.GetAttributesByProperty("summarydisplay",
                    DDMdlCache.Instance.MakeInstance(model, false), "");

            SortedDictionary<int, IDataDrivenAttribute> dict = new SortedDictionary<int, IDataDrivenAttribute>();
            foreach (IDataDrivenAttribute att1 in attributes)
            {
                // Determine the order...
                dict.Add(model.AttributeModels.IndexOf(att1.Model), att1);
            }
            attributes = new List<IDataDrivenAttribute>(dict.Values);

            // The first five headers must stay in step with the five fixed values written by
            // ConstructRow.
            AddHeader(Local.Instance.GetText(200074));
            AddHeader(Local.Instance.GetText(200074) + " Ref");
            AddHeader(DomainManager.Instance.CaseSingular);
            AddHeader(DomainManager.Instance.CaseSingular + " Ref");
            AddHeader("Document");
            foreach (IDataDrivenAttribute att in attributes)
            {
                // Attributes without a UI control get no column and are left out of the returned
                // list. The list therefore lines up, by position, with the columns after the first
                // five.
                if ((att.Model.UiControl == null))
                {
                    continue;
                }

                autList.Add(att.Model);
                AddHeader(EntityUtil.GetNameOrTitle(att.Model));
            }
            return autList;
        }
        public void OpenLocation(Object[] args)
        {
            try
            {
                // Every locater that handles documents receives the same list: one document for
                // each selected row, fetched by the document ID on that row's descriptor.
                foreach (IUiObjectLocater locater in UiObjectLocaterCache.Instance.Locaters)
                {
                    if (locater is IUiDocumentLocater)
                    {
                        ArrayList arr = new ArrayList(this.SelectedItems.Count);
                        foreach (ListViewItem item in this.SelectedItems)
                        {
                            IUndertakingDescriptor riskAudit = (item.Tag as IUndertakingDescriptor);
                            IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument(riskAudit.Document.ID, null);
                            arr.Add(doc);
                        }
                        locater.Locate(arr);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged only, and the user sees no message.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void OpenDocument(Object[] args)
        {
            try
            {
                // Opens the document of each selected row in turn. An exception stops at that row,
                // so later rows are not opened.
                foreach (ListViewItem item in this.SelectedItems)
                {
                    IUndertakingDescriptor riskAudit = (item.Tag as IUndertakingDescriptor);
                    IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument(riskAudit.Document.ID, null);
                    DocumentOpenHelper.OpenDocument(doc);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void DeleteUndertaking(Object[] args)
        {
            // The localised confirmation text is given the singular case term. Answering No
            // cancels the whole delete.
            if (MessageBox.Show(Local.Instance.GetText(200136,new String[] { DomainManager.Instance.CaseSingular}), DomainManager.Instance.Domain,
                           MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            foreach (ListViewItem item in this.SelectedItems)
            {
                IUndertakingDescriptor undert = (item.Tag as IUndertakingDescriptor);
                // Only undertakings whose summary "Status" text equals the description of the
                // OutStanding enum value are deleted. The document is fetched through the master
                // session, deleted, and a DELETE notification is sent.
                if ((undert.SummaryAttributes.ContainsKey("Status") == true) && Convert.ToString(undert.SummaryAttributes["Status"]) ==
                    CMS.Util.EnumUtil.GetDescription(UndertakingStatus.OutStanding))
                {

                    IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(undert.Document.ID, null);
                    UndertakingHelper.DeleteDocument(doc);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                                    undert.ModelId,
                                    NotificationType.DELETE, undert));
                }
                else
                {
                    // The warning offers only OK, so it always returns OK. The loop therefore
                    // stops at the first selected row that is not outstanding, and rows after it
                    // are not processed.
                    DialogResult result = MessageBox.Show(Local.Instance.GetText(200193), DomainManager.Instance.Domain,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // if the result is OK, then return 
                    if (result == DialogResult.OK)
                        return;
                }
            }

        }

    }

}
