/*
 * Menu command that renders every call log held by a list view control into a landscape PDF report
 * with Aspose.Pdf, saves it under a temporary name and opens it. OnClick stops with an information
 * box if the view is empty. Otherwise it sets up a page with a page-number stamp and adds a
 * two-column caption table holding the generation date and user. It then adds a nine-column table
 * with one row per call log. The wait cursor is restored only after the document has been opened.
 */
using System;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Util;

using Aspose.Pdf;

using CMS.Ui.Reporting;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
  public class PrintAllCallLogsMenuCommand : Ui.MenuCommands.CMSMenuCommand
  {

    private CallLogListViewControl callLogControl = null;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="callLogControl">Call log list view control</param>
    public PrintAllCallLogsMenuCommand( CallLogListViewControl callLogControl )
    {
      this.Text = "All Call Logs";
      this.ImageIndex = Images.CMSImageList.Instance.Print;
      this.callLogControl = callLogControl;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      if (callLogControl.CallLogs.Length == 0)
      {
        System.Windows.Forms.MessageBox.Show("There are currently no Call Logs in the view to be printed.",
                                              DomainManager.Instance.Domain,
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Information);
        return;
      }

      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document();
			// Setting Landscape orientation.
			pdfDoc.PageInfo.IsLandscape = true;
			//Setting Left / Right Constraits for Landscape orientation.
			pdfDoc.PageInfo.Margin.Left = 50;
			pdfDoc.PageInfo.Margin.Right = 50;


			// One page is created explicitly, and both tables go into its paragraphs.
			Page docPage = pdfDoc.Pages.Add();

      // Set the page margins.
      docPage.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
      docPage.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
      docPage.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
      docPage.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

      docPage.PageInfo = new PageInfo { IsLandscape = true };

      // Set the page number stamp.
      TextStamp textStamp1 = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
      // Aspose replaces $p in a text stamp with the current page number and $P with the total page
      // count; these margins place the stamp 12 units down and 300 across.
      textStamp1.TopMargin = 12;
      textStamp1.LeftMargin = 300;
      docPage.AddStamp(textStamp1);



      Table header = new Table();
      // Two columns of 225 and 505 add up to 730, the same total width as the nine data columns
      // below.
      header.ColumnWidths = "225 505";
      AsposeTableHelper.SetDefaultCellSettings( header );

			docPage.Paragraphs.Add( header );

      Row headerRow = new Row();
			header.Rows.Add( headerRow );
      // First caption row: a "Call Logs" cell shaded with the border colour, then an empty second
      // cell to fill the right-hand column.
      Cell headerCell = headerRow.Cells.Add("Call Logs", AsposeReportingHelper.Instance.CaptionText);
      headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			headerCell = headerRow.Cells.Add(String.Empty, AsposeReportingHelper.Instance.CaptionText);

      // Each inner array is one label/value row of the caption table; index 0 fills the left
      // column and index 1 the right.
      string[][] message =
			{
				new [] { "Report generation date", String.Concat( DateTime.Now.ToString( DateTimeUtil.GetCustomFormat( CMSDateTimePattern.FullDate ) ), " : ",
                                                          DateTime.Now.ToString( DateTimeUtil.GetCustomFormat( CMSDateTimePattern.ShortTimePattern ) ) ) },
				new [] { "User",   callLogControl.CurrentUser.FriendlyName }
			};

			foreach ( string[] rowData in message )
			{
				Row row = new Row();
				header.Rows.Add( row );
				row.Cells.Add( rowData[ 0 ], AsposeReportingHelper.Instance.CellText );
				row.Cells.Add( rowData[ 1 ], AsposeReportingHelper.Instance.CellText );
			}


			Table table = new Table();
			docPage.Paragraphs.Add( table );

			table.Margin.Top = 5;
			// The widths 60+60+120+60+140+60+60+60+110 sum to 730. The nine widths match the nine
			// headings below and the nine cells each data row adds, in the same order.
			table.ColumnWidths = "60 60 120 60 140 60 60 60 110";
			AsposeTableHelper.SetDefaultCellSettings( table );

			Row row0 = table.Rows.Add();
			string[] columnHeadings = { "Date", "Reference", "Attachment", "Category", "Subject", "From", "Status", "Follow Up", "Comments" };
			foreach ( string heading in columnHeadings )
			{
				Cell cell = row0.Cells.Add( heading, AsposeReportingHelper.Instance.HeaderText );
				cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			}


      // Data rows follow the order of the CallLogs array.
      foreach (CallLogInfo callLog in this.callLogControl.CallLogs)
      {
        string followUpDescription = string.Empty;
        string followUpType = string.Empty;
        System.Drawing.Color followUpBackColor = System.Drawing.Color.White;
        System.Drawing.Color followUpForeColor = System.Drawing.Color.Black;
        IFollowUpInfo followUpInfo = callLog;
        if (followUpInfo != null)
        {
          // GetDetails supplies the colours by reference, starting from a white background and
          // black text; the background later shades the Follow Up cell.
          CMS.Ui.Case.Digest.FollowUpDisplayManager.Instance.GetDetails(followUpInfo, ref followUpDescription, ref followUpBackColor, ref followUpForeColor);
          followUpDescription = followUpInfo.FollowUpNote;
          if (followUpInfo.FollowUp != FollowUpType.None)
          {
            // A follow-up of None leaves the cell text empty, but the cell still gets the
            // background colour.
            followUpType = followUpInfo.FollowUp.ToString();
          }
        }

        Row row = table.Rows.Add();
        row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(callLog.When), true), AsposeReportingHelper.Instance.CellText);
        
        string reference = string.Empty;
        // Reference is taken from a client descriptor, else from a case descriptor, else left
        // empty, which includes a null descriptor.
        if (callLog.InfoDescriptor is IClientInfoDescriptor)
        {
          reference = (callLog.InfoDescriptor as IClientInfoDescriptor).Reference;
        }
        else if (callLog.InfoDescriptor is ICaseInfoDescriptor)
        {
          reference = (callLog.InfoDescriptor as ICaseInfoDescriptor).Reference;
        }
        row.Cells.Add(reference, AsposeReportingHelper.Instance.CellText);

        row.Cells.Add(callLog.Attachment, AsposeReportingHelper.Instance.CellText);
        row.Cells.Add(callLog.Category, AsposeReportingHelper.Instance.CellText);
        row.Cells.Add(callLog.Subject, AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(callLog.From.FriendlyName, AsposeReportingHelper.Instance.CellText);
        row.Cells.Add(callLog.Status.ToString(), AsposeReportingHelper.Instance.CellText);
        Cell cell = row.Cells.Add(followUpType, AsposeReportingHelper.Instance.HighlightText);
        // Color.FromRgb converts the System.Drawing colour into an Aspose colour.
        cell.BackgroundColor = Color.FromRgb(followUpBackColor);
        row.Cells.Add(callLog.MessageBody, AsposeReportingHelper.Instance.CellText);
      }


			// Generate Temp file.
			string fileName = FileSystemLayer.GetTempDocumentName( "Call Log Report - " + DateTime.Now.ToString( DateTimeUtil.GetCustomFormat( CMSDateTimePattern.FullDate ) ), ".pdf" );
			// The temp name joins the report title with today's date in the full-date format and a
			// .pdf extension; the file is written before it is opened.
			pdfDoc.Save( fileName );
			// Logs the class and method name with the temp path at debug level.
			CMSLogger.Logger.Debug( System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType.Name + "." +
				System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'" );

      DocumentOpenHelper.OpenDocument( fileName );

      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
  }
}
