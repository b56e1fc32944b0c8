/*
 * A checkbox dialog for choosing one or more booklets for the info descriptor passed to the
 * constructor. The caller sets Briefs to fill the list, and a "Default" entry is added if no
 * booklet has that name. LoadPreferences then re-checks the booklet used last time for this
 * descriptor ID. On Finish, a checked Default entry that has no booklet yet is created and
 * announced, the first checked booklet's ID is saved as the new preference, and the dialog closes
 * with OK. The caller then reads the checked booklets back through Briefs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Config;
using CMS.Business.Booklet;
using CMS.Ui.Forms;
using CMS.Ui.Timesheet;
using CMS.Ui.Preference;
using CMS.Business.Util;


namespace CMS.Ui.Archive.Util
{
	public class BriefNameSelectionForm : AutoTimesheetForm, ITimeTrackOrphan, IPreference
	{
        /// <summary>
        /// Preference key parts. SavePreferences joins them as prefix + instance + suffix, so
        /// instance "bookletControl.42" gives "oe.ui.booklet.bookletControl.42.LastUsed", and
        /// LoadPreferences reads by the prefix + instance part.
        /// </summary>
        public const string P_TAB_CONTROL = "oe.ui.booklet.";
        public const string P_BOOKLET_TAB_CONTROL = "bookletControl";
        public const string P_SELECTED_TAB = ".LastUsed";

		#region designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
        private Button newButton;
        private GroupBox briefsGroupBox;
        private ListView briefListView;
        private string briefTitle = string.Empty;
        /// <summary>
        /// Case-insensitive keys; SavePreferences and LoadPreferences replace this whole dictionary
        /// rather than merging into it.
        /// </summary>
        private Dictionary<string, Object> preferences = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region properties

        /// <summary>
        /// Returns only checked items whose Tag is a booklet. The Default placeholder has no Tag
        /// until okButton_Click creates its booklet, so it only appears here after Finish.
        /// </summary>
        public List<IBooklet> Briefs
        {
            get
            {
                List<IBooklet> selectedBriefs = new List<IBooklet>();
                foreach (ListViewItem listViewItem in this.briefListView.CheckedItems)
                {
                    if (listViewItem.Tag is IBooklet)
                    {
                        selectedBriefs.Add(listViewItem.Tag as IBooklet);
                    }
                }
                return selectedBriefs;
            }
            // Appends to the list without clearing it and skips null entries; _infoDes must
            // already be set, because the preference key uses its ID.
            set
            {
                Boolean defaultBriefContains = false;

                foreach (IBooklet brief in value)
                {
                    if (brief != null)
                    {
                        //check to see whether the existing collection of briefs has a default brief record
                        if (string.Compare(brief.Name, DEFAULT_BRIEF, true) == 0)
                        {
                            defaultBriefContains = true;
                        }

                        ListViewItem listViewItem = new ListViewItem(brief.Name);
                        listViewItem.Tag = brief;
                        this.briefListView.Items.Add(listViewItem);
                    }
                }

                // Runs after the supplied booklets are added so their IDs can be matched, and
                // before the placeholder is added, which has no Tag and so is never touched by the
                // preference check.
                this.LoadPreferences(P_BOOKLET_TAB_CONTROL + "." + _infoDes.ID.ToString());

                if (!defaultBriefContains)
                {
                    // The placeholder starts checked only when nothing else is checked, for
                    // example when there is no saved preference or its ID matches no booklet.
                    this.briefListView.Items.Add(DEFAULT_BRIEF).Checked = (this.briefListView.CheckedItems.Count == 0);
                }
            }
        }

        public String BriefTitle
        {
            set
            {
                this.briefTitle = value;
                // Replaces the "{0}" placeholder set by the designer; a second call finds no
                // placeholder, so the title only takes effect the first time it is set.
                this.briefsGroupBox.Text = string.Format(this.briefsGroupBox.Text, value);
                // The designer text "{0} - {1} Addition" becomes the domain name followed by the
                // title.
                this.Text = string.Format(this.Text, DomainManager.Instance.Domain, value);
            }
        }

		public IDDInfoDescriptor InfoDes
		{
			get { return _infoDes; }
			set { _infoDes = value; }
		}

		#endregion

		#region class variables

		private IDDInfoDescriptor _infoDes;

		#endregion

        #region constructors

        public BriefNameSelectionForm(IDDInfoDescriptor infoDes)
        {
            this.InfoDes = infoDes;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

		#region methods

		/// <summary>
		/// Validates the selection, turns a checked Default placeholder into a stored booklet,
		/// saves the last-used preference, then closes with OK; if nothing is checked, a message is
		/// shown and the dialog stays open.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
            if (this.briefListView.CheckedItems.Count == 0)
            {
                MessageBox.Show("At least one " + this.briefTitle + " must be selected before attempting to continue.",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }

            foreach (ListViewItem listViewItem in this.briefListView.CheckedItems)
            {
                // Case-insensitive match. An item named Default that already carries a booklet (a
                // real one, or one created on an earlier Finish) is left alone, so a booklet is
                // created at most once per item.
                if (string.Compare(listViewItem.Text, DEFAULT_BRIEF, true) == 0)
                {
                    if (listViewItem.Tag == null)
                    {
                        List<IBookletContent> briefSections = new List<IBookletContent>();
                        IBooklet defaultBrief = new BookletImpl();

                        defaultBrief.Name = DEFAULT_BRIEF;
                        defaultBrief.Description = string.Format("Generated from {0} profile",
                                                                    DomainManager.Instance.CaseSingular);
                        defaultBrief.InfoId = this._infoDes.ID;

                        // The setting defaults to true; when it is false, the booklet is created
                        // with an empty section list.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.booklet.headings.profile", true))
                        {
                            briefSections = defaultBrief.ApplyCaseProfile(this._infoDes);
                        }

                        // The returned ID is copied onto the local object so that the notification
                        // and later preference saving use the stored ID.
                        int id = BookletMgmtSessionSingleton.Instance.CreateBooklet(defaultBrief, briefSections,
                                                                                    Authentication.Instance.LoggedOnUser.
                                                                                        ID);
                        defaultBrief.ID = id;

                        // Publishes a BOOKLET CREATE event carrying the new booklet so other parts
                        // of the UI can react.
                        EventSinkResponse.Instance.
                            Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, 
                                                             NotificationType.CREATE, defaultBrief));

                        listViewItem.Tag = defaultBrief;
                    }
                }
            }

            // Runs after creation so that, when the Default entry is the first checked item, its
            // new ID is the one remembered.
            this.SavePreferences(P_BOOKLET_TAB_CONTROL + "." + _infoDes.ID.ToString());

			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

        /// <summary>
        /// Opens NewBriefForm for the same descriptor and adds its booklet as a checked entry.
        /// </summary>
        private void newButton_Click(object sender, EventArgs e)
        {
            NewBriefForm panel = new NewBriefForm(InfoDes);
            panel.BriefTitle = this.briefTitle;
            panel.StartPosition = FormStartPosition.CenterParent;

            if (panel.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            IBooklet brief = panel.Brief;

            // Case-insensitive name check: if any existing item has the same name, the returned
            // booklet is not added to the list.
            foreach (ListViewItem listViewItem in this.briefListView.Items)
            {
                if (string.Compare(listViewItem.Text, brief.Name, true) == 0)
                {
                    return;
                }
            }

            ListViewItem newBrief = new ListViewItem(brief.Name);
            newBrief.Tag = brief;
            this.briefListView.Items.Add(newBrief).Checked = true;
        }

        #endregion

        #region properties

        /// <summary>
        /// Stores only the first checked item's booklet ID. Nothing is written when no item is
        /// checked, and a warning is logged when that item has no booklet Tag. Exceptions are
        /// logged, and the method returns true in every case; the elapsed ticks feed only the debug
        /// log.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            long elapsed = System.DateTime.Now.Ticks;

            try
            {
                //store the values of the current tab control so we can know which is selected initially when next loaded                
                if (this.briefListView.CheckedItems.Count > 0)
                {
                    if (this.briefListView.CheckedItems[0].Tag is IBooklet)
                    {
                        IBooklet selectedBooklet = this.briefListView.CheckedItems[0].Tag as IBooklet;

                        // A fresh dictionary, so only this one key is passed to the controller.
                        Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        Preferences.Add(String.Format("{0}{1}{2}", P_TAB_CONTROL, instance, P_SELECTED_TAB), selectedBooklet.ID);

                        PreferenceController.Instance.SavePreferences(Preferences);
                    }
                    else
                    {
                        CMSLogger.Logger.Warn("Failed to save user preferences for " + instance + " - Tab is not of type IBooklet.");
                    }
                }
            }
            catch (System.Exception err)
            {
                CMSLogger.Logger.Warn("Failed to save user preferences for " + instance, err);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new System.TimeSpan(System.DateTime.Now.Ticks - elapsed).ToString());

            return true;
        }


        /// <summary>
        /// Replaces Preferences with what the controller returns for the prefix + instance key. For
        /// each key containing ".LastUsed", it checks the item whose booklet ID matches and
        /// unchecks every other booklet item; items without a booklet Tag are left as they are. A
        /// value that fails to parse is logged as a warning, and the method still returns true.
        /// </summary>
        public bool LoadPreferences(string instance)
        {
            long elapsed = System.DateTime.Now.Ticks;

            //get the preferences for this instance of the users screen
            Preferences = PreferenceController.Instance.ReadPreferences(String.Format("{0}{1}", P_TAB_CONTROL, instance));

            try
            {
                //load the initially selected tab control
                foreach (KeyValuePair<string, object> obj in Preferences)
                {
                    if (obj.Key.Contains(P_SELECTED_TAB))
                    {
                        // If several keys match, each one reapplies the check state, so the last
                        // one enumerated decides the result.
                        int selectedBookletID = System.Int32.Parse(obj.Value.ToString());

                        foreach (ListViewItem listViewItem in this.briefListView.Items)
                        {
                            if (listViewItem.Tag is IBooklet)
                            {
                                if ((listViewItem.Tag as IBooklet).ID == selectedBookletID)
                                {
                                    listViewItem.Checked = true;
                                }
                                else
                                {
                                    listViewItem.Checked = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                CMSLogger.Logger.Warn("Failed to load user preferences for " + instance, err);
            }

            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new System.TimeSpan(System.DateTime.Now.Ticks - elapsed).ToString());

            return true;
        }

        public Dictionary<string, Object> Preferences
        {
            get { return this.preferences; }
            set { this.preferences = value; }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: the list fills the group box, which fills the area above the docked
		/// bottom panel. Enter triggers Finish and Escape triggers Cancel.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BriefNameSelectionForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.newButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.briefsGroupBox = new System.Windows.Forms.GroupBox();
            this.briefListView = new System.Windows.Forms.ListView();
            this.fixBottomPanel.SuspendLayout();
            this.briefsGroupBox.SuspendLayout();
            this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.newButton);
			this.fixBottomPanel.Controls.Add(this.okButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 127);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(423, 48);
			this.fixBottomPanel.TabIndex = 1;
            // 
            // newButton
            // 
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.newButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.newButton.Location = new System.Drawing.Point(178, 8);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(75, 21);
            this.newButton.TabIndex = 0;
            this.newButton.Text = "&New";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(259, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&Finish";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(340, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // briefsGroupBox
            // 
            this.briefsGroupBox.Controls.Add(this.briefListView);
            this.briefsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.briefsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.briefsGroupBox.Name = "briefsGroupBox";
            this.briefsGroupBox.Size = new System.Drawing.Size(423, 127);
            this.briefsGroupBox.TabIndex = 2;
            this.briefsGroupBox.TabStop = false;
            this.briefsGroupBox.Text = "{0}";
            // 
            // briefListView
            // 
            this.briefListView.CheckBoxes = true;
            this.briefListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.briefListView.Location = new System.Drawing.Point(3, 16);
            this.briefListView.Name = "briefListView";
            this.briefListView.Size = new System.Drawing.Size(417, 108);
            this.briefListView.TabIndex = 0;
            this.briefListView.UseCompatibleStateImageBehavior = false;
            this.briefListView.View = System.Windows.Forms.View.List;
			// 
			// BriefNameSelectionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(423, 175);
            this.Controls.Add(this.briefsGroupBox);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "BriefNameSelectionForm";
			this.Text = "{0} - {1} Addition";
			this.fixBottomPanel.ResumeLayout(false);
            this.briefsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

        #region constants

        /// <summary>
        /// Name of the placeholder entry; every comparison against it ignores case.
        /// </summary>
        private static string DEFAULT_BRIEF = "Default";

        #endregion

    }
}
