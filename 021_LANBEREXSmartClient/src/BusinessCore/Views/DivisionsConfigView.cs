/*
 * Loads the business divisions, pairs each with its stored division configuration and matter
 * number sequence, and lets the user add divisions, choose a letterhead template and pick an
 * application skin. LoadSettings must run before Commit, because it fills businessCoreConfig and
 * the tracked divisions list that Commit reads. Commit validates the controls, saves the divisions
 * through the service, copies the results back into the list by position, rebuilds the
 * configuration's division list, applies the skin and saves the configuration through the work
 * item. When the grid's current row changes, that division's number sequence is bound to a second
 * binding source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Security;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class DivisionsConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        private BusinessCoreConfig businessCoreConfig;
        private ItemTrackingList<UIDivision> divisions;
        private bool isSaving = false;

        public DivisionsConfigView()
        {
            InitializeComponent();
        }

        #region ISettingsItemView members

        public void LoadSettings()
        {
            businessCoreConfig = ((BusinessConfigWorkItem)WorkItem).BusinessCoreConfig;

            #region Data binding

            //Populate visual style combo box
            visualStyleComboEdit.Properties.Items.Clear();

            foreach (SkinContainer skin in SkinManager.Default.Skins)
            {
                visualStyleComboEdit.Properties.Items.Add(skin.SkinName);
            }

            if (!string.IsNullOrEmpty(businessCoreConfig.VisualSettings.BackColour))
                try
                {
                    // The stored skin name is used only if it matches an installed skin; otherwise
                    // "Black" is chosen. Any exception is swallowed, which leaves the combo
                    // showing whatever it showed before.
                    visualStyleComboEdit.Text = visualStyleComboEdit.Properties.Items.Cast<string>().Where(vs => vs == businessCoreConfig.VisualSettings.BackColour).FirstOrDefault() ?? "Black";
                }
                catch { }

            //Populate divisions grid view
            divisions = new ItemTrackingList<UIDivision>(BusinessCoreService.FindDivisions(null)
                 .Select(dv => new UIDivision(dv)).ToList());
            
            // AddNew on the binding source, as called by the Add New button, gets a division with
            // an empty configuration and sequence. Commit dereferences DivisionConfig, so a new
            // row must never have it null.
            divisions.AddingNew += (s, e) =>
            {
                e.NewObject = new UIDivision(new Division())
                {
                    DivisionConfig = new BusinessDivisionConfig(),
                    MatterNumberSequence = new NumberSequence()
                };
            };

            var letterheads = ReportRegistryService.FindReports("report://LANBEREX.SmartClient.BusinessCore/Letterhead");
            letterheadsBindingSource.DataSource = letterheads;

            foreach (UIDivision division in divisions)
            {
                // Looks up the stored configuration by DivisionID; FirstOrDefault returns null
                // when the division has none yet.
                division.DivisionConfig = businessCoreConfig.Divisions.FirstOrDefault(dv => dv.DivisionID == division.DivisionID);

                // The sequence name is keyed by division ID, so ID 7 gives a name ending in
                // "Division-7".
                string matterNumberSequenceName = @"sequence://SelbeRa/BusinessCore/MatterNumber/Division-" + division.DivisionID;

                //if new division, create division configuration and configure matter number sequence.
                if (division.DivisionConfig == null)
                {
                    division.DivisionConfig = new BusinessDivisionConfig
                    {
                        DivisionID = division.DivisionID,
                        MatterNumberSequenceName = matterNumberSequenceName
                    };
                }

                //Retrieve the default matter number sequence for the division
                division.MatterNumberSequence = BusinessCoreService.GetNumberSequenceByName(matterNumberSequenceName);
            }

            // Binding the grid here comes after every division has its configuration and sequence,
            // so any row can safely be made current.
            UpdateData(divisions);
            #endregion
        }


        public bool Commit()
        {
            // A failed validation returns false before any service call, and nothing is saved.
            var isValid = this.ValidateChildren();

            if (!isValid) return false;

            if (divisions != null)
            {
                // The loop below pairs the returned array with divisions by index. It therefore
                // relies on the service returning entities in the same order as they were sent,
                // and no more of them than were sent.
                Division[] persisted = BusinessCoreService.SaveDivisions(divisions
                    .Select(dv => dv.Inner).ToArray());

                this.isSaving = true;

                for (int i = 0; i < persisted.Length; i++)
                {
                    // After the persisted entity is applied, DivisionID is read back from the
                    // division, so the configuration takes whatever ID the save produced. A
                    // division with no sequence name gets one built from that ID, for example 12
                    // gives a name ending in "Division-12".
                    divisions[i].Decorate(persisted[i]);
                    divisions[i].DivisionConfig.DivisionID = divisions[i].DivisionID;
                    if (string.IsNullOrEmpty(divisions[i].DivisionConfig.MatterNumberSequenceName))
                        divisions[i].DivisionConfig.MatterNumberSequenceName = @"sequence://SelbeRa/BusinessCore/MatterNumber/Division-" + divisions[i].DivisionID;
                    // The letterhead choice, bound through the template lookup, is copied into the
                    // stored configuration.
                    divisions[i].DivisionConfig.LetterheadVariationID = divisions[i].LetterheadVariationID;
                }
                
                // Replaces the whole list, so configurations for divisions not in the tracked list
                // are dropped.
                businessCoreConfig.Divisions = divisions.Select(dv => dv.DivisionConfig).ToList();
                
                this.isSaving = false;

                var vStyle = visualStyleComboEdit.Text;
                businessCoreConfig.VisualSettings.BackColour = vStyle;

                // The skin is applied at once. A failure is ignored, but the name stays in the
                // saved configuration.
                try
                {
                    UserLookAndFeel.Default.SkinName = vStyle;
                }
                catch { }

                ((BusinessConfigWorkItem)WorkItem).SaveBusinessCoreConfig();
                // Re-reads the configuration after saving, then rebinds the grid to the same list.
                businessCoreConfig = ((BusinessConfigWorkItem)WorkItem).BusinessCoreConfig;
                UpdateData(divisions);
            }

            return true;
        }


        /// <summary>
        /// Edits stay in the in-memory list until LoadSettings rebuilds it.
        /// </summary>
        public void Cancel()
        {
            return;
        }


        #endregion


        #region UIBusinessDivisionConfig

        /// <summary>
        /// Forwards both properties straight to the wrapped configuration, so binding edits change
        /// that object directly.
        /// </summary>
        private class UIBusinessDivisionConfig : Decorator<BusinessDivisionConfig>
        {
            public UIBusinessDivisionConfig(BusinessDivisionConfig inner) : base(inner) { }

            public long DivisionID
            {
                get { return this.Inner.DivisionID; }
                set { this.Inner.DivisionID = value; }
            }

            public string MatterNumberSequenceName
            {
                get { return this.Inner.MatterNumberSequenceName; }
                set { this.Inner.MatterNumberSequenceName = value; }
            }
        }

        #endregion

        #region Service Dependency

        /// <summary>
        /// These properties are filled by the CompositeUI container; LoadSettings and Commit use
        /// them, so both need injection to have happened first.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        #endregion
        #region Divisions

        /// <summary>
        /// AddNew adds the item built by the AddingNew handler and makes it current. The text box
        /// name is copied only when it is non-empty, otherwise the new row keeps its default name.
        /// </summary>
        private void addJournalSimpleButton_Click(object sender, EventArgs e)
        {
            divisionBindingSource.AddNew();

            if (!string.IsNullOrEmpty((string)divisionNameTextEdit.EditValue))
            {
                ((UIDivision)divisionBindingSource.Current).DivisionName = (string)divisionNameTextEdit.EditValue;
            }
        }

        /// <summary>
        /// Current is null when the list is empty, so nothing is loaded then.
        /// </summary>
        private void divisionBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var division = (UIDivision)divisionBindingSource.Current;

            if (division == null) return;

            this.LoadDivision(division);
        }


        private void UpdateData(IList<UIDivision> divisions)
        {
            this.divisionBindingSource.DataSource = divisions;
        }


        /// <summary>
        /// Only the sequence is bound here.
        /// </summary>
        private void UpdateData(BusinessDivisionConfig divisionConfig, NumberSequence matterNumberSequence)
        {
            matterNumberBindingSource.DataSource = matterNumberSequence;
        }

        private void LoadDivision(UIDivision division)
        {
            var divisionConfig = division.DivisionConfig;

            UpdateData(divisionConfig, division.MatterNumberSequence);
        }

        #endregion

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        /// <summary>
        /// Opens access-control management for the focused division's entity, offering the
        /// DivisionOperations set, through the action catalog command id.
        /// </summary>
        private void permissionsButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var division = (UIDivision)divisionGridView.GetFocusedRow();
            ActionCatalog.Execute("O:Infrastructure.ManageACL", this.WorkItem, this, new ACLConfigTarget { Resource = division.Inner, Operations = typeof(DivisionOperations) });
        }
    }
}
