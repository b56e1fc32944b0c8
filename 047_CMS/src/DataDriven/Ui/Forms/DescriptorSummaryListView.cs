/*
 * Shows data-driven objects as rows in a grid list and lets the user open, create, delete or print
 * them from a right-click menu. Column headers come from the model's summary-display attributes,
 * with the name attribute first, and each row's Tag holds the IDDInfoDescriptor it shows. A
 * controller, set through SetController before the menu is used, handles the business side of
 * open, create and delete and calls back into OpenItem and CreateItem, which show a modal
 * DataDrivenForm, save through the session and raise a local notification. Row add, update and
 * delete are marshalled onto the UI thread with Invoke when called from another thread. Printing
 * writes the selected rows to a temporary Excel or PDF file, chosen by a configuration flag, and
 * opens it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aspose.Pdf;
using Aspose.Cells;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;
using CMS.Business.Doc;

namespace CMS.DataDriven.Ui.Forms
{
    /// <summary>
    /// The Form summary view for Forms defined by the Form Designer.
    /// </summary>
    public class DescriptorSummaryListView : BaseListView, IDescriptorSummaryView
    {

        /// <summary>
        /// Delegate for threaded operations on List with a row and its descriptor.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="oid"></param>
        private delegate void ThreadSafeRowOidListMethod(string[] row, IDDInfoDescriptor oid);

        /// <summary>
        /// Delegate for threaded operations on List without all of a rows fields.
        /// </summary>
        /// <param name="oid"></param>
        private delegate void ThreadSafeOidListMethod(IDDInfoDescriptor oid);

        /// <summary>
        /// Stays null until SetController is called, and the popup menu, the create, open, delete
        /// and print handlers, and the error messages all dereference it, so it must be set before
        /// the user can right-click.
        /// </summary>
        protected IDescriptorSummaryController _controller = null; /*!< Controller of this view. */

        /// <summary>
        /// Size of the form that is used to open items.
        /// </summary>
        protected System.Drawing.Size _formSize = new System.Drawing.Size(636, 450);

        /// <summary>
        /// Constructor.
        /// </summary>
        public DescriptorSummaryListView()
        {
            // Grid lines separate the summary cells.
            GridLines = true;

            // The context menu is built on mouse-up, and OnPopup ignores every button but the
            // right one.
            MouseUp += new MouseEventHandler(OnPopup);
        }

        /// <summary>
        /// Method to set the controller for this view.
        /// </summary>
        /// <param name="controller"></param>
        public void SetController(IDescriptorSummaryController controller)
        {
            // Replaces any earlier controller, and later menu actions go to the new one.
            _controller = controller;
        }

        /// <summary>
        /// Adds a new header column.
        /// </summary>
        /// <param name="headerName"></param>
        public void AddHeader(string headerName)
        {
            Columns.Add(headerName);
        }

        /// <summary>
        /// Builds the header row from the model and returns the attribute models whose values the
        /// other columns show, in column order after the name column. The attributes flagged with
        /// the summaryDisplay property are sorted by their position in model.AttributeModels. The
        /// name attribute's header is always added first. The returned list leaves out the name
        /// attribute and any attribute without a UiControl, so it matches headers 1 to n.
        /// ConstructRow takes this list to build each row.
        /// </summary>
        public virtual List<IDataDrivenAttributeModel> AddHeaders(IDataDrivenModel model)
        {
            List<IDataDrivenAttributeModel> attributeModelList = new List<IDataDrivenAttributeModel>();
            // Attributes are read from a fresh instance of the model, taken from DDMdlCache, and
            // filtered by the summaryDisplay property.
            List<IDataDrivenAttribute> attributeList = EntityUtil.GetAttributesByProperty("summaryDisplay", DDMdlCache.Instance.MakeInstance(model, true), string.Empty);
            // Keyed by the attribute's index in the model, so the values come out in the model's
            // declared order whatever order the lookup returned.
            SortedDictionary<int, IDataDrivenAttribute> dictionary = new SortedDictionary<int, IDataDrivenAttribute>();
            foreach (IDataDrivenAttribute attr in attributeList)
            {
                // SortedDictionary.Add throws on a duplicate key, so two attributes that map to
                // the same model index end the whole header build with an exception.
                dictionary.Add(model.AttributeModels.IndexOf(attr.Model), attr);
            }
            // From here on attributeList is in model order, for example indexes 4, 1 and 7 come
            // out as 1, 4 and 7.
            attributeList = dictionary.Values.ToList();

            // Name attributes, must be at start.
            IDataDrivenAttributeModel nameAttrModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, model, false);
            // The name header is added before any summary attribute, whether or not the name
            // attribute carries the summaryDisplay flag.
            AddHeader(nameAttrModel.Name);

            // Add the rest
            foreach (IDataDrivenAttribute attr in attributeList)
            {
                // Ignore Name attribute, we have already added it.
                if (String.Compare(attr.Model.Name, nameAttrModel.Name, true) == 0)
                {
                    // Compared without regard to case, so an attribute named "name" is also
                    // skipped when the name attribute is "Name".
                    continue;
                }

                // Must have widget to have a header
                if (attr.Model.UiControl == null)
                {
                    // An attribute with no UI control gets neither a header nor an entry in the
                    // returned list, which keeps the list and the headers in step.
                    continue;
                }

                // Add all the rest
                attributeModelList.Add(attr.Model);
                // The header text comes from GetNameOrTitle, but ConstructRow and the print
                // methods look values up by the model's Name.
                AddHeader(EntityUtil.GetNameOrTitle(attr.Model));
            }
            return attributeModelList;
        }

        /// <summary>
        /// Resize the columns based on column content
        /// </summary>
        public void ResizeColumns()
        {
            // Two passes. The first sizes each column to its longest cell, then the second sets
            // each width again from the header text.
            AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }
        /// <summary>
        /// Takes an array of strings and an object reference to construct a list item for display with the specified object.
        /// </summary>
        /// <param name="row">Array of strings to be placed as summary information.</param>
        /// <param name="sOid">Object to be associated with list item.</param>
        public void AddListItem(string[] row, IDDInfoDescriptor sOid)
        {
            // Invoke runs the add on the control's UI thread and blocks the caller until it is
            // done. A call already on that thread adds the item directly.
            if (InvokeRequired)
            {
                // Both arguments are boxed into an object array that Invoke passes to the
                // ThreadSafeRowOidListMethod delegate.
                this.Invoke(new ThreadSafeRowOidListMethod(_AddListItem), new object[] { row, sOid });
            }
            else
            {
                _AddListItem(row, sOid);
            }
        }

        /// <summary>
        /// Used for threaded operations ie Invoke.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="sOid"></param>
        private void _AddListItem(string[] row, IDDInfoDescriptor sOid)
        {
            // Each string in row becomes one column cell, with row[0] in the first column.
            ListViewItem lvi = new ListViewItem(row);
            // The descriptor is kept on the item so that update, delete, menu actions and printing
            // can find the object behind the row.
            lvi.Tag = sOid;
            Items.Add(lvi);
        }

        /// <summary>
        /// Method that takes an array of strings and an object reference to construct and update a specified a list item
        /// </summary>
        /// <param name="row">Array to replace the old summary items with.</param>
        /// <param name="sOid">Object for reference</param>
        public void UpdateListItem(string[] row, IDDInfoDescriptor sOid)
        {
            if (InvokeRequired)
            {
                // Same marshalling as AddListItem. The update is finished by the time Invoke
                // returns.
                this.Invoke(new ThreadSafeRowOidListMethod(_UpdateListItem), new object[] { row, sOid });
            }
            else
            {
                _UpdateListItem(row, sOid);
            }
        }

        /// <summary>
        /// Used for threaded operations ie Invoke.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="sOid"></param>
        private void _UpdateListItem(string[] row, IDDInfoDescriptor sOid)
        {                      
            // Finds the row by descriptor ID rather than by reference, so a fresh descriptor for
            // the same object still matches.
            foreach (ListViewItem item in this.Items)
            {
                // Every item's Tag must be an IDDInfoDescriptor: an item with a null or other Tag
                // makes this cast give null, and reading ID then throws.
                if ((item.Tag as IDDInfoDescriptor).ID == sOid.ID)
                {
                    ListViewItem.ListViewSubItemCollection subItems = item.SubItems;

                    // Overwrites only the first row.Length cells. A row longer than the item's
                    // cell count makes subItems[i] throw.
                    for (int i = 0; i < row.Length; ++i)
                    {
                        subItems[i].Text = row[i];
                    }

                    // The new descriptor replaces the old one, so later summary lookups, such as
                    // those in printing, see the updated values.
                    item.Tag = sOid;
                    // Only the first item with a matching ID is updated.
                    return;
                }
            }
        }

        /// <summary>
        /// Method that takes an object and removes the list item that contains a reference to it.
        /// </summary>
        /// <param name="sOid">Object to search to be removed.</param>
        public void DeleteListItem(IDDInfoDescriptor sOid)
        {
            if (InvokeRequired)
            {
                // The single descriptor argument is wrapped for the ThreadSafeOidListMethod
                // delegate and run on the UI thread.
                this.Invoke(new ThreadSafeOidListMethod(_DeleteListItem), new object[] { sOid });
            }
            else
            {
                _DeleteListItem(sOid);
            }
        }

        /// <summary>
        /// Used for threaded operations ie Invoke.
        /// </summary>
        /// <param name="sOid"></param>
        private void _DeleteListItem(IDDInfoDescriptor sOid)
        {           
            // Matches by ID, the same way _UpdateListItem does.
            foreach (ListViewItem item in this.Items)
            {
                if ((item.Tag as IDDInfoDescriptor).ID == sOid.ID)
                {
                    this.Items.Remove(item);
                    // Returning right after Remove ends the enumeration. It also means only the
                    // first item with this ID is removed.
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the cell texts for one descriptor from the list AddHeaders returned. Entry i
        /// holds the summary value stored under aModelList[i].Name. The array has one more slot
        /// than the list, and that slot is not filled here. An attribute missing from
        /// SummaryAttributes leaves its slot null.
        /// </summary>
        public virtual string[] ConstructRow(IDDInfoDescriptor sOid, List<IDataDrivenAttributeModel> aModelList)
        {
            string[] row = new string[aModelList.Count + 1];

            int row_index = 0;

            while (row_index < aModelList.Count)
            {
                if (sOid.SummaryAttributes.ContainsKey(aModelList[row_index].Name))
                {

                    // Convert.ToString turns the stored object into text using the current
                    // culture.
                    string summaryValue = Convert.ToString(sOid.SummaryAttributes[aModelList[row_index].Name]);
                    // A value whose text equals DateTimeUtil.MIN_VALUE stands for an unset date
                    // and shows as an empty cell instead.
                    if (summaryValue != DateTimeUtil.MIN_VALUE.ToString())
                    {                        
                        row[row_index] = summaryValue;
                    }
                    else
                    {
                        row[row_index] = string.Empty;
                    }

                }
                // next row
                row_index++;
            }

            return row;

        }

        #region IDescriptorSummaryView Members

        /// <summary>
        /// Maps the message type to a message box icon. INFO uses Asterisk, WARNING uses
        /// Exclamation and ERROR uses Error, and any other value keeps the Asterisk default. The
        /// domain name is the caption.
        /// </summary>
        public void DisplayMessage(string message, DDViewMessageType messageType)
        {
            MessageBoxIcon msgIcon = MessageBoxIcon.Asterisk;
            switch (messageType)
            {
                case DDViewMessageType.INFO:
                    msgIcon = MessageBoxIcon.Asterisk;
                    break;
                case DDViewMessageType.WARNING:
                    msgIcon = MessageBoxIcon.Exclamation;
                    break;
                case DDViewMessageType.ERROR:
                    msgIcon = MessageBoxIcon.Error;
                    break;
            }
            MessageBox.Show(message, DomainManager.Instance.Domain,
                MessageBoxButtons.OK, msgIcon);
        }

        #endregion

        /// <summary>
        /// Builds and shows the context menu on a right mouse-up. Open and Delete appear only when
        /// exactly one descriptor row is selected. Create always appears. The access control
        /// command is added only for a logged-on Administrator whose selected descriptor has an
        /// access control list and a model known to DDMdlCache. Print appears when at least one row
        /// is selected and the first selected row carries a descriptor. Any exception is logged and
        /// the menu is not shown.
        /// </summary>
        protected virtual void OnPopup(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                bool isItemSelected = false;

                // A multi-selection, or a row whose Tag is not a descriptor, hides the actions
                // that work on one item.
                if (SelectedItems.Count == 1 && SelectedItems[0].Tag is IDDInfoDescriptor)
                {
                    isItemSelected = true;
                }

                PopupMenu popup = new PopupMenu();

                if (isItemSelected)
                {
                    popup.MenuCommands.Add(new DelegateMenuItem($"Open {_controller.Model.ModelName}...",
                                                    new OnMenuClick(OnOpenItem),
                                                    new object[] { SelectedItems[0].Tag as IDDInfoDescriptor }));

                    popup.MenuCommands.Add(new SeparatorMenuCommand());
                }

                popup.MenuCommands.Add(new DelegateMenuItem($"Create {_controller.Model.ModelName}...",
                                                             new OnMenuClick(OnCreateItem),
                                                             new object[0]));

                if (isItemSelected)
                {
                    popup.MenuCommands.Add(new DelegateMenuItem("Delete " + _controller.Model.ModelName,
                                                                new OnMenuClick(OnDeleteItem),
                                                                new object[] { SelectedItems[0].Tag as IDDInfoDescriptor }));
                    // The model lookup uses the descriptor's own ModelId, so the check follows the
                    // row's model rather than the controller's.
                    var descriptor = SelectedItems[0].Tag as IDDInfoDescriptor;
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(descriptor.ModelId);
                    if (model != null && Authentication.Instance.LoggedOnUser.HasRole("Administrator") && descriptor.AccessControlList != null)
                        popup.MenuCommands.Add(new Security.Ui.Forms.DDObjectAccessControlListMenuCommand(descriptor));
                }

                if (SelectedItems.Count > 0 && SelectedItems[0].Tag is IDDInfoDescriptor)
                {
                    popup.MenuCommands.Add(new SeparatorMenuCommand());

                    popup.MenuCommands.Add(new DelegateMenuItem("Print...", new OnMenuClick(PrintSummaryList), 
                                                                new object[] { SelectedItems, _controller.Model}));
                }

                // Show the menu
                popup.TrackPopup(this, this.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
               
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected void OnCreateItem(object[] args)
        {
            try
            {
                // The controller is expected to prepare the new object and call back into
                // CreateItem. A failure anywhere in that chain ends up here as an error message.
                _controller.OnCreateItem();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("Failed to create the " + _controller.Model.ModelName + ".", "Create - " + DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows a modal form for the new object. Cancelling returns false and saves nothing. On OK
        /// the object is created through the session and a local CREATE notification is raised.
        /// Returns true only when both steps finish. Any exception is logged, reported to the user
        /// and turned into false.
        /// </summary>
        public bool CreateItem(IDataDrivenInfo ddObj)
        {
            try
            {
                DataDrivenForm ddForm = new DataDrivenForm();
                ddForm.DataDrivenInfo = ddObj;
                ddForm.StartPosition = FormStartPosition.CenterParent;
                // The form's start position and size are set before ShowDialog, and the form only
                // appears once ShowDialog is called.
                ddForm.BringToFront();
                ddForm.ClientSize = _formSize;
                ddForm.WindowState = FormWindowState.Normal;

                if (ddForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // Create
                ddObj = ddForm.DataDrivenInfo;
                // Passed by ref so the session can give back the object as stored, and the
                // notification below is built from that result.
                EntityUtil.Instance.Session.Create(ref ddObj);

                // notify local side
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ddObj.ModelId, NotificationType.CREATE,
                                                                new DataDrivenInfoDescriptor(ddObj)));
                // The notification goes out only after Create returns, so listeners never hear
                // about an object that failed to save.
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("Failed to create the " + _controller.Model.ModelName + ".", "Create - " + DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        protected void OnOpenItem(object[] args)
        {
            if ((args != null) && (args.Length != 1) && !(args[0] is IDDInfoDescriptor))
            {
                return;
            }
            // The controller is expected to load the full object and call back into OpenItem.
            IDDInfoDescriptor oid = args[0] as IDDInfoDescriptor;
            _controller.OnOpenItem(oid);
        }

        /// <summary>
        /// Works the same way as CreateItem, but calls Session.Update and raises an UPDATE
        /// notification. Returns false when the user cancels or when showing or saving fails, and
        /// in the failure case also logs and reports the error. Virtual, so a subclass can open
        /// items in another way.
        /// </summary>
        public virtual bool OpenItem(IDataDrivenInfo ddObject)
        {
            try
            {
                DataDrivenForm ddForm = new DataDrivenForm();
                ddForm.DataDrivenInfo = ddObject;
                ddForm.StartPosition = FormStartPosition.CenterParent;
                ddForm.BringToFront();
                ddForm.ClientSize = _formSize;
                ddForm.WindowState = FormWindowState.Normal;

                if (ddForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // Update
                ddObject = ddForm.DataDrivenInfo;
                EntityUtil.Instance.Session.Update(ref ddObject);

                // notify local side
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ddObject.ModelId, NotificationType.UPDATE,
                                                                new DataDrivenInfoDescriptor(ddObject)));
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("Failed to open the " + _controller.Model.ModelName + ".", DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Method that takes an IDDInfoDescriptor and removes the items in the view that match.
        /// </summary>
        /// <param name="oid">oid to match</param>
        public void RemoveListItem(IDDInfoDescriptor oid)
        {
            foreach (ListViewItem item in Items)
            {
                // Matches by reference, so only the exact descriptor instance stored in the Tag is
                // removed, unlike DeleteListItem's ID match. Unlike DeleteListItem this method is
                // not marshalled.
                if (item.Tag == oid)
                    Items.Remove(item);
            }
        }

        public void ClearItems()
        {
            // Removes every row. The column headers stay in place.
            Items.Clear();
        }

        /// <summary>
        /// Writes the selected rows to a landscape PDF with two tables. The first holds the model
        /// name, the generation date and the user. The second holds a header row of column names,
        /// leaving out a column whose text equals the NAME role, and one row for each selected
        /// item. The file is saved under a temporary name and opened. Errors are logged and nothing
        /// is opened.
        /// </summary>
        private void PrintAsPdf(ListView.SelectedListViewItemCollection listViewItemCollection, IDataDrivenModel ddModel)
        {
            try
            {
                Aspose.Pdf.Document aspDocument = new Aspose.Pdf.Document();
                aspDocument.PageInfo.IsLandscape = true;
                Aspose.Pdf.Page aspPage = aspDocument.Pages.Add();
                // All four page margins take the same shared border margin from
                // AsposeReportingHelper.
                aspPage.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                aspPage.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                aspPage.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                aspPage.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;
                // "$p" and "$P" are page placeholders that Aspose fills in with the current page
                // and the page count.
                TextStamp stp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                stp.TopMargin = 12;
                stp.LeftMargin = 300;
                aspPage.AddStamp(stp);
                // add Summary parameter details
                Aspose.Pdf.Table aspTable = new Aspose.Pdf.Table();
                // 165 + 495 = 660 points, the same total width shared out among the list table's
                // columns.
                aspTable.ColumnWidths = "165 495";
                AsposeTableHelper.SetDefaultCellSettings(aspTable);
                aspPage.Paragraphs.Add(aspTable);
                // add the heading
                Aspose.Pdf.Row aspRow = new Aspose.Pdf.Row();
                aspTable.Rows.Add(aspRow);
                Aspose.Pdf.Cell aspCell = aspRow.Cells.Add(ddModel.ModelName, AsposeReportingHelper.Instance.CaptionText);
                aspCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                // An empty second cell fills the heading row across both columns of the table.
                aspCell = aspRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
                // add footer
                DateTime dateTime = DateTimeUtil.CurrentLocalTime;
                // Two rows of label and value. The date row joins the sortable date and the local
                // time with " : ".
                string[,] footerData =
                    {   {"Report generation date", 
                                            dateTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateWithWords_Sortable)) 
                                            + " : "
                                            + dateTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.Time_Local)) 
                        },
                        {"User", Authentication.Instance.LoggedOnUser.FriendlyName}                          
                    };
                // GetLength(0) is the number of footer rows, here 2, and each row fills both
                // columns.
                for (int i = 0; i < footerData.GetLength(0); i++)
                {
                    Aspose.Pdf.Row phRow = new Aspose.Pdf.Row();
                    aspTable.Rows.Add(phRow);
                    phRow.Cells.Add(footerData[i, 0], AsposeReportingHelper.Instance.CellText);
                    phRow.Cells.Add(footerData[i, 1], AsposeReportingHelper.Instance.CellText);
                }
                // create list table
                Aspose.Pdf.Table listTable = new Aspose.Pdf.Table();
                aspPage.Paragraphs.Add(listTable);
                listTable.Margin.Top = 5;
                AsposeTableHelper.SetDefaultCellSettings(listTable);
                // build header row
                Aspose.Pdf.Row listRow = listTable.Rows.Add();
                // Column headers are read from the ListView that owns the first selected item, so
                // the selection must not be empty.
                ListViewItem initItem = listViewItemCollection[0];
                int subItemCount = initItem.ListView.Columns.Count;
                int colCount = 0;
                // Sized to the full column count, so each skipped NAME column leaves one trailing
                // entry unset.
                string[] colArray = new string[subItemCount];
                foreach (ColumnHeader item in initItem.ListView.Columns)
                {
                    // Compared with exact case, unlike the check in AddHeaders.
                    if (item.Text == KnownEntityAttributeRoles.NAME)
                        continue;
                    else
                        colArray[colCount++] = item.Text;
                }
                colCount = 0;

                foreach (string colName in colArray)
                {
                    Aspose.Pdf.Cell lvCell = listRow.Cells.Add(colName, AsposeReportingHelper.Instance.HeaderText);
                    lvCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                    // Each pass appends one width to ColumnWidths. Each header gets an equal
                    // share of 660 points, for example 5 columns give 132 each.
                    listTable.ColumnWidths = (colCount++ == 0 ? string.Empty : listTable.ColumnWidths + " ") + (660 / colArray.Length).ToString();
                }
                // scroll through selected items
                foreach (ListViewItem lvItem in listViewItemCollection)
                {
                    // Null entries in the collection are skipped and get no row.
                    if (lvItem == null)
                        continue;

                    Aspose.Pdf.Row itemRow = listTable.Rows.Add();
                    // Every printed row must carry a descriptor, because its summary values are
                    // read by column header text.
                    IDDInfoDescriptor itemOid = lvItem.Tag as IDDInfoDescriptor;
                    // scroll through subitems
                    for (int i = 0; i < colArray.Length; i++)
                    {
                        // A row cell holds the descriptor's summary value under the column's
                        // header text. A missing key gets an empty cell, so later values stay
                        // under their headers.
                        if (itemOid.SummaryAttributes.ContainsKey(colArray[i]))
                        {
                            string summaryValue = Convert.ToString(itemOid.SummaryAttributes[colArray[i]]);
                            if (summaryValue != DateTimeUtil.MIN_VALUE.ToString())
                            {
                                itemRow.Cells.Add(summaryValue, AsposeReportingHelper.Instance.CellText);
                            }
                            else
                            {
                                itemRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
                            }
                        }
                        else
                        {
                            itemRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
                        }
                    }
                }

                // save the doc
                string tempFilename = FileSystemLayer.GetTempDocumentName(".pdf");
                aspDocument.Save(tempFilename);

                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            System.Reflection.MethodBase.GetCurrentMethod().Name + " - " +
                                            "Created temp file '" + tempFilename + "'");
                //open the doc
                CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(tempFilename);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes the selected rows to a worksheet and saves it as a temporary .xls file. Rows 0
        /// and 1 hold the generation date and the user. Row 2 holds the column headers from column
        /// 1 on, leaving out a column whose text equals the NAME role. From row 3 there is one row
        /// for each selected item. Errors are logged and nothing is opened.
        /// </summary>
        private void PrintAsExcel(ListView.SelectedListViewItemCollection listViewItemCollection, IDataDrivenModel ddModel)
        {
            try
            {
                Aspose.Cells.Workbook aspWorkbook = new Aspose.Cells.Workbook();
                Aspose.Cells.Worksheet aspWorksheet = aspWorkbook.Worksheets[0];
                Aspose.Cells.Cell aspCell = aspWorksheet.Cells[0, 0];
                // style1 is set up here, but no cell in this method is given it.
                var style1 = aspCell.GetStyle();
                style1.BackgroundColor = System.Drawing.Color.Gray;
                style1.ForegroundColor = System.Drawing.Color.White;
                style1.Font.IsBold = true;
                style1.Font.Size = 12;
                // add footer
                DateTime dateTime = DateTimeUtil.CurrentLocalTime;
                string[] footerData =
                    {   "Report generation date", 
                            dateTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateWithWords_Sortable)) 
                            + " : "
                            + dateTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.Time_Local)),
                        "User", Authentication.Instance.LoggedOnUser.FriendlyName                   
                    };
                // Turns the flat pair index into a row number. For i = 0 the row is 0 - 0 = 0, and
                // for i = 2 the row is 2 - 1 = 1, so the label and value pairs land on rows 0 and
                // 1.
                int colCount_f = 0;
                // Steps through the pairs two at a time. With 4 entries the loop runs for i = 0
                // and i = 2.
                for (int i = 0; i < footerData.Length - 1; i = i + 2)
                {
                    aspCell = aspWorksheet.Cells[i - colCount_f, 0];
                    aspCell.PutValue(footerData[i]);
                    aspCell = aspWorksheet.Cells[i - colCount_f, 1];
                    aspCell.PutValue(footerData[i + 1]);
                    colCount_f++;
                }
                // build header row
                ListViewItem initItem = listViewItemCollection[0];
                int subItemCount = initItem.ListView.Columns.Count;
                int colCount = 0;
                string[] colArray = new string[subItemCount];
                foreach (ColumnHeader item in initItem.ListView.Columns)
                {
                    if (item.Text == KnownEntityAttributeRoles.NAME)
                        continue;
                    else
                    {
                        colArray[colCount++] = item.Text;
                        // colCount has already been incremented, so the first header lands in
                        // column 1, which matches the i + 1 used for the data cells.
                        aspCell = aspWorksheet.Cells[2, colCount];
                        aspCell.PutValue(item.Text);
                    }
                }
                // From here on colCount holds the worksheet row. It starts at 3, below the two
                // footer rows and the header row.
                colCount = 3; //offset for rows

                foreach (ListViewItem lvItem in listViewItemCollection)
                {
                    // Null entries are skipped without using up a worksheet row.
                    if (lvItem == null)
                        continue;

                    IDDInfoDescriptor itemOid = lvItem.Tag as IDDInfoDescriptor;
                    // scroll through subitems
                    for (int i = 0; i < colArray.Length; i++)
                    {
                        if (itemOid.SummaryAttributes.ContainsKey(colArray[i]))
                        {
                            // The same MIN_VALUE check as in ConstructRow turns an unset date into
                            // an empty cell.
                            string summaryValue = Convert.ToString(itemOid.SummaryAttributes[colArray[i]]);
                            if (summaryValue != DateTimeUtil.MIN_VALUE.ToString())
                            {
                                // A missing summary key leaves the cell blank. As in the PDF
                                // output, later values do not shift, because the column index
                                // comes from i.
                                aspCell = aspWorksheet.Cells[colCount, i + 1];
                                aspCell.PutValue(summaryValue);
                            }
                            else
                            {
                                aspCell = aspWorksheet.Cells[colCount, i + 1];
                                aspCell.PutValue(string.Empty);
                            }
                        }
                    }
                    // Advances to the next worksheet row once all of an item's columns are
                    // written.
                    colCount++;
                }
                // save the doc
                string tempFilename = FileSystemLayer.GetTempDocumentName(".xls");
                // Column widths are fitted to the content before saving.
                aspWorksheet.AutoFitColumns();
                aspWorkbook.Save(tempFilename);
                
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            System.Reflection.MethodBase.GetCurrentMethod().Name + " - " +
                                            "Created temp file '" + tempFilename + "'");
                //open the doc
                CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(tempFilename );
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }

        /// <summary>
        /// Checks the two arguments the Print menu item passes, the selected items and the model.
        /// Then it picks Excel or PDF output from the "cms.risk.print.excel" setting, which
        /// defaults to Excel when not set. Failures inside the chosen writer are logged there.
        /// </summary>
        protected void PrintSummaryList(object[] args)
        {
            if (args == null || args.Length != 2 || !(args[0] is ListView.SelectedListViewItemCollection) || !(args[1] is IDataDrivenModel))
            {
                // This check is outside the try, so bad arguments throw out to the menu's caller
                // instead of being logged here.
                throw new ArgumentException();
            }


            try
            {
                ListView.SelectedListViewItemCollection lvCollection = args[0] as ListView.SelectedListViewItemCollection;
                IDataDrivenModel ddModel = args[1] as IDataDrivenModel;

                // The second argument, true, is the value used when the setting is absent.
                bool bPrintAsExcel = CMSConfigurationSettings.GetConfigBoolean("cms.risk.print.excel", true);

                if (bPrintAsExcel)
                {
                    PrintAsExcel(lvCollection, ddModel);
                }
                else
                {
                    PrintAsPdf(lvCollection, ddModel);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }

        /// <summary>
        /// Asks for confirmation first, with No as the default button, then hands the descriptor to
        /// the controller. A false result from the controller is reported to the user. Removing the
        /// row is left to the controller.
        /// </summary>
        protected void OnDeleteItem(object[] args)
        {
            if ((args != null) && (args.Length != 1) && !(args[0] is IDDInfoDescriptor))
            {
                return;
            }

            if (MessageBox.Show(string.Format("Are you sure you want to delete this {0}?", _controller.Model.ModelName),
                               DomainManager.Instance.Domain, MessageBoxButtons.YesNo,
                               MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                // do nothing
                return;
            }

            IDDInfoDescriptor oid = args[0] as IDDInfoDescriptor;
            // The controller reports failure with its return value rather than by throwing, so the
            // error box here covers that case only.
            if (!_controller.OnDeleteItem(oid))
            {
                MessageBox.Show("Failed to delete the " + _controller.Model.ModelName + ".", DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
