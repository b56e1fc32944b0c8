/*
 * Extends the check-in command so that each time-entry plugin is prompted once for every distinct
 * case among the selected documents. The prompts run after the base check-in's OnClick returns,
 * whether or not the check-in went ahead. Documents whose descriptor is not a case are ignored.
 * Nothing is prompted when no plugins were supplied.
 */
using System.Collections;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using CMS.Ui.Doc;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CheckinAndCostDocumentMenuCommand : CheckinDocumentMenuCommand
    {
        private ArrayList TimeEntryPlugins;

        public CheckinAndCostDocumentMenuCommand( System.Collections.Generic.List<InfoDocument> documents, ArrayList timeEntryPlugins )
            : base( documents )
        {
            this.Text = "Check In And Cost";

            this.TimeEntryPlugins = timeEntryPlugins;
        }

        protected override void OnClick( System.EventArgs e )
        {
            // A null document list skips both the check-in and the prompts.
            if ( this.documents == null )
                return;

            base.OnClick( e );

            if ( TimeEntryPlugins != null && this.TimeEntryPlugins.Count > 0 )
            {
                InfoDocument[] casedocs = this.documents.Where( doc => doc.InfoDescriptor is ICaseInfoDescriptor ).ToArray();
                if ( casedocs.Length > 0 )
                {
                    // Distinct collapses documents from the same case, e.g. three documents from
                    // cases 7, 7 and 9 give two aggregates, each shown to every plugin.
                    System.Collections.Generic.IEnumerable<int> caseids = casedocs.Select( doc => doc.InfoDescriptor.ID ).Distinct();

                    foreach ( int caseid in caseids )
                    {
                        TimesheetEntryAggregate agg = new TimesheetEntryAggregate();
                        agg.CaseID = caseid;
                        // The foreach casts each list element to IAccountsTimeEntryClientControl,
                        // so any other element type throws InvalidCastException.
                        foreach ( IAccountsTimeEntryClientControl control in this.TimeEntryPlugins )
                            control.Prompt( agg );
                    }
                }
            }
        }
    }
}
