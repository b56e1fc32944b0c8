/*
 * Hosts a case-filter drop-down above a fill panel that callers fill with their own content. The
 * drop-down offers three CriticalObjectCaseFilter values, and changing the selection raises
 * FilterChanged for the owner to reload.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.MenuCommands;
using CMS.Util;
using CMS.Ui.Forms.DataDriven;
using CMS.Business.Security;
using CMS.Business.Doc;
using CMS.Ui.Forms.Risk.Audit;
using CMS.Business.Risk;

namespace CMS.Ui.Forms.Risk
{
    public partial class RiskWillsAndDeedsListControl : UserControl
    {
        /// <summary>
        /// The attribute applies to the event's compiler-generated backing field.
        /// </summary>
        [field: NonSerialized]
        public event Action FilterChanged;

        public CriticalObjectCaseFilter Filter
        {
            get
            {
                // Reads the filter from the selected wrapper item; the constructor always leaves
                // one selected.
                return (_cboFilter.SelectedItem as FilterComboItem).CaseFilter;
            }
        }

        public Panel FillPanel
        {
            get
            {
                return fillPanel;
            }
        }


        public RiskWillsAndDeedsListControl()
        {
            InitializeComponent();

            _cboFilter.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.ReviewUpcoming));
            _cboFilter.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.AllNEOpenCases));
            _cboFilter.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.All));

            // Index 1 selects AllNEOpenCases as the starting filter. The handler is attached after
            // this, so the initial selection does not raise FilterChanged.
            _cboFilter.SelectedIndex = 1;
            _cboFilter.SelectedIndexChanged += OnFilterSelectedIndexChanged;
        }

        private void OnFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            if (FilterChanged != null)
                FilterChanged();
        }
    }

    /// <summary>
    /// Wraps a filter value so the combo shows the enum's description text through ToString.
    /// </summary>
    internal class FilterComboItem
    {
        public CriticalObjectCaseFilter CaseFilter { get; private set; }

        public FilterComboItem(CriticalObjectCaseFilter caseFilter)
        {
            CaseFilter = caseFilter;
        }

        public override string ToString()
        {
            return EnumUtil.GetDescription(CaseFilter);
        }
    }
}
