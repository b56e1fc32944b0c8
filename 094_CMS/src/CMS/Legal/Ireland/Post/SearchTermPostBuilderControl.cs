/*
 * Hosts one criteria list inside a group titled "Meet ALL of the following" and passes its terms
 * and search requests outward. The list is created in OnLoad, not in the constructor. InitialLoad
 * and AndTerms therefore only work after the control has loaded; before that allSearchTermControl
 * is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;


namespace CMS.Legal.Ireland.Post
{
    public class SearchTermPostBuilderControl : UserControl
    {
        private System.Windows.Forms.Panel allPanel;
        private DevExpress.XtraEditors.GroupControl allGroup;

        [field: NonSerialized()]
        public event EventHandler Search;

        /// <summary>
        /// All Search terms selected have AND conditions between them
        /// (return wards issued dated between 01/11/2011 and 01/11/2012 and created by a user
        ///   . created by a user AND return date between 01/11/2011 and 01/11/2012
        ///  
        /// </summary>
        public List<DDQueryParameter> AndTerms
        {
            // Holds the parameters of every non-empty criterion row, in the list control's child
            // order.
            get { return allSearchTermControl.Terms; }
        }


        public string SearchText
        {
            // Always empty; all search input lives in the criterion rows.
            get { return string.Empty; }
        }

        private SearchTermPostCriteriaControl allSearchTermControl = null;//Search terms will be executed in an AND fashion 

        private System.ComponentModel.IContainer components = null;

        public SearchTermPostBuilderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// useful since there are different searches for different search types and we don't want the widgets loaded unless the search form is used.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            allSearchTermControl = new SearchTermPostCriteriaControl();
            allSearchTermControl.Dock = DockStyle.Fill;
            // Re-raises the list's search requests as this control's own Search event.
            allSearchTermControl.Search += new EventHandler(OnSearchClicked);
            allGroup.Controls.Add(allSearchTermControl);
        }

        public void InitialLoad()
        {
            // Must follow OnLoad. It builds the add row and the first criterion row.
            allSearchTermControl.InitialLoad();
        }

        private void OnSearchClicked(object sender, EventArgs e)
        {
            // Raised with this control as sender and empty arguments, whatever the inner sender
            // was.
            if (Search != null)
            {
                Search(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.allGroup = new DevExpress.XtraEditors.GroupControl();
            this.allPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).BeginInit();
            this.allPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // allGroup
            // 
            this.allGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.allGroup.Location = new System.Drawing.Point(6, 6);
            this.allGroup.Name = "allGroup";
            this.allGroup.Size = new System.Drawing.Size(708, 21857);
            this.allGroup.TabIndex = 0;
            this.allGroup.Text = "Meet ALL of the following";
            // 
            // allPanel
            // 
            this.allPanel.Controls.Add(this.allGroup);
            this.allPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.allPanel.Location = new System.Drawing.Point(0, 0);
            this.allPanel.Name = "allPanel";
            this.allPanel.Padding = new System.Windows.Forms.Padding(3);
            this.allPanel.Size = new System.Drawing.Size(686, 626);
            this.allPanel.TabIndex = 0;
            // 
            // SearchTermPostBuilderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.allPanel);
            this.Name = "SearchTermPostBuilderControl";
            this.Size = new System.Drawing.Size(686, 88);
            ((System.ComponentModel.ISupportInitialize)(this.allGroup)).EndInit();
            this.allPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
