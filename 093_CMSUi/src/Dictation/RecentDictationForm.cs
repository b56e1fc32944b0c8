/*
 * Dialog that lists the files in the Dictations\Assigned folder under the configured work-area
 * root. The user can tick files to retrieve or delete them from disk. InitializeData must run
 * after construction, because the folder path is only set during construction, and a false result
 * means there is nothing to list. On OK the RestoreDictations property yields the ticked file
 * paths. Purge asks for Yes/No confirmation, then deletes the ticked files, or every listed file
 * when none are ticked, and removes each deleted file from the list.
 */
using CMS.Business.Config;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Dictation.ListView;
using CMS.Ui.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
namespace CMS.Ui.Dictation
{
    public class RecentDictationForm : System.Windows.Forms.Form
    {
        private RecentDictationsListView recentDictationListView;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button retrieveButton;
        private System.Windows.Forms.Button purgeButton;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set once in CustomInitializeComponent and read by InitializeData.
        /// </summary>
        private string recentDictationsLocation = string.Empty;

        /// <summary>
        /// Constructor for <see cref="RecentDictationForm" />
        /// </summary>
        public RecentDictationForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds the list view created outside the
            // designer code, replaces the title with the domain name and computes the dictation
            // folder path.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Gets all the checked <see cref="RecentDictationListViewItem" />s to restore
        /// </summary>
        /// <returns>The checked <see cref="RecentDictationListViewItem" />s</returns>
        public ArrayList RestoreDictations
        {
            get
            {
                // Returns file path strings rather than list items, in CheckedItems order. The
                // list is empty when nothing is ticked.
                ArrayList restoreDictations = new ArrayList();

                foreach (RecentDictationListViewItem dictationItem in recentDictationListView.CheckedItems)
                {
                    restoreDictations.Add(dictationItem.Filename);
                }

                return restoreDictations;
            }
        }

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

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecentDictationForm));
            this.closeButton = new System.Windows.Forms.Button();
            this.retrieveButton = new System.Windows.Forms.Button();
            this.purgeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.closeButton.Location = new System.Drawing.Point(341, 432);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 21);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "&Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // retrieveButton
            // 
            this.retrieveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.retrieveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.retrieveButton.Location = new System.Drawing.Point(258, 432);
            this.retrieveButton.Name = "retrieveButton";
            this.retrieveButton.Size = new System.Drawing.Size(75, 21);
            this.retrieveButton.TabIndex = 2;
            this.retrieveButton.Text = "&Retrieve";
            this.retrieveButton.Click += new System.EventHandler(this.retrieveButton_Click);
            // 
            // purgeButton
            // 
            this.purgeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.purgeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.purgeButton.Location = new System.Drawing.Point(175, 432);
            this.purgeButton.Name = "purgeButton";
            this.purgeButton.Size = new System.Drawing.Size(75, 21);
            this.purgeButton.TabIndex = 3;
            this.purgeButton.Text = "&Purge";
            this.purgeButton.Click += new System.EventHandler(this.purgeButton_Click);
            // 
            // RecentDictationForm
            // 
            this.AcceptButton = this.retrieveButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(424, 470);
            this.Controls.Add(this.purgeButton);
            this.Controls.Add(this.retrieveButton);
            this.Controls.Add(this.closeButton);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "RecentDictationForm";
            this.Text = "CMS - Recent Dictations";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The path is plain concatenation, so a root of C:\Work gives C:\Work\Dictations\Assigned.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = DomainManager.Instance.Domain + " - Recent Dictations";
            this.recentDictationListView = new RecentDictationsListView();
            this.recentDictationListView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.recentDictationListView.Location = new Point(8, 8);
            this.recentDictationListView.Name = "recentDictationListView";
            this.recentDictationListView.Size = new Size(408, 416);
            this.recentDictationListView.TabIndex = 0;
            this.Controls.Add(this.recentDictationListView);
            recentDictationListView.InitializeData();
            StringBuilder sb = new StringBuilder();
            sb.Append(CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
            sb.Append(@"\Dictations\Assigned");
            recentDictationsLocation = sb.ToString();
        }

        /// <summary>
        /// Initializes the <see cref="RecentDictationForm" />
        /// </summary>
        /// <returns>True if successful</returns>
        public bool InitializeData()
        {
            // Returns false for a missing or empty folder, leaving the list empty. Subfolders are
            // not listed, since GetFiles returns files only.
            if (!Directory.Exists(recentDictationsLocation))
            {
                return false;
            }
            string[] dictationFiles = Directory.GetFiles(recentDictationsLocation);
            if (dictationFiles.Length == 0)
            {
                return false;
            }
            foreach (string file in dictationFiles)
            {
                // Adds one list item per file path, in the order Directory.GetFiles returns them.
                RecentDictationListViewItem item = new RecentDictationListViewItem(file);
                this.recentDictationListView.Items.Add(item);
            }
            return true;
        }

        private void closeButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// OK is only set with at least one ticked item, so RestoreDictations read after OK is
        /// never empty.
        /// </summary>
        private void retrieveButton_Click(object sender, System.EventArgs e)
        {
            if (this.recentDictationListView.CheckedItems.Count == 0)
            {
                MessageBox.Show("At least one recent dictation must be selected in order to proceed.",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// With no ticks, purge means everything listed, not nothing.
        /// </summary>
        private void purgeButton_Click(object sender, System.EventArgs e)
        {
            if (this.recentDictationListView.CheckedItems.Count == 0)
            {
                PurgeAll();
            }
            else
            {
                PurgeSelected();
            }
        }

        private void PurgeAll()
        {
            if (MessageBox.Show("Are you sure you want to Delete the entire cache of your recent Dictation?",
                                DomainManager.Instance.Domain + " - Purge Recent Dictations",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            foreach (RecentDictationListViewItem item in recentDictationListView.Items)
            {
                // Files already gone are skipped and stay listed, so they count toward the
                // not-all-removed notice below.
                if (!File.Exists(item.Filename))
                {
                    continue;
                }
                try
                {
                    // Clearing attributes first lets read-only files be deleted.
                    File.SetAttributes(item.Filename, FileAttributes.Normal);
                    File.Delete(item.Filename);
                    recentDictationListView.Items.Remove(item);
                }
                catch (Exception)
                {
                    //if something takes a lock on the file, then we will fail in here... however for a delete, we don't
                    //really care...
                }
            }
            // Any item left in the list, whether its file was locked or already missing, triggers
            // this notice.
            if (recentDictationListView.Items.Count != 0)
            {
                MessageBox.Show("Not all of the dictations were successfully remove",
                                DomainManager.Instance.Domain + " - Purge Recent Dictations",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            Cursor.Current = Cursors.Default;
        }

        private void PurgeSelected()
        {
            if (MessageBox.Show("Are you sure you want to Delete the selected recent Dictation?",
                                DomainManager.Instance.Domain + " - Purge Recent Dictations",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Unlike PurgeAll, leftovers are not reported here. Failed or missing files simply
            // stay listed and ticked.
            foreach (RecentDictationListViewItem item in recentDictationListView.CheckedItems)
            {
                if (!File.Exists(item.Filename))
                {
                    continue;
                }
                try
                {
                    File.SetAttributes(item.Filename, FileAttributes.Normal);
                    File.Delete(item.Filename);
                    recentDictationListView.Items.Remove(item);
                }
                catch (Exception)
                {
                    //if something takes a lock on the file, then we will fail in here... however for a delete, we don't
                    //really care...
                }
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
