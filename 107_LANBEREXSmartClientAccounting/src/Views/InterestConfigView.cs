/*
 * Shows interest-rate settings as tabs whose pages come from subscribers of a global event topic.
 * LoadSettings clears the tab control and fires "Accounting.InterestRatesSettingsViewOpened" with
 * a new list. It then wraps each entry's control in a tab page and has it load its settings from
 * the WorkItem. Commit asks every entry to commit and returns true only if all succeed, while
 * Cancel does nothing. LoadSettings must run before Commit, because the list stays null until
 * then.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common.Logging;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTab;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using IEventArgs = System.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Module;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views {
    #region Constructors and Destructors

    public class InterestConfigView : BaseView, ISettingsItemView, ICommitableView {
        /// <summary>
        /// Filled by event subscribers during LoadSettings and rebuilt on each call, so old entries
        /// are dropped on reload.
        /// </summary>
        private List<IInterestRateSettings> _tabs;

        #region ISettingsProvider Members

        public InterestConfigView() {
            InitializeComponent();
        }

        public void Cancel() {
        }

        public bool Commit() {
            var success = true;
            // The non-short-circuit &= still calls Commit on every tab after a failure; results
            // true, false, true give false, with all three commits run.
            _tabs.ForEach(tp => success &= tp.Commit());
            return success;
        }

        public void LoadSettings() {
            interestRatesTabControl.TabPages.Clear();
            _tabs = new List<IInterestRateSettings>();
            // Subscribers add their entries to the list carried in the event args, and the loop
            // below sees only what they added during Fire.
            WorkItem.EventTopics["Accounting.InterestRatesSettingsViewOpened"].Fire(this,
                new EventArgs<IList<IInterestRateSettings>>(_tabs), WorkItem, PublicationScope.Global);
            foreach (var tpl in _tabs) {
                var xtp = new XtraTabPage();
                var tc = tpl.GetControl();
                xtp.Controls.Add(tc);
                xtp.Text = tpl.TabName;
                interestRatesTabControl.TabPages.Add(xtp);

                // Fill docking makes the contributed control take up the whole tab page.
                tc.Dock = DockStyle.Fill;

                tpl.LoadSettings(WorkItem);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.interestRatesTabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // interestRatesTabControl
            // 
            this.interestRatesTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.interestRatesTabControl.Location = new System.Drawing.Point(3, 3);
            this.interestRatesTabControl.Name = "interestRatesTabControl";
            this.interestRatesTabControl.Size = new System.Drawing.Size(399, 352);
            this.interestRatesTabControl.TabIndex = 0;
            // 
            // InterestConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.interestRatesTabControl);
            this.Name = "InterestConfigView";
            this.Size = new System.Drawing.Size(405, 358);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesTabControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Dispose

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraTab.XtraTabControl interestRatesTabControl;
    }

    #endregion
}
