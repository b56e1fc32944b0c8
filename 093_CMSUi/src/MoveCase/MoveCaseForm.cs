/*
 * Shows a dialog where the user searches for clients and picks one from a result tree that lists
 * only clients. Choosing a client node enables Move and stores that client in ClientDescriptor.
 * Move saves the form's width and height as preferences and closes with OK. Cancel closes without
 * saving. CaseDescriptor must be set before the first search, because each search hides the case's
 * own client from the results.
 */
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Ui.Navigator;
using CMS.Ui.Preference;
using DevExpress.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.MoveCase
{
    /// <summary>
    /// Dialog for selecting the client a case is moved to.
    /// </summary>
    public class MoveCaseForm : Form
    {
        private static String P_MOVECASE_APP_FORM = "moveCaseForm";
        /// <summary>
        /// Combined with "oe.ui.form." and a suffix, this gives keys such as
        /// "oe.ui.form.movecasesearchpanel.Width".
        /// </summary>
        private const string PREFERENCE_KEY = "movecasesearchpanel.";

        /// <summary>
        /// Replaced by a new dictionary on every save and every load.
        /// </summary>
        private Dictionary<String, Object> _preferences = null;
        public Dictionary<String, Object> Preferences
        {
            get { return _preferences; }
            set { _preferences = value; }
        }

        private SearchTextBox searchTextBox;
        public ICaseInfoDescriptor CaseDescriptor { get; set; }
        /// <summary>
        /// Holds the last client node selected and keeps that value if the selection later moves to
        /// a non-client node.
        /// </summary>
        public IClientInfoDescriptor ClientDescriptor { get; set; }

        /// <summary>
		/// Constructor
		/// </summary>
        public MoveCaseForm(ICaseInfoDescriptor caseDes)
        {
            // Must run first, because CustomInitializeComponent wires handlers onto the buttons
            // and split panels created here.
            InitializeComponent();
            CustomInitializeComponent();
            this.CaseDescriptor = caseDes;
        }

        private SearchNavigatorPanel searchNavPanel;

        /// <summary>
        /// Puts the search box in the top panel and the results tree in the bottom panel, with
        /// folders, cases and menus turned off, and routes tree selection changes to OnMouseUp.
        /// </summary>
        private void CustomInitializeComponent()
        {
            searchTextBox = new SearchTextBox();
            searchTextBox.Dock = DockStyle.Fill;
            this.searchTextBox.ShowDefaultSearchOn = false;
            this.searchTextBox.ShowOptions = false;
            this.searchTextBox.ShowHistoryButton(false);
            this.searchTextBox.Search += new EventHandler(OnSearch);
            this.MoveButton.Click += new EventHandler(MoveButton_Click);
            this.CancelMoveButton.Click += new EventHandler(CancelButton_Click);

            this.splitContainer1.Panel1.AddControl(this.searchTextBox);

            searchNavPanel = new SearchNavigatorPanel();
            searchNavPanel.Dock = DockStyle.Fill;
            searchNavPanel.Viewer.InnerTreeView.DisplayArchiveFolders = false;
            searchNavPanel.Viewer.InnerTreeView.DisplayClientFolders = false;
            searchNavPanel.Viewer.InnerTreeView.EnableMenuOptions = false;
            searchNavPanel.Viewer.InnerTreeView.DisplayClientCases = false;
            searchNavPanel.Viewer.InnerTreeView.AfterSelect += new TreeViewEventHandler(OnMouseUp);
            this.splitContainer1.Panel2.AddControl(searchNavPanel);
        }

        /// <summary>
        /// Runs on the tree's AfterSelect, so Move is enabled only while a client node is selected.
        /// </summary>
        private void OnMouseUp(object sender, EventArgs e)
        {
            InfoTreeNode selectedNode = (InfoTreeNode)this.searchNavPanel.Viewer.InnerTreeView.SelectedNode;
            if (selectedNode == null)
                MoveButton.Enabled = false;
            else if (selectedNode is ClientTreeNode)
            {
                // If the node's descriptor is not a client descriptor, this is null while Move is
                // still enabled.
                this.ClientDescriptor = selectedNode.InfoDescriptor as IClientInfoDescriptor;
                MoveButton.Enabled = true;
            }
            else
            {
                MoveButton.Enabled = false;
            }
        }

        private void MoveButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK; SavePreferences
            // catches its own errors, so a failed save does not stop the close.
            this.DialogResult = DialogResult.OK;
            this.SavePreferences();
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // The size is not saved on cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnSearch(object sender, EventArgs e)
        {
            List<SearchType> searchTypes = new List<SearchType>();
            // Restricts the search to the client type.
            searchTypes.Add(new SearchType(DefaultInfoTypes.Instance.ClientType, "cms.search.clients", false));
            // Hides the case's current client, so it cannot be picked as the target.
            this.searchNavPanel.Viewer.InnerTreeView.HideCurrentClient = this.CaseDescriptor.ClientId;
            this.searchNavPanel.Search(this.searchTextBox.Text, searchTypes, new List<string>(0));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Restores the saved size before the form is first shown.
            this.LoadPreferences(P_MOVECASE_APP_FORM);
        }

        public bool SavePreferences()
        {
            try
            {
                // Prepare for preferences
                string keyPrefix = "oe.ui.form." + PREFERENCE_KEY;
                // Only width and height are stored, in a case-insensitive dictionary.
                this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                //Save size
                this.Preferences.Add(keyPrefix + "Width", this.Width);
                this.Preferences.Add(keyPrefix + "Height", this.Height);

                PreferenceController.Instance.SavePreferences(this.Preferences);
                return true;

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error saving user preferences for movecasesearchpanel.", ex);
                return false;
            }
        }

        public bool LoadPreferences(string instance)
        {
            string keyPrefix = "oe.ui.form." + PREFERENCE_KEY;

            // Reads every stored preference whose key starts with the prefix.
            this.Preferences = PreferenceController.Instance.ReadPreferences(keyPrefix);

            //Apply all preferences to all applicable controls
            foreach (KeyValuePair<string, object> pair in this.Preferences)
            {
                try
                {
                    // Values are expected as strings, for example "800" sets Width to 800; a
                    // non-string or non-numeric value throws and is logged for that key only, so
                    // the other entries still apply.
                    if (pair.Key.Contains("Width"))
                    {
                        int width = int.Parse(pair.Value as string);
                        this.Width = width;
                    }
                    else if (pair.Key.Contains("Height"))
                    {
                        int height = int.Parse(pair.Value as string);
                        this.Height = height;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + pair.Key, e);
                }
            }

            // Returns true even when entries failed to apply.
            return true;
        }



        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.MoveButton = new System.Windows.Forms.Button();
            this.CancelMoveButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(8, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(735, 351);
            this.splitContainer1.SplitterDistance = 39;
            this.splitContainer1.TabIndex = 3;
            // 
            // MoveButton
            // 
            this.MoveButton.Enabled = false;
            this.MoveButton.Location = new System.Drawing.Point(532, 9);
            this.MoveButton.Name = "MoveButton";
            this.MoveButton.Size = new System.Drawing.Size(88, 23);
            this.MoveButton.TabIndex = 0;
            this.MoveButton.Text = "Move";
            this.MoveButton.UseVisualStyleBackColor = true;
            // 
            // CancelMoveButton
            // 
            this.CancelMoveButton.Location = new System.Drawing.Point(636, 9);
            this.CancelMoveButton.Name = "CancelMoveButton";
            this.CancelMoveButton.Size = new System.Drawing.Size(88, 23);
            this.CancelMoveButton.TabIndex = 1;
            this.CancelMoveButton.Text = "Cancel";
            this.CancelMoveButton.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.CancelMoveButton);
            this.panel3.Controls.Add(this.MoveButton);
            this.panel3.Location = new System.Drawing.Point(8, 378);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(735, 40);
            this.panel3.TabIndex = 2;
            // 
            // MoveCaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 431);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.splitContainer1);
            this.Icon = Resources.App;
            this.Name = "MoveCaseForm";
            this.Text = "MoveCaseForm";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button MoveButton;
        private System.Windows.Forms.Button CancelMoveButton;
        private System.Windows.Forms.Panel panel3;
    }
}
