/*
 * Lays out and fills a DevExpress report of work-in-progress accounting data. The bands, tables
 * and cells declared as fields are created by InitializeComponent in the partial class. After that
 * the constructor replaces three caption texts with localized resource strings. A caller injects a
 * letterhead subreport through a write-only property, then calls SetData, which wraps the data,
 * binds it through reportBindingSource and builds the document at once. When components are saved,
 * that same binding source is briefly pointed at the UIWIPReportData type, added to the saved set,
 * and then pointed back at whatever data it held.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.BusinessCore.Interface;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Accounting.Interface;

using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;



namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
	public partial class WIPReport : XtraReport
	{
		WIPReportGrouping _groupMode;
		bool _showDetailedListing;

		private IContainer components;
		private XRTable xrTable10;
		private XRTableRow xrTableRow16;
		private XRTableCell xrTableCell36;
		private XRTableCell xrTableCell6;
		private XRTableCell xrTableCell37;
		private XRTableCell xrTableCell35;
		private XRPageInfo xrPageInfo1;
		private XRTableCell xrTableCell89;
		private BottomMarginBand bottomMarginBand1;
		private XRTableCell xrTableCell42;
		private PageFooterBand PageFooter;
		private XRLine xrLine3;
		private XRLabel xrLabel3;
		private XRTableCell xrTableCell108;
		private GroupFooterBand GroupFooter3;
		private XRTableCell xrTableCell66;
		private XRTableRow xrTableRow27;
		private XRTableCell xrTableCell113;
		private XRTableCell xrTableCell114;
		private XRTableRow xrTableRow23;
		private XRTableCell xrTableCell57;
		private XRTableCell xrTableCell58;
		private XRTableCell xrTableCell46;
		private XRTableCell xrTableCell18;
		private XRTableCell xrTableCell61;
		private XRTableCell xrTableCell50;
		private GroupHeaderBand GroupHeader4;
		private XRTable MatterListingColumnHeaderLabels;
		private XRTableRow tableRow1;
		private XRTableCell tableCell2;
		private XRTableCell tableCell3;
		private XRTableCell tableCell4;
		private XRTableCell tableCell5;
		private XRTableCell tableCell6;
		private ReportHeaderBand ReportHeader1;
		private XRLabel xrLabel5;
		private XRTableCell xrTableCell26;
		private XRTableCell xrTableCell56;
		private XRTableCell xrTableCell40;
		private XRTableRow xrTableRow8;
		private XRTableCell Level1ListingGroupLabel;
		private XRTableCell xrTableCell16;
		private XRTableRow xrTableRow14;
		private XRTableCell xrTableCell29;
		private XRTableCell xrTableCell30;
		private XRTableCell xrTableCell52;
		private XRTableCell xrTableCell31;
		private XRTableCell xrTableCell13;
		private XRTableCell xrTableCell90;
		private XRTableCell xrLevel3GroupLabel;
		private XRLine xrLine2;
		private GroupFooterBand GroupFooter5;
		private XRTableCell xrTableCell101;
		private XRTableRow xrTableRow28;
		private XRTableCell xrTableCell11;
		private XRTableCell xrTableCell116;
		private XRTableCell xrTableCell117;
		private XRTableCell xrTableCell118;
		private XRTableCell xrTableCell21;
		private XRTable xrTable1;
		private XRTableRow xrTableRow13;
		private XRTableCell xrTableCell10;
		private XRTableCell xrTableCell39;
		private DetailReportBand SummarySection;
		private DetailBand Detail3;
		private ReportFooterBand ReportFooter;
		private XRTable xrTable9;
		private XRTableRow xrTableRow15;
		private XRTableCell xrTableCell33;
		private XRTableCell xrTableCell34;
		private XRTableCell xrTableCell54;
		private GroupHeaderBand SummaryLevel1GroupHeader;
		private XRTable SummaryLevel1ClientsDataTable;
		private XRTableRow xrTableRow17;
		private XRTableCell xrTableCell5;
		private XRTableCell xrTableCell12;
		private XRTableCell xrTableCell28;
		private XRTableCell xrTableCell43;
		private XRTable SummaryLevel1MattersDataTable;
		private XRTableRow xrTableRow9;
		private XRTableCell xrTableCell24;
		private XRTableCell xrTableCell25;
		private XRTableCell xrTableCell53;
		private XRTableCell xrTableCell27;
		private XRTableCell xrTableCell14;
		private XRTable SummaryLevel1PersonsDataTable;
		private XRTableRow xrTableRow18;
		private XRTableCell SummaryLevel1PersonsDataLabel;
		private XRTableCell xrTableCell69;
		private XRTableCell xrTableCell67;
		private XRTableCell xrTableCell68;
		private GroupHeaderBand SummaryLevel2GroupHeader;
		private GroupHeaderBand GroupHeader2;
		private XRTable SummaryClientsHeaderTable;
		private XRTable SummaryMattersHeaderTable;
		private XRTable SummaryPersonsHeaderTable;
		private XRTableRow xrTableRow22;
		private XRTableCell SummaryLevel1PersonsHeaderLabel;
		private XRTableCell xrTableCell88;
		private GroupFooterBand GroupFooter1;
		private GroupFooterBand GroupFooter6;
		/// <summary>
		/// The report's single data source. SetData replaces its DataSource with live data, and
		/// OnSaveComponents briefly swaps that data for a type and then puts it back.
		/// </summary>
		private BindingSource reportBindingSource;
		private GroupHeaderBand Level1ListingGroupHeader;
		private XRTable ListingLevel1DataTable;
		private XRTableCell pendingEntry;
		private XRTableCell xrTableCell15;
		private ReportHeaderBand ReportHeader;
		private XRLabel xrLabel1;
		private XRLabel xrLabel2;
		private XRTableRow xrTableRow24;
		private XRTableCell xrTableCell70;
		private XRTableCell xrTableCell71;
		private XRTableCell xrTableCell19;
		private XRTableCell xrTableCell47;
		private XRTableRow xrTableRow32;
		private XRTableCell xrTableCell120;
		private XRTableCell xrTableCell121;
		private XRTableCell xrTableCell122;
		private XRTableCell xrTableCell123;
		private DetailReportBand DetailReport;
		private DetailBand Detail1;
		private XRTable xrTable4;
		private XRTableRow xrTableRow3;
		private XRTableCell xrTableCell1;
		private XRTableRow xrTableRow4;
		private XRTableCell xrTableCell20;
		private XRTableCell xrTableCell23;
		private XRTableRow xrTableRow10;
		private XRTableCell xrTableCell59;
		private XRTableCell xrTableCell60;
		private XRTableRow xrTableRow11;
		private XRTableCell xrTableCell62;
		private XRTableRow xrTableRow12;
		private XRTableCell xrTableCell63;
		private XRTableCell xrTableCell64;
		private XRTableRow xrTableRow1;
		private XRTableCell xrTableCell2;
		private XRTableCell xrTableCell3;
		private DetailReportBand FeeEarnerSummarySection;
		private DetailBand Detail5;
		private GroupHeaderBand GroupHeader1;
		private XRTable xrTable2;
		private XRTableRow xrTableRow20;
		private XRTableCell xrTableCell44;
		private XRTableCell xrTableCell45;
		private GroupHeaderBand GroupHeader3;
		private ReportFooterBand ReportFooter1;
		private XRTable xrTable3;
		private XRTableRow xrTableRow21;
		private XRTableCell xrTableCell48;
		private XRTableCell xrTableCell49;
		private XRTableCell xrTableCell51;
		private XRTableCell xrTableCell55;
		private ReportHeaderBand ReportHeader3;
		private XRLabel xrLabel4;
		private XRTable Level2ListingClientsTable;
		private XRTableRow xrTableRow5;
		private XRTableCell xrTableCell4;
		private XRTableCell xrTableCell8;
		private XRTableRow xrTableRow26;
		private XRTableCell xrTableCell107;
		private XRTableCell DetailedListingDataCell;
		private XRTableCell xrTableCell110;
		private XRTableCell xrTableCell65;
		private XRTableCell xrTableCell111;
		private XRTableCell xrTableCell112;
		private DetailBand Detail;
		private DetailReportBand DetailedListingReport;
		private DetailBand Detail2;
		private XRTable xrTable19;
		private GroupHeaderBand Level3ListingGroupHeader;
		private XRTable Level3ListingEmployeesTable;
		private XRTableRow xrTableRow6;
		private XRTableCell xrTableCell94;
		private XRTable Level3ListingMattersTable;
		private XRTableRow xrTableRow19;
		private XRTableCell xrTableCell22;
		private GroupHeaderBand Level2ListingGroupHeader;
		private XRTable Level2ListingMattersTable;
		private XRTableRow xrTableRow2;
		private XRTableCell xrLevel2GroupLabel1;
		private XRTableCell xrLevel2GroupLabel2;
		private XRTableCell tableCell1;
		private XRTableCell xrTableCell32;
		private GroupHeaderBand GroupHeader5;
		private XRTable xrTable18;
		private XRTableRow xrTableRow25;
		private XRTableCell DetailedListingDataHeader;
		private XRTableCell xrTableCell102;
		private XRTableCell xrTableCell104;
		private XRTableCell xrTableCell105;
		private XRTableCell xrTableCell106;
		private GroupFooterBand GroupFooter2;
		private ReportHeaderBand ReportHeader2;
		/// <summary>
		/// Subreport slot that receives the letterhead through the Letterhead property setter.
		/// </summary>
		private XRSubreport xrLetterhead;
		private CalculatedField calculatedFi;
		private DetailBand Detail4;
		private DetailReportBand DetailReport3;
		private TopMarginBand topMarginBand1;
		private PageHeaderBand PageHeader;
		private CalculatedField LineTotal;
		private CalculatedField PendingStatus;
		private XRTable PersonListingColumnHeaderLabels;
		private XRTableRow xrTableRow29;
		private XRTableCell xrTableCell17;
		private XRTableCell xrTableCell72;
		private XRTableRow xrTableRow30;
		private XRTableCell xrTableCell9;
		private XRTableCell xrTableCell38;
		private XRTableCell xrTableCell79;
		private XRTableCell xrTableCell93;
		private XRTableCell xrTableCell80;
		private XRTableCell xrTableCell95;
		private XRTableCell xrTableCell81;
		private XRTableCell xrTableCell96;
		private XRTableCell xrTableCell41;
		private XRTableCell xrTableCell83;
		private XRTableCell xrTableCell73;
		private XRTableCell xrTableCell84;
		private XRTableCell xrTableCell74;
		private XRTableCell xrTableCell85;
		private XRTableCell xrTableCell75;
		private XRTableCell xrTableCell86;
		private XRTableCell xrTableCell76;
		private XRTableCell xrTableCell87;
		private XRTableCell xrTableCell77;
		private XRTableCell xrTableCell91;
		private XRTableCell xrTableCell78;
		private XRTableCell xrTableCell92;
		private XRPageInfo xrPageInfo2;
		private FormattingRule isDeletedFormattingRule;
		private XRTableRow xrTableRow31;
		private XRTableCell xrTableCell98;
		private XRTableCell xrTableCell99;
		private XRTableCell xrTableCell100;
		private XRTableCell xrGroupingDescription;

		#region Constructor
		public WIPReport()
		{
			// This must run before the caption assignments below. Those cells are only created
			// here, so touching them earlier would throw a NullReferenceException.
			InitializeComponent();

			// The colon is added whatever the resource text is, so "Responsible person" becomes
			// "Responsible person:". A resource that already ends in a colon would get a second
			// one.
			xrTableCell113.Text = UIResources.ResponsiblePerson + ":";
			xrTableCell57.Text = UIResources.ActingPerson + ":";
			// ClientPartner gets a colon only when it lacks one. "Client partner" becomes "Client
			// partner:", while "Client partner:" is used as it stands, so it never shows "::".
			xrTableCell120.Text = UIResources.ClientPartner.EndsWith(":") ? UIResources.ClientPartner : UIResources.ClientPartner + ":";
		}
		#endregion

		/// <summary>
		/// The attribute ties this property to the compact letterhead report key. The property is
		/// write-only, so the report never reads the letterhead back and only hands it to the
		/// subreport.
		/// </summary>
		[ReportDependency("report://BusinessCore/CompactLetterhead")]
		public XtraReport Letterhead
		{
			set
			{
				// Each assignment replaces the subreport's source. Assigning null leaves the
				// subreport with no source.
				xrLetterhead.ReportSource = value;
			}
		}

		/// <summary>
		/// Binding and document generation happen in one call, so the report is ready to preview or
		/// export when this returns. A second call rebinds the new data and builds the document
		/// again.
		/// </summary>
		public void SetData(WIPReportCriteria criteria, WIPReportData data)
		{
			// The raw data is wrapped in UIWIPReportData, the same type the save hook below
			// registers as the binding schema. The bands therefore bind to the wrapper's members,
			// not to WIPReportData directly.
			reportBindingSource.DataSource = new UIWIPReportData(data);
			// This has to follow the data assignment, because the document is generated from
			// whatever the binding source holds at the moment it runs.
			CreateDocument();
		}

		/// <summary>
		/// Runs when the report's components are serialized. The base components are saved first,
		/// and then the binding source is added to the set carrying only a type as its data source.
		/// </summary>
		protected override void OnSaveComponents(SaveComponentsEventArgs e)
		{
			base.OnSaveComponents(e);

			// If anything inside this block throws, the error is dropped and saving continues. Any
			// steps after the failing one are skipped, including putting the old data source back.
			try
			{
				// Keeps the current data source, which may be a UIWIPReportData instance set by
				// SetData, so it can be restored once the binding source has been added.
				var oldDataSource = reportBindingSource.DataSource;

				// Given a Type, a BindingSource exposes that type's schema with no rows. The saved
				// binding source then describes the structure the bands bind to rather than any
				// loaded records.
				reportBindingSource.DataSource = typeof(UIWIPReportData);

				// The binding source is added while it still holds the type, so the type is what
				// gets recorded for it.
				e.Components.Add(reportBindingSource);
				// Puts the earlier data source back, so a report that SetData had already filled
				// stays bound to its data after saving.
				reportBindingSource.DataSource = oldDataSource;
			}
			catch { } //ignore any errors
		}
	}
}
