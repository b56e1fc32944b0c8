/*
 * Shows a dialog of checkable search categories (clients, cases and documents, plus an archived
 * variant of each) and lets the user choose which ones the global search covers. OnLoad builds the
 * rows and reads each row's checked state from configuration, passing a default for that row. Save
 * stays disabled until a box is toggled. OnAcceptClicked then writes each row's state back to
 * configuration and adds or removes that row's SearchType in the shared
 * SearchTextBox.GlobalSearchOptions list. Cancel only closes the dialog.
 */
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Search {
    public class DefaultSearchOnForm : CMSForm {
        private System.ComponentModel.IContainer components = null;
        private Panel bottomPanel;
        private Button cancelButton;
        private GroupBox searchOnGroupBox;
        private ListView searchOnListView;
        private Button acceptButton;

        public DefaultSearchOnForm() {
            InitializeComponent();
            // With sorting off, the rows appear in the order OnLoad adds them rather than
            // alphabetically.
            searchOnListView.Sorting = SortOrder.None;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The designer sets the title to "{0} - Search On", so this call puts the current
            // domain in the placeholder.
            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);

            List<ToolStripMenuItem> tslist = new List<ToolStripMenuItem>();
            // Maps display text to a three-slot list: the configuration key, the default passed to
            // the configuration lookup, and the SearchType that goes into the row's Tag. Adding a
            // second entry with the same display text overwrites the first.
            Dictionary<string, List<object>> itemlist = new Dictionary<string, List<object>>();

            itemlist[Local.Instance.GetText(200097)] = new List<object>() {
                "cms.search.clients", true, new SearchType(DefaultInfoTypes.Instance.ClientType, "cms.search.clients")
            };
            itemlist[String.Format("Archived {0}", Local.Instance.GetText(200097))] = new List<object>() {
                "cms.search.archived.clients", true, new SearchType(DefaultInfoTypes.Instance.ClientType, "cms.search.archived.clients", true)
            };
            itemlist[DomainManager.Instance.CasePlural] = new List<object>() {
                "cms.search.cases", true, new SearchType(DefaultInfoTypes.Instance.CaseType, "cms.search.cases")
            };
            itemlist[String.Format("Archived {0}", DomainManager.Instance.CasePlural)] = new List<object>() {
                "cms.search.archived.cases", true, new SearchType(DefaultInfoTypes.Instance.CaseType, "cms.search.archived.cases", true)
            };
            // Document searches default to unchecked, while client and case searches default to
            // checked.
            itemlist["Documents"] = new List<object>() {
                "cms.search.documents", false, new SearchType(DefaultInfoTypes.Instance.DocumentType, "cms.search.documents")
            };
            itemlist["Archived Documents"] = new List<object>() {
                "cms.search.archived.documents", false, new SearchType(DefaultInfoTypes.Instance.DocumentType, "cms.search.archived.documents", true)
            };

            foreach (string m in itemlist.Keys) {
                ListViewItem lvi = new ListViewItem(m);
                lvi.Checked = CMSConfigurationSettings.GetConfigBoolean((string)(itemlist[m])[0], (bool)(itemlist[m])[1]);
                lvi.Tag = (SearchType)(itemlist[m])[2];
                searchOnListView.Items.Add(lvi);
            }
			// Subscribed only after the rows are filled, so the states loaded above are not
			// treated as user edits that enable Save.
			searchOnListView.ItemChecked += new ItemCheckedEventHandler(OnSearchItemCheckChanged);
		}

        void OnSearchItemCheckChanged(object sender, ItemCheckedEventArgs e) {
            // Save starts disabled in the designer; any toggle enables it, and nothing here
            // disables it again.
            acceptButton.Enabled = true;
        }

        private void OnCancelClicked(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnAcceptClicked(object sender, EventArgs e) {
            foreach (ListViewItem l in searchOnListView.Items) {
                try {
                    SearchType st = l.Tag as SearchType;
                    if (st == null) return;
                    if (!String.IsNullOrEmpty(st.ConfigurationKey)) {
                        CMSConfigurationSettings.AppSettings[st.ConfigurationKey] = l.Checked.ToString();
                        CMSConfigurationSettings.AppSettings.SaveDirty();

                    }
                    // The Contains checks keep each SearchType in the shared list at most once and
                    // remove it only when it is present.
                    if (l.Checked && !SearchTextBox.GlobalSearchOptions.Contains(st)) {
                        SearchTextBox.GlobalSearchOptions.Add(st);
                    } else if (!l.Checked && SearchTextBox.GlobalSearchOptions.Contains(st)) {
                        SearchTextBox.GlobalSearchOptions.Remove(st);
                    }
                } catch (Exception ex) {
                    // Caught per row, so a failure on one row is logged and the remaining rows are
                    // still processed.
                    CMSLogger.Logger.Error(ex);
                }
            }
            // Set explicitly because the designer gives the Save button DialogResult.Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.searchOnGroupBox = new System.Windows.Forms.GroupBox();
            this.searchOnListView = new System.Windows.Forms.ListView();
            this.bottomPanel.SuspendLayout();
            this.searchOnGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 267);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(4);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(407, 47);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.acceptButton.Location = new System.Drawing.Point(186, 8);
            this.acceptButton.Margin = new System.Windows.Forms.Padding(4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(100, 28);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.Enabled = false;
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(294, 8);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // searchOnGroupBox
            // 
            this.searchOnGroupBox.Controls.Add(this.searchOnListView);
            this.searchOnGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchOnGroupBox.Location = new System.Drawing.Point(0, 0);
            this.searchOnGroupBox.Margin = new System.Windows.Forms.Padding(6);
            this.searchOnGroupBox.Name = "searchOnGroupBox";
            this.searchOnGroupBox.Padding = new System.Windows.Forms.Padding(6);
            this.searchOnGroupBox.Size = new System.Drawing.Size(407, 267);
            this.searchOnGroupBox.TabIndex = 1;
            this.searchOnGroupBox.TabStop = false;
            this.searchOnGroupBox.Text = "Search On";
            // 
            // searchOnListView
            // 
            this.searchOnListView.CheckBoxes = true;
            this.searchOnListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchOnListView.Location = new System.Drawing.Point(6, 21);
            this.searchOnListView.Margin = new System.Windows.Forms.Padding(4);
            this.searchOnListView.Name = "searchOnListView";
            this.searchOnListView.Size = new System.Drawing.Size(395, 240);
            this.searchOnListView.TabIndex = 2;
            this.searchOnListView.UseCompatibleStateImageBehavior = false;
            this.searchOnListView.View = System.Windows.Forms.View.List;
            // 
            // DefaultSearchOnForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(407, 314);
            this.Controls.Add(this.searchOnGroupBox);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "DefaultSearchOnForm";
            this.Text = "{0} - Search On";
            this.bottomPanel.ResumeLayout(false);
            this.searchOnGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
