/*
 * Controls, at run time, which columns of a DevExpress XtraReport profit and loss statement are
 * shown and how the first column set's headers read. The class holds the report's bands, tables,
 * cells and formatting rules as fields. Two public properties change them once the report exists.
 * ShowColumnSet2 shows or hides every second-column-set value cell, the xrTable18 table and the
 * comparison header and spacer cells in one step. ColumnSet1PeriodType rewrites the first column
 * set's amount and budget header text for month-to-date or year-to-date. Both setters write
 * straight into the control fields, so the constructor must have run first.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

using LANBEREX.Accounting.Interface;

using Microsoft.Practices.CompositeUI;

using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.Accounting.Resources;

#endregion

namespace SelbeRa.SmartClient.Accounting.Report.Reports
    {
    /// <summary>
    /// Summary description for ProfitLossStatementReport.
    /// </summary>
    public partial class ProfitLossStatementReport : XtraReport
        {
        /// <summary>
        /// Backing value for ShowColumnSet2. It is false until the setter runs and records only the
        /// last value assigned, so it can disagree with a cell's Visible flag if that flag is later
        /// changed directly.
        /// </summary>
        private bool _showYtd;
        /// <summary>
        /// Last value given to ColumnSet1PeriodType. The header text is chosen once, at assignment,
        /// so reading this field back does not recheck or refresh the header cells.
        /// </summary>
        private LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType _columnSet1PeriodType;
        private LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType _columnSet2PeriodType;
        private IContainer components;
        /// <summary>
        /// The report's layout objects follow. Only the two property setters below refer to any of
        /// them by name: the YB and ytdValue cells, xrTable18, the comparison header cells, a fixed
        /// list of xrTableCell fields and the column1 header cells. Renaming or removing one of
        /// those fields means changing the matching setter too.
        /// </summary>
        private XRLabel xrLabel3;
        private DetailBand Detail4;
        private FormattingRule ExpensesCategoryFooter;
        private FormattingRule ExpensesCategoryHeader;
        private FormattingRule OtherExpensesHeader;
        private GroupHeaderBand GroupHeader2;
        private XRTable xrTable5;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell62;
        private XRTableCell ytdValue5Cell;
        private XRTableCell xrTableCell46;
        private XRLine xrLine1;
        private XRLabel xrLabel7;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell10;
        private XRLabel xrLabel2;
        private XRPageInfo xrPageInfo1;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable16;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell82;
        /// <summary>
        /// Its Text is overwritten by ColumnSet1PeriodType when the period type is MonthToDate or
        /// YearToDate. It pairs with column1BudgetHeaderCell, which is relabelled in the same
        /// branch.
        /// </summary>
        private XRTableCell column1ValueHeaderCell;
        private XRTableCell column1BudgetHeaderCell;
        private XRTableCell xrTableCell47;
        /// <summary>
        /// It is hidden and shown by ShowColumnSet2 together with comparisonBudgetColumnHeaderCell,
        /// so both second-set column headers always share one visibility.
        /// </summary>
        private XRTableCell comparisonValueColumnHeaderCell;
        private XRTableCell comparisonBudgetColumnHeaderCell;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell26;
        private FormattingRule CostOfSalesFooter;
        private XRTableRow xrTableRow20;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell15;
        private ReportHeaderBand ReportHeader1;
        private XRTableCell xrTableCell66;
        private GroupHeaderBand GroupHeader5;
        private XRTable xrTable20;
        private XRTableRow xrTableRow21;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell93;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell98;
        private XRTableCell xrTableCell99;
        private XRTableCell xrTableCell35;
        private XRTableRow xrTableRow17;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell40;
        private XRTableCell xrGrossProfitPBCell;
        private XRTableCell xrGrossProfitYBCell;
        private XRTableCell xrTableCell86;
        private XRLabel xrLabel10;
        private FormattingRule OtherRevenueHeader;
        private DetailBand Detail5;
        private FormattingRule OtherRevenueFooter;
        private XRTableCell xrTableCell75;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell85;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private DetailReportBand OperatingProfitSummary;
        private DetailBand Detail7;
        private BindingSource profitLossDataBindingSource;
        private DetailBand Detail9;
        private XRTableCell xrTableCell76;
        private DetailReportBand NetProfitSummary;
        private XRLabel xrLabel6;
        private DetailReportBand CostOfSales;
        private DetailBand Detail3;
        private FormattingRule CostOfSalesHeader;
        private ReportFooterBand ReportFooter1;
        private XRTable xrTable14;
        private XRLabel xrLabel8;
        private XRTableCell xrORevenuePBSumCell;
        private DetailReportBand OtherRevenue;
        private ReportHeaderBand ReportHeader3;
        private XRLabel xrLabel5;
        private ReportFooterBand ReportFooter3;
        private XRLabel xrLabel11;
        private XRTable xrTable9;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell59;
        private XRTableCell ytdValue10Cell;
        private XRTableCell xrORevenueYBSumCell;
        private GroupHeaderBand GroupHeader4;
        private XRTable xrTable19;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell32;
        private ReportFooterBand ReportFooter2;
        private XRTable xrTable12;
        private XRTableRow xrTableRow16;
        private XRTableCell xrOProfitPBCell;
        private XRTableCell xrTableCell54;
        private XRTableCell ytdValue8Cell;
        private XRTableCell xrOProfitYBCell;
        private XRTableCell xrTableCell55;
        private XRLabel xrLabel12;
        private ReportFooterBand ReportFooter4;
        private XRTable xrTable13;
        private XRTableRow xrTableRow18;
        private XRTableCell xrTableCell41;
        private XRTableCell xrOExpensesPBSumCell;
        private XRTableCell xrTableCell67;
        private XRTableCell ytdValue12Cell;
        private XRTableCell xrOExpensesYBSumCell;
        private XRTableCell xrTableCell68;
        private XRTable xrTable11;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrNProfitPBCell;
        private XRTableCell ytdValue13Cell;
        private XRTableCell xrNProfitYBCell;
        private XRTableCell xrTableCell73;
        private XRLabel xrLabel9;
        private XRTableCell xrTableCell51;
        private XRLabel xrLabel1;
        private ReportHeaderBand ReportHeader4;
        private XRTableRow xrTableRow23;
        private XRTableCell xrTableCell34;
        private FormattingRule AssetCategoryFooter;
        private XRTableCell xrRevenuePBSumCell;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell36;
        private XRTableCell ytdValue2Cell;
        private XRTableCell xrRevenueYBSumCell;
        private XRTableCell xrTableCell37;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private DetailBand Detail6;
        private FormattingRule OtherExpensesFooter;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader5;
        /// <summary>
        /// ShowColumnSet2 toggles this whole table at once, unlike the other tables, where it
        /// switches single cells.
        /// </summary>
        private XRTable xrTable18;
        private FormattingRule hasComparisonFormattingRule;
        private XRTableRow xrTableRow22;
        private XRTableCell xrTableCell30;
        private XRSubreport xrLetterhead;
        private XRTable xrTable15;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell6;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell44;
        private XRTable xrTable7;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell77;
        private XRTableCell xrTableCell78;
        private DetailReportBand OtherExpenses;
        private TopMarginBand topMarginBand1;
        private FormattingRule AssetCategoryHeader;
        private DetailReportBand Revenue;
        private DetailBand Detail2;
        private ReportFooterBand ReportFooter;
        private ReportHeaderBand ReportHeader;
        private ReportHeaderBand ReportHeader2;
        private XRLabel xrLabel4;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRTable xrTable17;
        private DetailReportBand Expenses;
        private GroupHeaderBand GroupHeader3;
        private DetailReportBand GrossProfitSummary;
        private DetailBand Detail8;
        private BottomMarginBand bottomMarginBand1;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private XRTableRow xrTableRow24;
        private XRTableCell xrTableCell100;
        private XRTableCell xrTableCell101;
        private GroupHeaderBand GroupHeader7;
        private XRTable xrTable4;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrCosPBCell;
        private XRTableCell xrTableCell42;
        private XRTableCell ytdValue3Cell;
        private XRTableCell xrCosYBCell;
        private XRTableCell xrTableCell45;
        private GroupHeaderBand GroupHeader6;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableCell xrRevenuePBCell;
        private XRTableCell xrTableCell18;
        private XRTableCell ytdValue1Cell;
        private XRTableCell xrRevenueYBCell;
        private XRTableCell xrTableCell21;
        private GroupHeaderBand GroupHeader8;
        private GroupHeaderBand GroupHeader9;
        private XRTable xrTable8;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrORevenuePBCell;
        private XRTableCell xrTableCell58;
        private XRTableCell ytdValue9Cell;
        private XRTableCell xrORevenueYBCell;
        private XRTableCell xrTableCell63;
        private GroupHeaderBand GroupHeader10;
        private XRTable xrTable10;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrOExpensesPBCell;
        private XRTableCell xrTableCell64;
        private XRTableCell ytdValue11Cell;
        private XRTableCell xrOExpensesYBCell;
        private XRTableCell xrTableCell69;
        private XRTable xrTable6;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        private XRTableCell xrExpensesPBCell;
        private XRTableCell xrTableCell52;
        private XRTableCell ytdValue6Cell;
        private XRTableCell xrExpensesYBCell;
        private XRTableCell xrTableCell57;
        private FormattingRule IsCostOfSalesCategoryHeader;
        private FormattingRule IsOtherRevenueCategoryHeader;
        private FormattingRule IsOtherExpensesCategoryHeader;
        private FormattingRule IsAssetCategoryHeader;
        private FormattingRule IsExpensesCategoryHeader;
        private XRTableRow xrTableRow25;
        private XRTableCell xrTableCell102;
        private XRTableCell xrTableCell103;
        private XRTableRow xrTableRow26;
        private XRTableCell xrTableCell104;
        private XRTableCell xrTableCell105;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell4;
        private XRTableRow xrTableRow27;
        private XRTableCell xrTableCell106;
        private XRTableCell xrTableCell107;

        public ProfitLossStatementReport()
            {
            // The property setters below dereference the control fields directly, so they are
            // meant to be used only after this call has run as part of construction.
            InitializeComponent();
            }

        /// <summary>
        /// Switches the whole second column set on or off. Assigning true makes every listed cell
        /// visible and assigning false hides them. Assigning the same value twice leaves the report
        /// as it was.
        /// </summary>
        public bool ShowColumnSet2
            {
            get
                {
                // Returns the stored flag, not the current Visible state of any cell.
                return _showYtd;
                }
            set
                {
                // The flag is stored before any cell is touched because the last statement of this
                // setter reads it back instead of using value.
                _showYtd = value;
                // Chained assignment gives each cell the same value. A C# assignment expression
                // yields the assigned value, not a fresh read of the Visible getter, so all 11 YB
                // and YB sum cells end up equal to value. The next statement does the same for the
                // 11 ytdValue cells.
                xrRevenueYBCell.Visible = xrCosYBCell.Visible = xrGrossProfitYBCell.Visible = xrExpensesYBCell.Visible = xrOProfitYBCell.Visible =
                    xrOExpensesYBCell.Visible = xrNProfitYBCell.Visible = xrORevenueYBCell.Visible = xrOExpensesYBSumCell.Visible = xrRevenueYBSumCell.Visible = xrORevenueYBSumCell.Visible = value;
                ytdValue1Cell.Visible = ytdValue2Cell.Visible = ytdValue3Cell.Visible = ytdValue5Cell.Visible = ytdValue6Cell.Visible = ytdValue8Cell.Visible =
                    ytdValue9Cell.Visible = ytdValue10Cell.Visible = ytdValue11Cell.Visible = ytdValue12Cell.Visible = ytdValue13Cell.Visible = value;

                // Hiding the table hides everything inside it, so its cells need no individual
                // toggling here.
                xrTable18.Visible = value;

                // These 24 cells are the comparison column headers plus companion cells in the
                // section rows. They must follow the value cells' visibility, or the rows would
                // show headers or spacers for columns that are hidden. For example, assigning
                // false hides comparisonValueColumnHeaderCell and comparisonBudgetColumnHeaderCell
                // along with every YB cell.
                comparisonValueColumnHeaderCell.Visible = xrTableCell49.Visible = xrTableCell21.Visible = xrTableCell37.Visible = xrTableCell45.Visible = xrTableCell57.Visible = xrTableCell62.Visible = xrTableCell63.Visible = xrTableCell69.Visible = xrTableCell68.Visible = xrTableCell55.Visible = xrTableCell73.Visible = xrTableCell86.Visible = xrTableCell38.Visible = xrTableCell76.Visible = xrTableCell88.Visible = xrTableCell97.Visible = xrTableCell39.Visible = xrTableCell77.Visible = xrTableCell89.Visible = xrTableCell98.Visible = xrTableCell48.Visible = xrTableCell78.Visible = comparisonBudgetColumnHeaderCell.Visible = value;

                // _showYtd was set to value at the top of this setter, so these two cells get the
                // same visibility as all the others. For example, value false leaves _showYtd
                // false and hides both cells.
                xrTableCell90.Visible = xrTableCell99.Visible = _showYtd;
                }
            }


        /// <summary>
        /// Chooses the period wording for the first column set's headers. Only the two header cells
        /// change. The value cells are neither moved nor hidden.
        /// </summary>
        public LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType ColumnSet1PeriodType
            {
            get
                {
                return _columnSet1PeriodType;
                }
            set
                {
                // The value is stored for every enum member. However, only MonthToDate and
                // YearToDate change any text. Any other member leaves the headers with whatever
                // text they had before. For example, assigning MonthToDate and then a different
                // member keeps the MTD wording.
                _columnSet1PeriodType = value;
                // For example, assigning MonthToDate makes the two headers read "MTD Amount" and
                // "MTD Budget" until a later assignment of YearToDate replaces them.
                if (_columnSet1PeriodType == LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType.MonthToDate)
                    {
                    column1ValueHeaderCell.Text = "MTD Amount";
                    column1BudgetHeaderCell.Text = "MTD Budget";
                    }
                else if (_columnSet1PeriodType == LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType.YearToDate)
                    {
                    // Both header cells are written in this branch so the amount and budget labels
                    // never show different periods after a YearToDate assignment.
                    column1ValueHeaderCell.Text = "YTD Amount";
                    column1BudgetHeaderCell.Text = "YTD Budget";
                    }
                }
            }
        }
    }
