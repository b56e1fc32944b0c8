/*
 * Search bar that collects safe custody filters into one UISafeCustodySearchCriteria instance and
 * hands it to the SearchBarView base. The same instance is created once and exposed through
 * SearchCriteria. When Search is clicked, its fields are overwritten from the check boxes and text
 * edits, then the base click handling runs. Ticking the unassigned box disables the client and
 * matter inputs, and the search then sends null for both.
 */
using System;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyListView
{
    [SmartPart]
    public partial class SafeCustodySearchBarView : SearchBarView
    {
        UISafeCustodySearchCriteria searchCriteria;
        public SafeCustodySearchBarView()
        {
            InitializeComponent();

            // The criteria starts with the check box's designer state, so ShowUnassigned is
            // correct even before the first search.
            searchCriteria = new UISafeCustodySearchCriteria() {ShowUnassigned = unassignedCheckEdit.Checked };
            criteriaBindingSource.DataSource = searchCriteria;           

        }

        protected override void OnLoad(EventArgs e)
        {
 	        base.OnLoad(e);
        }

        public override SearchCriteria SearchCriteria
        {
            // The same object is returned every time and is changed in place on each search, so
            // callers should not keep it as a snapshot.
            get { return searchCriteria; }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            searchCriteria.ShowUnassigned = unassignedCheckEdit.Checked;
            // If unassigned is ticked, typed text is ignored: "Smith" in the client box still
            // gives a ClientName of null.
            searchCriteria.ClientName = unassignedCheckEdit.Checked ? null : clientNameTextEdit.Text;
            searchCriteria.MatterNumber = unassignedCheckEdit.Checked ? null : matterNumberTextEdit.Text;
            // Exact mode moves the typed keyword into PacketNumber and clears Keyword, so the
            // search runs on only one of the two. Unticked, PacketNumber is cleared.
            if (exactPacketNumberCheckEdit.Checked)
            {
                searchCriteria.PacketNumber = searchCriteria.Keyword;
                searchCriteria.Keyword = null;
            }
            else
            {
                searchCriteria.PacketNumber = null;
            }
            // This runs last so that base handling sees the criteria already updated.
            base.OnSearchClick(e);
        }

        private void unassignedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled follows the tick state so that disabled boxes match the nulls that
            // OnSearchClick sends.
            if (unassignedCheckEdit.Checked)
            {
                clientNameTextEdit.Enabled = false;
                matterNumberTextEdit.Enabled = false;
            }
            else 
            {
                clientNameTextEdit.Enabled = true;
                matterNumberTextEdit.Enabled = true;
            }
        }
    }
}
