/*
 * Shows one grid row for each matter category instance, with a combo cell for its default
 * assessment level. OnLoad fills the rows from the session's GetDefaultAssessmentLevels. OK reads
 * every row back into a dictionary and closes the form only if SaveDefaultAssessmentLevels returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.DueDiligence.Shared;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.Util;

namespace CMS.DueDiligence.Ui.Forms
{
    /// <summary>
    /// "Default Assessment Levels": the default CDD level of each matter category instance, as the
    /// due diligence session keeps them; OK saves them there.
    /// </summary>
    public class CDDOptionsForm : Form
    {
        /// <summary>
        /// Rows cannot be added or deleted, so the grid always holds exactly the entries that were
        /// loaded.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        /// <summary>
        /// Each cell's value is the enum member (Key) while the list shows its description (Value).
        /// The list holds every AmlAssessmentLevels member.
        /// </summary>
        private readonly DataGridViewComboBoxColumn levelColumn = new DataGridViewComboBoxColumn
        {
            HeaderText = "Default Level", ValueType = typeof(AmlAssessmentLevels), ValueMember = "Key", DisplayMember = "Value",
            DataSource = Enum.GetValues(typeof(AmlAssessmentLevels)).Cast<AmlAssessmentLevels>().Select(l => new KeyValuePair<AmlAssessmentLevels, string>(l, l.GetDescription())).ToList()
        };

        public CDDOptionsForm()
        {
            Text = "Default Assessment Levels";
            Width = 460;
            Height = 400;
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Matter Type", ReadOnly = true });
            grid.Columns.Add(levelColumn);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult, so the form stays open when saving fails. Cancel closes
            // through its DialogResult, and Esc does the same through CancelButton.
            var ok = new Button { Text = "OK" };
            ok.Click += OnOkClick;
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The Fill grid is added before the Bottom panel, so the panel is laid out first and
            // the grid takes the remaining space.
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>
        /// The session is resolved again on each access; the as cast yields null if the resolved
        /// object is not an IDueDiligenceMgmtSession.
        /// </summary>
        private static IDueDiligenceMgmtSession Session
        {
            get { return SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Rows appear in the order in which the returned dictionary enumerates its entries.
            foreach (KeyValuePair<string, AmlAssessmentLevels> level in Session.GetDefaultAssessmentLevels())
            {
                grid.Rows.Add(level.Key, level.Value);
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            var levels = new Dictionary<string, AmlAssessmentLevels>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The indexer overwrites, so two rows with the same name keep the later level.
                levels[(string)row.Cells[0].Value] = (AmlAssessmentLevels)row.Cells[1].Value;
            }
            if (Session.SaveDefaultAssessmentLevels(levels))
            {
                Close();
            }
        }
    }
}
