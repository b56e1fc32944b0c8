/*
 * Adds two GridView helpers. One hit-tests the current mouse position to find the row under the
 * cursor. The other builds a plain or banded column from an ExtensionColumnInfo description and
 * attaches it to the view.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    using System;
    using System.Windows.Forms;
    using LANBEREX.SmartClient.Infrastructure.Interface.UI;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public static class XtraGridViewExtensions
    {
        public static int GetMouseRowHandle(this GridView itemXtraGridView)
        {
            int rowhandle;
            // Control.MousePosition is in screen coordinates, so it is converted to the grid
            // control's client area before the hit test.
            GridHitInfo info = itemXtraGridView.CalcHitInfo(itemXtraGridView.GridControl.PointToClient(Control.MousePosition));

            if (info.InRow)
            {
                // Only a hit on a cell, the row indicator or the touch area counts; other parts of
                // a row, and any point outside the rows, give -1.
                if (info.HitTest == GridHitTest.RowCell || info.HitTest == GridHitTest.RowIndicator || info.HitTest == GridHitTest.RowTouch)
                {
                    rowhandle = info.RowHandle;
                }
                else
                {
                    rowhandle = -1;
                }
            }
            else
            {
                rowhandle = -1;
            }

            return rowhandle;
        }

        public static void AddColumn(this GridView columnView, ExtensionColumnInfo colInfo)
        {
            GridColumn column;

            //Check if it is a band column
            if (columnView is BandedGridView)
            {
                column = new BandedGridColumn();
            }
            else
            {
                column = new GridColumn();
            }

            //Populate the common column properties
            column.FieldName = colInfo.FieldID;
            column.Caption = colInfo.Caption;
            column.Name = colInfo.Name;
            column.Visible = colInfo.DefaultVisible;
            // Index 900 puts a new visible column after columns with lower indices; a hidden
            // column gets -1, which keeps it out of the visible order.
            column.VisibleIndex = colInfo.DefaultVisible ? 900 : -1;

            //Format the column according to the type of data
            if (colInfo.DataType == typeof(decimal))
            {
                // Example: decimal gets numeric formatting and a Decimal unbound type, bool gets
                // only a Boolean unbound type, and any type not listed falls back to Object with
                // no format type.
                column.DisplayFormat.FormatType = FormatType.Numeric;
                column.UnboundType = UnboundColumnType.Decimal;
            }
            else if (colInfo.DataType == typeof(DateTime))
            {
                column.DisplayFormat.FormatType = FormatType.DateTime;
                column.UnboundType = UnboundColumnType.DateTime;
            }
            else if (colInfo.DataType == typeof(bool))
            {
                column.UnboundType = UnboundColumnType.Boolean;
            }
            else if (colInfo.DataType == typeof(Int32) || colInfo.DataType == typeof(Int64) || colInfo.DataType == typeof(Int16))
            {
                column.DisplayFormat.FormatType = FormatType.Numeric;
                column.UnboundType = UnboundColumnType.Integer;
            }
            else
            {
                column.UnboundType = UnboundColumnType.Object;
            }

            // Applied after the type branches, so the format string from colInfo works with
            // whatever FormatType was chosen there.
            column.DisplayFormat.FormatString = colInfo.DisplayFormat;

            columnView.Columns.Add(column);

            // Check if it is a band column and add it to the first band group
            if (columnView is BandedGridView)
            {
                BandedGridView bandedView = (BandedGridView)columnView;

                //Add it to the first band group. It should be idempotent
                if (bandedView.Bands.Count > 0 && column.Visible == true)
                {
                    // A hidden banded column joins the view's Columns but no band.
                    bandedView.Bands[0].Columns.Add((BandedGridColumn)column);
                }
            }
        }
    }
}
