/*
 * Starts entity refreshes of a chosen type on the server and shows progress for each refresh this
 * control tracks. On construction it loads the server's cached refreshes and starts a background
 * loop that posts UpdateUI to the UI thread every 2.5 seconds. UpdateUI lists each tracked refresh
 * and turns the loop off once none is in progress. Starting a refresh restarts the loop if it has
 * stopped. Dispose also stops it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using CMS.Security;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Util;
using CMS.Ui.Util;
using CMS.Business.User;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CMS.Ui.Forms.AdminManagementForm
{
	public class RefreshEntityAdminControl : UserControl, IAdminManagementComponent
	{
		private Button refreshButton;
		private GroupBox entityRefreshGroupBox;
		private Label label1;
		private ComboBox typeCombo;
        private Button cancelAllButton;
        private Label label2;

        /// <summary>
        /// Refresh IDs are added but never removed, so finished refreshes stay listed with their
        /// status.
        /// </summary>
        private List<Guid> activeRefreshes = new List<Guid>();
        private bool polling = false;

		private System.ComponentModel.Container components = null;

		#region Constructors

		public RefreshEntityAdminControl()
		{
			InitializeComponent();

			typeCombo.SelectedItem = typeCombo.Items[0];
			label1.Text = "";

            LoadDataFromServer();
            StartPolling();
		}

        private void StartPolling()
        {
            polling = true;
            // The context is captured on the calling thread so each UpdateUI runs there, where the
            // labels may be touched. The loop itself only posts and sleeps.
            var context = SynchronizationContext.Current;
            System.Threading.Tasks.Task.Run(() =>
            {
                while(polling)
                {
                    context.Post(_ => UpdateUI(), null);
                    Thread.Sleep(2500);
                }
            });
        }

        private void LoadDataFromServer()
        {
            activeRefreshes = EntityUtil.Instance.Session.GetCachedEntityRefreshes().ToList();
        }

        #endregion

        #region Form controls event handlers
        private void OnRefreshClick(object sender, EventArgs e)
        {
            // On a null result nothing is tracked and polling is not restarted.
            RefreshEntityProgress refresh = EntityUtil.Instance.Session.StartEntityRefresh(typeCombo.SelectedItem.ToString(), Authentication.Instance.LoggedOnUser);
            if (refresh != null)
            {
                activeRefreshes.Add(refresh.Id);
                if (!polling)
                {
                    StartPolling();
                }
            }
        }

        private void UpdateUI()
        {
            StringBuilder sb = new StringBuilder();
            bool activeFound = false;
            foreach(var refreshId in activeRefreshes)
            {
                RefreshEntityProgress refresh = EntityUtil.Instance.Session.GetEntityRefreshProgressForID(refreshId);
                TimeSpan remainingTime = TimeSpan.Zero;
                // The estimate needs at least one completed entity to avoid dividing by zero. For
                // example, 10 minutes elapsed with 20 of 100 done gives 30 seconds per entity;
                // times 80 left, that is 40 minutes remaining.
                if (refresh.Status == RefreshEntityProgressStatus.InProgress && refresh.CompleteCount > 0)
                {
                    var timeElapsed = DateTime.Now - refresh.StartTime.ToLocalTime();
                    var ticksPerEntity = timeElapsed.Ticks / refresh.CompleteCount;
                    remainingTime = new TimeSpan(ticksPerEntity * (refresh.TotalCount - refresh.CompleteCount));
                }
                sb.AppendLine($"{refresh.StartTime.ToLocalTime()} - {refresh.CreatedBy} - {refresh.TypeID} - {refresh.CompleteCount} of {refresh.TotalCount} processed. {refresh.Status.GetDescription()}.{(remainingTime.Ticks > 0 ? $" {remainingTime.ToString(@"hh\:mm\:ss")} remaining." : "")}");
                activeFound |= refresh.Status == RefreshEntityProgressStatus.InProgress;
            }
            // Setting polling to false ends the background loop after its current sleep.
            polling = activeFound;
            label1.Text = sb.ToString();
        }
        #endregion

        #region IAdminManagementComponent Members

        public string ComponentName
		{
			get { return "Refresh Entity"; }
		}

		public bool IsEnabled
		{
			get { return true; }
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
            // Clearing the flag lets the polling loop exit.
            polling = false;
			base.Dispose( disposing );
		}

        private void cancelAllButton_Click(object sender, EventArgs e)
        {
            // Cancels by type name, the same string used to start a refresh, not by refresh ID.
            EntityUtil.Instance.Session.CancelRefresh(typeCombo.SelectedItem.ToString());
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefreshEntityAdminControl));
            this.refreshButton = new System.Windows.Forms.Button();
            this.entityRefreshGroupBox = new System.Windows.Forms.GroupBox();
            this.typeCombo = new System.Windows.Forms.ComboBox();
            this.cancelAllButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.entityRefreshGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(268, 19);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Text = "Refresh All";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // entityRefreshGroupBox
            // 
            this.entityRefreshGroupBox.Controls.Add(this.typeCombo);
            this.entityRefreshGroupBox.Controls.Add(this.cancelAllButton);
            this.entityRefreshGroupBox.Controls.Add(this.label1);
            this.entityRefreshGroupBox.Controls.Add(this.refreshButton);
            this.entityRefreshGroupBox.Location = new System.Drawing.Point(16, 79);
            this.entityRefreshGroupBox.Name = "entityRefreshGroupBox";
            this.entityRefreshGroupBox.Size = new System.Drawing.Size(650, 429);
            this.entityRefreshGroupBox.TabIndex = 1;
            this.entityRefreshGroupBox.TabStop = false;
            this.entityRefreshGroupBox.Text = "Entity Refresh";
            // 
            // typeCombo
            // 
            this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeCombo.FormattingEnabled = true;
            this.typeCombo.Items.AddRange(new object[] {
            "Entities",
            "Clients",
            "Contacts",
            "Matters",
            "Prospects"});
            this.typeCombo.Location = new System.Drawing.Point(6, 21);
            this.typeCombo.Name = "typeCombo";
            this.typeCombo.Size = new System.Drawing.Size(256, 21);
            this.typeCombo.TabIndex = 3;
            // 
            // cancelAllButton
            // 
            this.cancelAllButton.Location = new System.Drawing.Point(349, 19);
            this.cancelAllButton.Name = "cancelAllButton";
            this.cancelAllButton.Size = new System.Drawing.Size(75, 23);
            this.cancelAllButton.TabIndex = 2;
            this.cancelAllButton.Text = "Cancel All";
            this.cancelAllButton.UseVisualStyleBackColor = true;
            this.cancelAllButton.Click += new System.EventHandler(this.cancelAllButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(439, 52);
            this.label2.TabIndex = 4;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // RefreshEntityAdminControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.entityRefreshGroupBox);
            this.Name = "RefreshEntityAdminControl";
            this.Size = new System.Drawing.Size(697, 523);
            this.entityRefreshGroupBox.ResumeLayout(false);
            this.entityRefreshGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
