/*
 * Shows search results in a grid that cannot be filtered or grouped, and asks its owner for more
 * rows as the user scrolls toward the end. The constructor turns off the filter, grouping, filter
 * editor and group panel. Each time a popup menu opens, it strips the footer count, sum, min and
 * max entries. On every top-row change it raises ScrollDownEvent if a row near the end is visible,
 * but only while MorePages is true and a handler is attached. Dispose stops the inherited event
 * sink before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms.Document;
using CMS.Business.DataDriven;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Menu;

namespace CMS.Ui.Forms.Search
{
    /// <summary>
    /// Document data driven grid view
    /// </summary>
    public class DocumentDataDrivenSearchView : DocumentDataDrivenGridView
    {
        /// <summary>
        /// While this is false the top-row handler never raises ScrollDownEvent, so setting it
        /// false stops any further page requests.
        /// </summary>
        public bool MorePages = true;
        /// <summary>
        /// Raised with this view as sender and null event arguments, so handlers must not read the
        /// arguments.
        /// </summary>
        public EventHandler ScrollDownEvent = null;


        /// <summary>
        /// Initializes a new instance of the DataDrivenSearchView class.
        /// </summary>
        public DocumentDataDrivenSearchView()
        {
            this.dataDrivenGridView.OptionsCustomization.AllowFilter = false;//original setting is true
            this.dataDrivenGridView.OptionsCustomization.AllowGroup = false;
            this.dataDrivenGridView.OptionsFilter.AllowFilterEditor = false;
            this.dataDrivenGridView.OptionsView.ShowGroupPanel = false;
            this.dataDrivenGridView.TopRowChanged += DataDrivenGridView_TopRowChanged;
            this.dataDrivenGridView.PopupMenuShowing += (object s, PopupMenuShowingEventArgs e) => 
            {
                // Some popups arrive with no menu, and there is nothing to strip from those.
                if (e.Menu == null) return;

                // Built again on each popup; these four footer summary entries are the only ones
                // taken out.
                List<DevExpress.XtraGrid.Localization.GridStringId> unableMenuText = new List<DevExpress.XtraGrid.Localization.GridStringId>()
                {
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterCount,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterSum,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterMin,
                    DevExpress.XtraGrid.Localization.GridStringId.MenuFooterMax
                };

                foreach (DevExpress.XtraGrid.Localization.GridStringId StringId in unableMenuText)
                {
                    // Items are looked up by their caption in the active GridLocalizer language,
                    // so the match follows the current localization; a missing entry gives null
                    // and is skipped.
                    var item = e.Menu.Items[DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(StringId)];
                    if (item != null) e.Menu.Items.Remove(item);
                }
            };
        }

        private void DataDrivenGridView_TopRowChanged(object sender, EventArgs e)
        {
            //This is to workaround the Devexpress limitation that has no ongoing scroll notification
            if (this.dataDrivenGridView.IsRowVisible(this.dataDrivenGridView.DataRowCount - 5) == RowVisibleState.Visible &&
                MorePages && ScrollDownEvent != null)
            {
                ScrollDownEvent(this, null); //notify the owning form that the tile is almost at the last row
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (this.eventSink != null)
            {
                // The sink is stopped and then nulled, so a repeated Dispose call skips it.
                this.eventSink.Stop();
                this.eventSink = null;
            }
            base.Dispose(disposing);
        }
    }
}
