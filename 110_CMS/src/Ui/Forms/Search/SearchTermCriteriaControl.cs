/*
 * Holds a vertical stack of search criteria rows above an add row. Each row is built with the same
 * SearchTermTypeBase, and clicking the add row appends another one. Terms collects the terms of
 * the non-empty rows, and a Search raised by any row is re-raised with this control as sender.
 * SavePreferences stores the rows' Field values as one dot-joined string, and LoadPreferences
 * rebuilds the rows from that string so the on-screen order comes back.
 */
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Ui.Preference;
using CMS.Ui.Search;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;


namespace CMS.Ui.Forms.Search {
    public class SearchTermCriteriaControl : CMSPreferenceUserControl {

        /// <summary>
        /// Created once by LoadAddButton; Add brings it to the front after each new row, so it
        /// stays below all the rows.
        /// </summary>
        private AddNewSearchTermCriterialItemControl addNewItemControl = null;
        private SearchTermTypeBase searchTermType = null;
        private System.ComponentModel.IContainer components = null;

        [field: NonSerialized]
        public event EventHandler Search;
        /// <summary>
        /// Walks Controls in collection order, where the newest row comes first, so terms run from
        /// the bottom row up. Rows whose IsEmpty is true are skipped, and an empty list is returned
        /// when none are left.
        /// </summary>
        public List<string> Terms {
            get {
                List<string> terms = new List<string>();
                foreach (Control c in this.Controls) {
                    SearchTermCriterialItemControl sti = c as SearchTermCriterialItemControl;
                    if (sti == null) continue;
                    if (!sti.IsEmpty)
                    {
                        terms.Add(sti.Term);
                    }
                }
                return terms;
            }
        }

        public SearchTermCriteriaControl(SearchTermTypeBase searchTermTypeBase) {
            // Assigned before LoadAddButton because the default row it adds is constructed with
            // this value.
            searchTermType = searchTermTypeBase;
            InitializeComponent();
            LoadAddButton();

        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
        }

        public void LoadAddButton() {
            // The null check makes repeated calls do nothing, so this method creates only one add
            // row and one default row.
            if (this.addNewItemControl == null) {
                this.addNewItemControl = new AddNewSearchTermCriterialItemControl();
                this.addNewItemControl.Dock = System.Windows.Forms.DockStyle.Top;
                this.addNewItemControl.AddClicked += new EventHandler(OnAddCriteriaClicked);
                this.Controls.Add(addNewItemControl);
                Add(); // Add a search criteria item by default
            }
        }

        public override bool LoadPreferences(string instance) {
            if (!base.LoadPreferences(instance))
                return false;

            bool resetPanel = false;
            string panelKey = string.Format("{0}{1}.fields", PREFERENCE_USERCONTROL, instance);
            if (Preferences.ContainsKey(panelKey)) {
                string[] fields = Preferences[panelKey].ToString().Split('.');
                // Fields were saved newest row first, so walking backwards adds the oldest row
                // first. For example, rows R1, R2, R3 saved as "R3.R2.R1" come back as R1, R2, R3
                // from top to bottom.
                for (int i = (fields.Length - 1); i >= 0; i--) {
                    string field = fields[i];
                    // A blank field still produces an empty row, while a field containing
                    // CLICK_TO_SELECT is dropped. The existing rows, including the default one,
                    // are cleared only when the first kept field is found.
                    if (String.IsNullOrWhiteSpace(field) || field.IndexOf(SearchTermCriterialItemControl.CLICK_TO_SELECT, StringComparison.OrdinalIgnoreCase) == -1) {
                        if (!resetPanel) {
                            Clear();
                            resetPanel = true;
                        }
                        SearchTermCriterialItemControl item = this.Add();
                        item.Field = field;
                    }

                }
            }

            return true;

        }

        public override bool SavePreferences(string instance) {
            long ticks = DateTime.Now.Ticks;

            // A fresh case-insensitive dictionary replaces the previous contents before the
            // current size and fields are added.
            Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try {
                Preferences.Add(String.Format("{0}{1}.Height", PREFERENCE_USERCONTROL, instance), this.Height);
                Preferences.Add(String.Format("{0}{1}.Width", PREFERENCE_USERCONTROL, instance), this.Width);


                StringBuilder fields = new StringBuilder();
                foreach (Control c in this.Controls) {
                    SearchTermCriterialItemControl ctrl = c as SearchTermCriterialItemControl;
                    // Rows whose Field contains CLICK_TO_SELECT are left out of the saved string,
                    // so they are not restored on load.
                    if (ctrl == null || !(ctrl.Field.IndexOf(SearchTermCriterialItemControl.CLICK_TO_SELECT, StringComparison.OrdinalIgnoreCase) == -1))
                        continue;
                    if (fields.Length > 0)
                        fields.Append(".");
                    fields.Append(ctrl.Field);
                }

                Preferences.Add(String.Format("{0}{1}.fields", PREFERENCE_USERCONTROL, instance), fields);

                PreferenceController.Instance.SavePreferences(Preferences);
            } catch (Exception e) {
                // Any failure is only logged, and the method still returns true.
                CMSLogger.Logger.Warn("Failed to save Panel preferences", e);
            }
            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - ticks));
            return true;
        }

        public SearchTermCriterialItemControl Add() {
            SearchTermCriterialItemControl control = new SearchTermCriterialItemControl(this.searchTermType);
            control.Dock = System.Windows.Forms.DockStyle.Top;
            control.RemovedClicked += new EventHandler(OnRemoveCriteriaClicked);
            control.Search += new EventHandler(OnSearch);
            this.Controls.Add(control);
            // With Top docking, bringing the new row to the front and then the add row places the
            // new row directly above the add row, which stays at the bottom of the stack.
            control.BringToFront();
            this.addNewItemControl.BringToFront();

            return control;
        }

        private void OnSearch(object sender, EventArgs e) {
            if (this.Search != null)
                this.Search(this, EventArgs.Empty);
        }

        private void Clear() {
            List<Control> searchOptionControls = new List<Control>();
            // Matches are gathered first because removing from Controls while enumerating it would
            // throw.
            foreach (Control c in this.Controls) {
                if (c is SearchTermCriterialItemControl) {
                    searchOptionControls.Add(c);
                }
            }
            foreach (Control c in searchOptionControls) {
                c.Parent.Controls.Remove(c);
            }
        }

        private void OnRemoveCriteriaClicked(object sender, EventArgs e) {
            Control c = sender as Control;
            if (c == null) return;
            this.Controls.Remove(c);
            this.Refresh();
        }

        private void OnAddCriteriaClicked(object sender, EventArgs e) {
            Add();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SearchTermCriteriaControl
            // 
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SearchTermCriteriaControl";
            this.Size = new System.Drawing.Size(300, 32);
            this.ResumeLayout(false);

        }
    }
}
