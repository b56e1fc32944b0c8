/*
 * Shows workflow tracking records in a sortable list and offers a right-click export of the shown
 * rows to a PDF report. Assigning Records rebuilds the list from scratch. It keeps user records
 * and adds activity records only when ShowActivityRecords is true, and each row's Tag holds its
 * record. The popup hands the list and the current Instance to PrintPreviewMenuCommand, which
 * reads the records back from the tags. AuditListViewItemComparer also reads the tags and orders
 * rows by event date, then event order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Workflow.Designer;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;

namespace CMS.Ui.Workflow.Forms
{
	public class WorkflowInstanceAuditLogControl : UserControl
	{
		private CMS.Ui.Forms.BaseListView instanceAuditListView;
		private System.Windows.Forms.ColumnHeader activityColumn;
		private System.Windows.Forms.ColumnHeader ownerHeader;
		private System.Windows.Forms.ColumnHeader dateHeader;
		private System.Windows.Forms.ColumnHeader actionHeader;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Read only when Records is assigned. Changing it later does not refilter rows already in
		/// the list.
		/// </summary>
		private bool showActivityRecords = false;
		/// <summary>
		/// The instance whose records are shown. It is passed to the print command to name the
		/// report.
		/// </summary>
		private WorkflowInstanceInfo wiInfo = null;

		public bool ShowActivityRecords
		{
			get
			{
				return this.showActivityRecords;
			}
			set
			{
				this.showActivityRecords = value;
			}
		}

		public WorkflowInstanceInfo Instance
		{
			get
			{
				return this.wiInfo;
			}
			set
			{
				this.wiInfo = value;
			}
		}

		/// <summary>
		/// Write-only. Clears the list and adds one row per kept record, in the columns Action,
		/// Activity, User and Date. Example: with ShowActivityRecords false, three user records and
		/// five activity records give three rows. A null list throws when it is enumerated.
		/// </summary>
		public List<IActivityTrackingRecord> Records
		{
			set
			{
				this.instanceAuditListView.Items.Clear();
				foreach (IActivityTrackingRecord record in value)
				{
					if (!record.UserRecord && !showActivityRecords)
						continue;

					ListViewItem item = new ListViewItem(
						new string[] 
						{
							record.Action,
							record.DisplayName,
							BusinessAdapter.Instance.User.GetUserByID(record.UserId).FriendlyName,
							DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(record.EventDate), false)});
					// Tag keeps the record so the comparer and the print command can read it back.
					item.Tag = record;
					item.ImageIndex = CMSImageList.Instance.ShowHistory;
					this.instanceAuditListView.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Exposes the list so the hosting form can load and save its column preferences.
		/// </summary>
		public BaseListView InnerListView
		{
			get
			{
                return this.instanceAuditListView;
			}
		}
		
		#region Constructor
		public WorkflowInstanceAuditLogControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			this.instanceAuditListView.AllowColumnReorder = true;
			this.instanceAuditListView.UseColumnMenuCommands = true;
			this.instanceAuditListView.SmallImageList = CMSImageList.Instance.Icons;
			this.instanceAuditListView.MouseUp += new MouseEventHandler(this.OnPopup);
			this.instanceAuditListView.CustomListItemComparer = new AuditListViewItemComparer();
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Shows a popup with a single Print/Export command when the right button is released.
		/// Other buttons are ignored.
		/// </summary>
		private void OnPopup(Object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			this.instanceAuditListView.MenuCommandsDisplayed = true;
			PopupMenu pm = new PopupMenu();
			pm.MenuCommands.Add(new PrintPreviewMenuCommand(this.instanceAuditListView, this.wiInfo));
			pm.TrackPopup(this.instanceAuditListView,
				this.instanceAuditListView.PointToScreen(new Point(e.X, e.Y)));
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.instanceAuditListView = new CMS.Ui.Forms.BaseListView();
			this.actionHeader = new System.Windows.Forms.ColumnHeader();
			this.activityColumn = new System.Windows.Forms.ColumnHeader();
			this.ownerHeader = new System.Windows.Forms.ColumnHeader();
			this.dateHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// instanceAuditListView
			// 
			this.instanceAuditListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.actionHeader,
																									 this.activityColumn,
																									 this.ownerHeader,
																									 this.dateHeader});
			this.instanceAuditListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.instanceAuditListView.FullRowSelect = true;
			this.instanceAuditListView.GridLines = true;
			this.instanceAuditListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.instanceAuditListView.HideSelection = false;
			this.instanceAuditListView.Location = new System.Drawing.Point(0, 0);
			this.instanceAuditListView.Name = "instanceAuditListView";
			this.instanceAuditListView.Size = new System.Drawing.Size(539, 209);
			this.instanceAuditListView.TabIndex = 6;
			this.instanceAuditListView.UseCompatibleStateImageBehavior = false;
			this.instanceAuditListView.View = System.Windows.Forms.View.Details;
			// 
			// actionHeader
			// 
			this.actionHeader.Text = "Action";
			this.actionHeader.Name = "Action";
			this.actionHeader.Width = 304;
			// 
			// activityColumn
			// 
			this.activityColumn.Text = "Activity";
			this.activityColumn.Name = "Activity";
			this.activityColumn.Width = 166;
			// 
			// ownerHeader
			// 
			this.ownerHeader.Text = "User";
			this.ownerHeader.Name = "Owner";
			this.ownerHeader.Width = 103;
			// 
			// dateHeader
			// 
			this.dateHeader.Text = "Date";
			this.dateHeader.Name = "Date";
			this.dateHeader.Width = 106;
			// 
			// WorkflowInstanceAuditLogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.instanceAuditListView);
			this.Name = "WorkflowInstanceAuditLogControl";
			this.Size = new System.Drawing.Size(539, 209);
			this.ResumeLayout(false);
		}
		#endregion
	}

	#region Menu Commands
	/// <summary>
	/// Menu command that renders the rows currently in the list into a landscape PDF and opens it.
	/// It keeps references to the list and instance from construction, so the report reflects the
	/// list's contents at click time.
	/// </summary>
	internal class PrintPreviewMenuCommand : CMSMenuCommand
	{
		private BaseListView instanceListView = null;
		private WorkflowInstanceInfo wiInfo = null;

		public PrintPreviewMenuCommand(BaseListView instanceListView, WorkflowInstanceInfo wiInfo) : base()
		{
			this.Text = "Print/Export...";
			this.ImageIndex = CMSImageList.Instance.Print;
			this.instanceListView = instanceListView;
			this.wiInfo = wiInfo;
		}

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // An empty list shows a message and produces no file.
            if (instanceListView.Items.Count == 0)
            {
                MessageBox.Show("There are currently no Audit Logs in the view to be printed.",
                                CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            #region Fast PDF generation using Aspose.PDF
            Aspose.Pdf.Document workbook = new Aspose.Pdf.Document();
            
            workbook.PageInfo.IsLandscape = true;
            Aspose.Pdf.Page pdfPage = workbook.Pages.Add();
            pdfPage.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            pdfPage.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            pdfPage.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            pdfPage.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;
            // Aspose replaces $p and $P with the current page number and the total page count.
            Aspose.Pdf.TextStamp heading = new Aspose.Pdf.TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            heading.TopMargin = 12;
            heading.LeftMargin = 300;
            
            pdfPage.AddStamp(heading);
            Aspose.Pdf.Table table = new Aspose.Pdf.Table();
            // Header table with two columns, label and value, widths 165 and 495.
            table.ColumnWidths = "165 495";
            AsposeTableHelper.SetDefaultCellSettings(table);
            pdfPage.Paragraphs.Add(table);
            Aspose.Pdf.Row headerRow = new Aspose.Pdf.Row();
            table.Rows.Add(headerRow);
            //// create heading cell
            Aspose.Pdf.Cell headerCell = headerRow.Cells.Add("Workflow Instance Audit Logs", AsposeReportingHelper.Instance.CaptionText);
            headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            // The empty second cell pads the caption row to the table's two columns.
            headerCell = headerRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
            // Label and value pairs for the report header. The source object name and the instance
            // name identify the workflow.
            string[][] headerItems = new string[][]
                                         {
                                               new string[]
                                                 {
                                                   "Report generation date:",
                                                   DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.NotationAuShortDate)) + " : "
                                                       + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.StandardTime))
                                                 },
                                                new string[]
                                                 {                                                     
                                                     "User:",
                                                     Authentication.Instance.LoggedOnUser.FriendlyName
                                                 },       
                                                 new string[]
                                                 {
                                                     "Report For:",
                                                     string.Format("{0} - {1}", this.wiInfo.SourceObject.Name, this.wiInfo.Name)
                                                 }
                                         };
            foreach (string[] headerItem in headerItems)
            {
                Aspose.Pdf.Row row = new Aspose.Pdf.Row();
                table.Rows.Add(row);
                row.Cells.Add(headerItem[0], AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(headerItem[1], AsposeReportingHelper.Instance.CellText);
            }
            // create content cell region
            Aspose.Pdf.Table contentCell = new Aspose.Pdf.Table();
            pdfPage.Paragraphs.Add(contentCell);
            contentCell.Margin.Top = 5;
            contentCell.ColumnWidths = "100 260 100 160";
            AsposeTableHelper.SetDefaultCellSettings(contentCell);
            //// cell heading
            Aspose.Pdf.Row cellHeading = contentCell.Rows.Add();
            //Set Column headings
            string[] columns = new string[]
                                           {
                                                  "Date",
                                                  "Action",
                                                  "Owner",
                                                  "Activity"
                                           };
            foreach (string column in columns)
            {
                Aspose.Pdf.Cell cell = cellHeading.Cells.Add(column, AsposeReportingHelper.Instance.HeaderText);
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            // Rows follow the list's current order and filtering, so the report matches what is on
            // screen. Rows without a record in Tag are skipped.
            foreach (ListViewItem item in this.instanceListView.Items)
            {
                IActivityTrackingRecord record = item.Tag as IActivityTrackingRecord;
                if (record == null)
                    continue;

                Color fcolor = Color.White;
                Color bcolor = Color.Black;

                // Create new cell row
                Aspose.Pdf.Row row = contentCell.Rows.Add();
                row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(record.EventDate), false), AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(record.Action, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(BusinessAdapter.Instance.User.GetUserByID(record.UserId).FriendlyName, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(record.DisplayName, AsposeReportingHelper.Instance.CellText);
            }            
            // Save report    
            string fileToSave = FileSystemLayer.GetTempDocumentName(
                "Audit Log Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.NotationAuShortDate)), ".pdf");
            workbook.Save(fileToSave);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "."
                + MethodBase.GetCurrentMethod().Name + " - Created temp file '"
                + fileToSave + "'");
            #endregion
            // show report preview
            DocumentOpenHelper.OpenDocument(fileToSave);
            Cursor.Current = Cursors.Default;
        }
	}
	#endregion
	
	#region ListView Comparers
	/// <summary>
	/// Sorter that ignores the clicked column and orders rows by record time. It defaults to
	/// descending, so the newest rows come first.
	/// </summary>
	internal class AuditListViewItemComparer : IListViewItemSorter, IComparer
	{
		private SortOrder sortOrder = SortOrder.Descending;

		/// <summary>
		/// Always reports column 0 and discards assignments. Compare never reads it.
		/// </summary>
		public int Column
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public SortOrder Order
		{
			get
			{
				return this.sortOrder;
			}
			set
			{
				this.sortOrder = value;
			}
		}

		/// <summary>
		/// Compares by EventDate, then by EventOrder to break ties between records with the same
		/// timestamp. Rows without a record compare equal. Example: x at 10:00 and y at 10:05 gives
		/// -1, which descending order flips to 1, so y comes first.
		/// </summary>
		public int Compare(object x, object y)
		{
			IActivityTrackingRecord rx = (x as ListViewItem).Tag as IActivityTrackingRecord;
			IActivityTrackingRecord ry = (y as ListViewItem).Tag as IActivityTrackingRecord;

			if ((rx == null) || (ry == null))
				return 0;

			int result = rx.EventDate.CompareTo(ry.EventDate);
			if (result == 0)
				result = rx.EventOrder.CompareTo(ry.EventOrder);
			// Multiplying by -1 reverses the order for Descending. Ascending and None keep the
			// natural order.
			return (this.sortOrder != SortOrder.Descending ? result : (result *= -1));
		}
	}
	#endregion
}
