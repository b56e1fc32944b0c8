/*
 * Static helpers for custom-drawing DevExpress grid cells. One paints a one-pixel silver line
 * under a cell. The other repaints a cell the standard way: it fills the background, then has the
 * grid's editor helper draw the cell's editor contents.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraGrid.Views.Base;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryFlyoutForm
    {
        private static class CellDrawHelper
        {
            /// <summary>
            /// The line sits at Bounds.Bottom, the first pixel row below the cell, and starts two
            /// pixels to its left; for X=10, Width=50, Bottom=20 it fills (8,20,52,1), covering x 8
            /// to 59.
            /// </summary>
            public static void DrawCellBorder(DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
            {
                Brush lineBrush = Brushes.Silver;
                e.Graphics.FillRectangle(lineBrush, new Rectangle(e.Bounds.X - 2, e.Bounds.Bottom, e.Bounds.Width + 2, 1));
            }

            /// <summary>
            /// e.Cell must be a GridCellInfo, since a failed as-cast yields null and the member
            /// access then throws.
            /// </summary>
            public static void DoDefaultDrawCell(GridView view, RowCellCustomDrawEventArgs e)
            {
                // The background is filled first so the editor output drawn next lands on top of
                // it.
                e.Appearance.FillRectangle(e.Cache, e.Bounds);
                ((DevExpress.XtraGrid.Helpers.IViewController)view.GridControl).EditorHelper.DrawCellEdit(new GridViewDrawArgs(e.Cache, view.GetViewInfo(), e.Bounds),
                                                           (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).Editor,
                                                           (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).ViewInfo,
                                                           e.Appearance, (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).CellValueRect.Location);
            }
        }
    }
}
