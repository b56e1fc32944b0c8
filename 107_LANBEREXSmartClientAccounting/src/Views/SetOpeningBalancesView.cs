/*
 * Shows a division list, a journal list, a date and a Process button above a tab control that
 * holds the matters' and purchases' opening balance pages. The presenter setter links the
 * presenter, then creates both pages through its work item, so the pages exist only after it runs.
 * Loading asks the presenter to fill the lists through OnUpdateLookup. Process works out which tab
 * is shown and hands that page the chosen journal, the date and, for purchases only, the division.
 * ApplicationException messages from a page are shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Records opening balances in a division and journal as at a date (written from its callers: the
    /// module's record opening balances action shows it, its presenter fills the divisions and
    /// journals). It hosts the matters' and the purchases' pages, each on its tab; Process hands the shown one
    /// the journal, division and date.
    /// </summary>
    [SmartPart]
    public class SetOpeningBalancesView : BaseView, ISetOpeningBalancesView
    {
        private SetOpeningBalancesViewPresenter _presenter;
        private readonly ComboBox divisionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "DivisionName", Dock = DockStyle.Top };
        private readonly ComboBox journalComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "JournalName", Dock = DockStyle.Top };
        private readonly DateTimePicker balanceDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        private readonly Button processButton = new Button { Text = "Process", Dock = DockStyle.Bottom };
        private readonly TabControl pagesTabControl = new TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// These are null until the Presenter setter runs, because AddPage needs the presenter's
        /// work item to create them.
        /// </summary>
        private MatterBalancesPageView matterBalancesPage;
        private PurchaseBalancesPageView purchaseBalancesPage;

        public SetOpeningBalancesView()
        {
            Width = 700;
            Height = 500;
            // Docking runs from the last-added control to the first, so the button docks to the
            // bottom first, then division, journal and date stack from the top down in that order.
            Controls.Add(balanceDatePicker);
            Controls.Add(journalComboBox);
            Controls.Add(divisionComboBox);
            Controls.Add(processButton);
            processButton.Click += (s, e) => Process();
        }

        [CreateNew]
        public SetOpeningBalancesViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // Each page is created through the work item's smart parts and placed alone on its
                // own tab, in the order the tabs appear.
                matterBalancesPage = AddPage<MatterBalancesPageView>("Matters");
                purchaseBalancesPage = AddPage<PurchaseBalancesPageView>("Purchases");
                // The tab control is added last and brought to the front, so it docks last and
                // fills whatever space the top and bottom controls leave.
                Controls.Add(pagesTabControl);
                pagesTabControl.BringToFront();
            }
        }

        private TPage AddPage<TPage>(string title) where TPage : Control
        {
            var page = _presenter.WorkItem.SmartParts.AddNew<TPage>();
            page.Dock = DockStyle.Fill;
            var tab = new TabPage(title);
            tab.Controls.Add(page);
            pagesTabControl.TabPages.Add(tab);
            return page;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The base load runs first, then the presenter is told the view is ready, which leads
            // to OnUpdateLookup filling both lists.
            _presenter.OnViewReady();
        }

        public void OnUpdateLookup(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals)
        {
            // ToList gives each combo box its own list as its data source, separate from the
            // presenter's collections.
            divisionComboBox.DataSource = divisions.ToList();
            journalComboBox.DataSource = journals.ToList();
        }

        public void Process()
        {
            try
            {
                long journalId = ((FormattedJournal)journalComboBox.SelectedItem).JournalID;
                // The shown page is found by asking whether the selected tab holds the matters
                // page; any other tab counts as purchases, and only purchases get the division.
                if (pagesTabControl.SelectedTab.Controls.Contains(matterBalancesPage))
                    matterBalancesPage.Process(journalId, balanceDatePicker.Value.Date);
                else
                    purchaseBalancesPage.Process(((FormattedAccountingDivision)divisionComboBox.SelectedItem).DivisionID, journalId, balanceDatePicker.Value.Date);
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught and shown; any other exception leaves
                // Process unhandled.
                _presenter.ShowMessageDialog(ex.Message, "Opening Balances", MessageBoxButtons.OK);
            }
        }
    }
}
