/*
 * Extends the safe custody edit view with a history grid docked at the bottom, fed by a second,
 * separately injected presenter. LoadHistory asks that presenter for a document's history. The
 * result comes back through the explicit ISafeCustodyEditView.OnUpdateHistory and is bound to the
 * grid, so the history refreshes independently of the document's details.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace SelbeRa.Client.BusinessCore.Views
{
    /// <summary>
    /// A safe custody document with its history: the document's details and, under them, each
    /// action taken on it (when, by whom, what).
    /// </summary>
    [SmartPart]
    public class SafeCustodyHistoryView : SafeCustodyEditView, ISafeCustodyEditView
    {
        /// <summary>
        /// Set only through HistoryPresenter injection and used only to load history.
        /// </summary>
        private SafeCustodyHistoryViewPresenter historyPresenter;
        private readonly BindingSource historyBindingSource = new BindingSource();

        public SafeCustodyHistoryView()
        {
            var historyGroup = new GroupControl { Text = "History", Dock = DockStyle.Bottom, Height = 180 };
            FieldTable.Grid(historyBindingSource, historyGroup, true, "EventDate", "EmployeeName", "ActionPerformed", "Notes");
            // The base constructor has already added its controls, so this group, added last,
            // takes the bottom edge first.
            Controls.Add(historyGroup);
        }

        [CreateNew]
        public SafeCustodyHistoryViewPresenter HistoryPresenter
        {
            set
            {
                historyPresenter = value;
                historyPresenter.View = this;
            }
        }

        public void LoadHistory(long documentId)
        {
            historyPresenter.LoadDocumentHistory(documentId);
        }

        /// <summary>
        /// The explicit implementation is reachable only through the interface, which is how the
        /// history result arrives.
        /// </summary>
        void ISafeCustodyEditView.OnUpdateHistory(IList<FormattedSafeCustodyHistory> history)
        {
            historyBindingSource.DataSource = history;
        }
    }
}
