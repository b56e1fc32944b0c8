/*
 * Loads the safe custody configuration from the business core service and shows its number
 * sequences in a grid; each entry owns three sequences (packet, deed and transit money). The
 * fields of the selected entry are shown in text edits. Each edit's Validating handler writes its
 * text back into the selected entry's sequence and refreshes a preview of the next number. Commit
 * validates, saves the configuration, then saves every entry's three sequences. LoadSettings must
 * run first, because both fields stay null until it does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using Configuration = LANBEREX.BusinessCore.Interface.Configuration;

namespace LANBEREX.SmartClient.BusinessCore.Views
{

    /// <summary>
    /// Displays the safe custody number sequence configuration
    /// </summary>
    [SmartPart]
    public partial class SafeCustodyConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// Fetched in LoadSettings. Commit replaces its NumberSequences with the edited list before
        /// it is saved.
        /// </summary>
        private Configuration.SafeCustodyConfig safeCustodyConfig;

        /// <summary>
        /// A copy of the configuration's entries held in a BindingList, so that rows the grid adds
        /// or removes are reflected in the list that Commit saves.
        /// </summary>
        private BindingList<Configuration.SafeCustodySequence> numberSequences;

        #region Contructors

        public SafeCustodyConfigView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the application settings.
        /// </summary>
        public void LoadSettings()
        {
            safeCustodyConfig = BusinessCoreService.GetSafeCustodyConfig();
            numberSequences = new BindingList<Configuration.SafeCustodySequence>();

            safeCustodyConfig.NumberSequences.ForEach(delegate(Configuration.SafeCustodySequence ns) { numberSequences.Add(ns); });
            // AddNew raises this event. The new entry gets a fresh Guid and three empty
            // NumberSequence objects named after its own sequence names, so the handlers and
            // Commit can dereference them without a service lookup.
            numberSequences.AddingNew +=
                delegate(object s, AddingNewEventArgs e)
                {
                    e.NewObject = new Configuration.SafeCustodySequence {ID = Guid.NewGuid()};
                    var newSeq = (Configuration.SafeCustodySequence) e.NewObject;
                    newSeq.PacketSequence = new NumberSequence { SequenceName = newSeq.PacketSequenceName };
                    newSeq.DocumentSequence = new NumberSequence { SequenceName = newSeq.DocumentSequenceName };
                    newSeq.TransitMoneySequence = new NumberSequence { SequenceName = newSeq.TransitMoneySequenceName };
                };

            safeCustodyBindingSource.DataSource = numberSequences;
            // Each entry loaded from the configuration has its three sequences fetched from the
            // service by name.
            numberSequences.ForEach(delegate(Configuration.SafeCustodySequence ns)
            {
                ns.PacketSequence = BusinessCoreService.GetNumberSequenceByName(ns.PacketSequenceName);
                ns.DocumentSequence = BusinessCoreService.GetNumberSequenceByName(ns.DocumentSequenceName);
                ns.TransitMoneySequence = BusinessCoreService.GetNumberSequenceByName(ns.TransitMoneySequenceName);
            });

            // Current is null when the configuration has no entries, and then the edits are left
            // as they are.
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            if (selectedSequence != null)
                UpdateTextEdit(selectedSequence);
        }

        /// <summary>
        /// Commit the settings.
        /// </summary>
        public bool Commit()
        {
            // ValidateChildren raises Validating on the child controls, which runs the handlers
            // below and copies any pending text into the selected entry. A false result stops the
            // save.
            if (!ValidateChildren())
                return false;

            // The configuration is saved before the sequences. The sequences are saved one call
            // each, three per entry.
            safeCustodyConfig.NumberSequences = numberSequences;

            BusinessCoreService.SaveSafeCustodyConfig(safeCustodyConfig);

            numberSequences.ForEach(
                        delegate(Configuration.SafeCustodySequence ns)
                        {
                            BusinessCoreService.SaveNumberSequence(ns.PacketSequence);
                            BusinessCoreService.SaveNumberSequence(ns.DocumentSequence);
                            BusinessCoreService.SaveNumberSequence(ns.TransitMoneySequence);
                        });



            return true;
        }

        /// <summary>
        /// Cancel the settings.
        /// </summary>
        public void Cancel()
        {
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// This and the next five handlers all act on the current row. None of them sets e.Cancel,
        /// so focus can always leave the edit.
        /// </summary>
        private void scPacketNumberFormatTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            selectedSequence.PacketSequence.Format = scPacketFormatTextEdit.Text;
            UpdatePacketNumberFormat();
        }

        private void scPacketLastNumTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            long packetNum;
            // Text that does not parse leaves the stored Value unchanged. The preview below
            // reparses the same text, so it is not updated either.
            if (long.TryParse(scPacketLastNumTextEdit.Text, out packetNum))
            {
                selectedSequence.PacketSequence.Value = packetNum;
            }
            UpdatePacketNumberFormat();
        }

        private void deedNumberFormatTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            selectedSequence.DocumentSequence.Format = deedNumberFormatTextEdit.Text;
            UpdateDeedNumberFormat();
        }

        private void lastDeedNumberTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            long deedNum;
            if (long.TryParse(lastDeedNumberTextEdit.Text, out deedNum))
            {
                selectedSequence.DocumentSequence.Value = deedNum;
            }
            UpdateDeedNumberFormat();
        }

        private void transitDeedNumberFormatTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            selectedSequence.TransitMoneySequence.Format = transitDeedNumberFormatTextEdit.Text;
            UpdateTransitDeedNumberFormat();
        }

        private void lastTransitDeedNumberTextEdit_Validating(object sender, CancelEventArgs e)
        {
            var selectedSequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            long deedNum;
            if (long.TryParse(lastTransitDeedNumberTextEdit.Text, out deedNum))
            {
                selectedSequence.TransitMoneySequence.Value = deedNum;
            }
            UpdateTransitDeedNumberFormat();
        }

        /// <summary>
        /// Builds a custom numeric format in which every non-digit is escaped with a backslash, so
        /// it prints literally while the digits stay as placeholders. For example, format "SC0000"
        /// with last number 41 gives the pattern "\S\C0000", and 42 prints as "SC0042". The method
        /// reads the text edits, not the stored sequence.
        /// </summary>
        private void UpdatePacketNumberFormat()
        {
            long packetNum;

            if (long.TryParse(scPacketLastNumTextEdit.Text, out packetNum))
            {
                var numberFormat = new StringBuilder();
                foreach (char formatChar in scPacketFormatTextEdit.Text)
                {
                    if (!char.IsNumber(formatChar))
                        numberFormat.Append("\\");
                    numberFormat.Append(formatChar);
                }
                scPacketNextNumTextEdit.Text = (packetNum + 1).ToString(numberFormat.ToString());
            }
        }

        /// <summary>
        /// Uses the format text directly as a .NET numeric format string. For example, "000" with
        /// last number 7 shows "008". If the format throws FormatException, the exception is
        /// swallowed and the preview keeps its previous text.
        /// </summary>
        private void UpdateDeedNumberFormat()
        {
            long deedNum;

            if (long.TryParse(lastDeedNumberTextEdit.Text, out deedNum))
            {
                try
                {
                    exampleDeedNumberTextEdit.Text = (deedNum + 1).ToString(deedNumberFormatTextEdit.Text);
                }
                catch (FormatException)
                {
                }
            }
        }

        /// <summary>
        /// Same as the deed preview. Letters that are not format specifiers print literally, so
        /// "TM00" with last number 4 shows "TM05".
        /// </summary>
        private void UpdateTransitDeedNumberFormat()
        {
            long deedNum;

            if (long.TryParse(lastTransitDeedNumberTextEdit.Text, out deedNum))
            {
                try
                {
                    exampleTransitDeedNumberTextEdit.Text = (deedNum + 1).ToString(transitDeedNumberFormatTextEdit.Text);
                }
                catch (FormatException)
                {
                }
            }
        }

        /// <summary>
        /// Raised when the focused grid row changes. Current is null once the list is empty, and
        /// then the edits keep their old values.
        /// </summary>
        private void safeCustodyBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var sequence = (Configuration.SafeCustodySequence)safeCustodyBindingSource.Current;
            if (sequence == null)
                return;

            UpdateTextEdit(sequence);
        }

        /// <summary>
        /// For each sequence the value and format are set before the preview is refreshed, because
        /// the preview methods read both text edits.
        /// </summary>
        private void UpdateTextEdit(Configuration.SafeCustodySequence sequence)
        {
            scPacketLastNumTextEdit.EditValue = sequence.PacketSequence.Value;
            scPacketFormatTextEdit.EditValue = sequence.PacketSequence.Format;
            UpdatePacketNumberFormat();
            lastDeedNumberTextEdit.EditValue = sequence.DocumentSequence.Value;
            deedNumberFormatTextEdit.EditValue = sequence.DocumentSequence.Format;
            UpdateDeedNumberFormat();
            lastTransitDeedNumberTextEdit.EditValue = sequence.TransitMoneySequence.Value;
            transitDeedNumberFormatTextEdit.EditValue = sequence.TransitMoneySequence.Format;
            UpdateTransitDeedNumberFormat();
        }
        #endregion



        /// <summary>
        /// AddNew raises the list's AddingNew event, which builds the entry. The list index is then
        /// turned into a grid row handle so the new row gets focus and its Name cell opens for
        /// editing.
        /// </summary>
        private void addSequenceButton_Click(object sender, EventArgs e)
        {
            var newSequence = numberSequences.AddNew();
            safeCustodyGridView.FocusedRowHandle = safeCustodyGridView.GetRowHandle(numberSequences.IndexOf(newSequence));
            safeCustodyGridView.FocusedColumn = colName;
            safeCustodyGridView.ShowEditor();
        }

        /// <summary>
        /// At least one entry is always kept. Only the focused row is removed.
        /// </summary>
        private void removeSequenceButton_Click(object sender, EventArgs e)
        {
            if (numberSequences.Count > 1)
            {
                Configuration.SafeCustodySequence seq = (Configuration.SafeCustodySequence)safeCustodyGridView.GetRow(safeCustodyGridView.FocusedRowHandle);
                numberSequences.Remove(seq);
            }
        }


        /// <summary>
        /// Injected by the CompositeUI container. LoadSettings, Commit and the sequence lookups all
        /// call through it.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
    }
}
