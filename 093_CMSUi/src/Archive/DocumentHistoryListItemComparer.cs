/*
 * Sorts a list view's rows newest first by the timestamp of the audit entry stored in each row's
 * Tag.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.MenuCommands;
using System.Collections.Generic;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc.Audit;
using CMS.Ui.User;
using CMS.Ui.Reporting;
using Aspose.Pdf;
using CMS.Business.Domain;

namespace CMS.Ui.Archive
{
    class DocumentHistoryListItemComparer : IListViewItemSorter
    {
        #region Fields
        int column = 0;
        SortOrder order = SortOrder.Ascending;
        #endregion

        #region Properties

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public SortOrder Order
        {
            get { return order; }
            set { order = value; }
        }
        #endregion

        public DocumentHistoryListItemComparer()
        {

        }

        #region IComparer Members

        /// <summary>
        /// Rows that are not ListViewItems, or whose Tag is not an IDocumentAuditInfo, compare as
        /// equal to anything, so they get no defined position.
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem itemX = x as ListViewItem;
            ListViewItem itemY = y as ListViewItem;
            if (itemX == null || itemY == null) return 0;

            IDocumentAuditInfo a = itemX.Tag as IDocumentAuditInfo;
            IDocumentAuditInfo b = itemY.Tag as IDocumentAuditInfo;
            if (a == null || b == null) return 0;

            // Negating the ascending comparison reverses it: an entry stamped 10:00 against one
            // stamped 09:00 gives 1 * -1 = -1, so the later entry sorts first.
            return a.Timestamp.CompareTo(b.Timestamp) * -1;
       
        }

        #endregion
    }
}
