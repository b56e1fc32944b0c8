/*
 * Lays out two search-criteria panels, "Meet ALL" and "Meet ANY", each inside a preference group,
 * with a splitter between them. Their Search events are forwarded as this control's Search event.
 * Their terms are exposed as AndTerms and OrTerms, and group and panel settings are saved and
 * restored under fixed keys. The panels are created only in OnLoad, so every member that touches
 * them needs the control to have loaded first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CMS.Business.Search;

using CMS.Business.DataDriven;
using CMS.Business.Elements;
using CMS.Ui.Forms.Search;
using CMS.Ui.Preference;

namespace CMS.Ui.Search
{
    public class SearchTermBuilderControl : UserControl
    {
        /// <summary>
        /// Null until OnLoad runs.
        /// </summary>
        private SearchTermCriteriaControl allSearchTermControl = null;
        private SearchTermCriteriaControl anySearchTermControl = null;

        private PreferenceGroupControl allGroup;
        private PreferenceGroupControl anyGroup;
        private Splitter splitter;

        private System.ComponentModel.IContainer components = null; // Required designer variable.

        public SearchTermBuilderControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both panels use a DocumentSearchTermType and share the same forwarding handler.
            this.allSearchTermControl = new SearchTermCriteriaControl(new DocumentSearchTermType());
            this.allSearchTermControl.Dock = DockStyle.Fill;
            this.allSearchTermControl.Search += new EventHandler(this.OnSearchClicked);
            this.allGroup.Controls.Add(this.allSearchTermControl);

            this.anySearchTermControl = new SearchTermCriteriaControl(new DocumentSearchTermType());
            this.anySearchTermControl.Dock = DockStyle.Fill;
            this.anySearchTermControl.Search += new EventHandler(this.OnSearchClicked);
            this.anyGroup.Controls.Add(this.anySearchTermControl);

            // Gives the ANY panel the initial focus.
            this.anySearchTermControl.Select();
        }

        /// <summary>
        /// The keys must match those in SavePreferences so that saved values are found again.
        /// </summary>
        public void LoadPreference()
        {
            this.anyGroup.LoadPreferences("anygroup");
            this.allGroup.LoadPreferences("allgroup");

            this.allSearchTermControl.LoadPreferences("all");
            this.anySearchTermControl.LoadPreferences("any");
        }

        public void SavePreferences()
        {
            this.anyGroup.SavePreferences("anygroup");
            this.allGroup.SavePreferences("allgroup");

            this.allSearchTermControl.SavePreferences("all");
            this.anySearchTermControl.SavePreferences("any");
        }

        /// <summary>
        /// Terms that must all match, taken from the ALL panel.
        /// </summary>
        public List<string> AndTerms
        {
            get
            {
                return this.allSearchTermControl.Terms;
            }
        }


        /// <summary>
        /// Terms of which any may match, taken from the ANY panel.
        /// </summary>
        public List<string> OrTerms
        {
            get
            {
                return this.anySearchTermControl.Terms;
            }
        }

        /// <summary>
        /// Always empty; callers read AndTerms and OrTerms instead.
        /// </summary>
        public string SearchText
        {
            get
            {
                return String.Empty;
            }
        }

        public event EventHandler Search;

        private void OnSearchClicked(object sender, EventArgs e)
        {
            if (this.Search != null)
            {
                // Re-raises with this control as the sender, so subscribers never see which panel
                // was clicked.
                this.Search(this, EventArgs.Empty);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.allGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.anyGroup = new CMS.Ui.Preference.PreferenceGroupControl();

            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyGroup)).BeginInit();

            this.SuspendLayout();
            this.allGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allGroup.Name = "allGroup";
            this.allGroup.Size = new System.Drawing.Size(100, 88);
            this.allGroup.TabIndex = 0;
            this.allGroup.Text = "Meet ALL of the following";
            this.anyGroup.Dock = System.Windows.Forms.DockStyle.Right;
            this.anyGroup.Name = "anyGroup";
            this.anyGroup.Size = new System.Drawing.Size(100, 88);
            this.anyGroup.TabIndex = 1;
            this.anyGroup.Text = "Meet ANY of the following";

            this.splitter = new Splitter();
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;

            this.Controls.Add(this.allGroup);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.anyGroup);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "SearchTermBuilderControl";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(720, anyGroup.Height + allGroup.Height + splitter.Height);

            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.anyGroup)).EndInit();

            this.ResumeLayout(false);
        }

        #endregion
    }
}
