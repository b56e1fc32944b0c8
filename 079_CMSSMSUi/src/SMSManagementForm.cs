/*
 * An MDI form with tabs. The Sent Messages tab holds a paged list driven by the given controller.
 * A Configuration tab holding a configuration control is added only when the two-argument
 * constructor is used. Each tab's Tag holds an SMSManagementViewPages value, and every button and
 * selection handler casts SelectedTab.Tag to decide what to do, so each added page needs a tag.
 * The base form's three buttons are reused: the first stays hidden, the second becomes Save on the
 * Configuration tab, and the third is Close. Clicks and tab changes are passed on as events for a
 * controller to act on, and closing offers to save unsaved configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms;
using CMS.Business.Domain;


namespace CMS.SMS.Ui
{
	public class SMSManagementForm : CMSTitleForm, ISMSManagementView
	{
		private TabControl _tabControl;
		private TabPage _tabPageSentMessages;
        
		private CMS.Ui.Forms.PagedListView _sentItemsListView = null;
        private SMSSentItemsListViewController _sentItemsListController = null;

	    private TabPage _configurationTabPage = null;
        private ISMSConfigurationView _configControl = null;
        
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SMSManagementForm(SMSSentItemsListViewController controller)
		{
            Text = "SMS";

			_sentItemsListController = controller;

            InitializeComponent();
            // Needs the buttons and the Sent Messages page to exist, so it must follow
            // InitializeComponent.
            CustomInitializeComponent();
        }
        
        /// <summary>
        /// Chains to the one-argument constructor first, so the Configuration tab is added after
        /// Sent Messages, as the second tab. A Dirty event from the control later enables Save.
        /// </summary>
        public SMSManagementForm(SMSSentItemsListViewController controller,ISMSConfigurationView configurationControl)
            : this(controller)
		{
            _configControl = configurationControl;
            _configControl.Dirty += new Action(OnConfigControlDirty);

            //
            // _configurationTabPage
            //
            this._configurationTabPage = new TabPage();
            // The tag is required: the handlers unbox SelectedTab.Tag into the enum, and a null
            // tag would throw NullReferenceException.
            this._configurationTabPage.Tag = SMSManagementViewPages.Configuration;

            ((Control)_configControl).Dock = DockStyle.Fill;
            _configurationTabPage.Text = "Configuration";
            _tabControl.TabPages.Add(_configurationTabPage);
            _configurationTabPage.Controls.Add(_configControl as Control);
        }

        #region ISMSManagementView Members

        public IPagedListView SentItemsView
        {
            get
            {
                return _sentItemsListView;
            }
        }

        /// <summary>
        /// Null when the form was built without a configuration control.
        /// </summary>
        public ISMSConfigurationView ConfigurationView
        {
        	get
        	{
        		return _configControl;
        	}
        }

        public void CloseView()
        {
            base.Close();
        }

      
        public void SetTitle( string title )
        {
            base.TitleControl.Title = title;
            this.Text = title;
        }

        public void SetDescription( string description )
        {
            base.TitleControl.Description = description;
        }
       	
		/// <summary>
		/// Changes the Save button only while the Configuration tab is selected; on any other tab
		/// the call does nothing.
		/// </summary>
		public void EnableSaveButton( bool enabled )
		{
            SMSManagementViewPages currentPage = (SMSManagementViewPages)this._tabControl.SelectedTab.Tag;
        
            switch( currentPage )
            {
                case SMSManagementViewPages.Configuration:
                    this.buttonControl.GetButton2().Enabled = enabled;
                    break;
            }     
        }
        
		#endregion

		/// <summary>
		/// Attached to the first button, which CustomInitializeComponent hides.
		/// </summary>
		private void OnButtonControlButton1Clicked(object sender,EventArgs e)
		{
		}

        /// <summary>
        /// Enables Save on the first edit after loading, but only if the Configuration tab is the
        /// one selected.
        /// </summary>
        private void OnConfigControlDirty()
        {
            SMSManagementViewPages currentPage = (SMSManagementViewPages)this._tabControl.SelectedTab.Tag;
            
            switch ( currentPage )
            {
                case SMSManagementViewPages.Configuration:
                    this.buttonControl.GetButton2().Enabled = true;
                    break;
            }     
        }
        
        /// <summary>
        /// Choosing Yes saves straight through the control, without raising
        /// SaveConfigurationClicked; choosing No drops the edits. Cancel is never set, so the close
        /// always goes ahead.
        /// </summary>
        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
            // Give the config control a chance to save any outstanding changes
			if( _configControl != null && _configControl.IsDirty )
			{
                DialogResult result = MessageBox.Show( "Changes have been made - do you wish to save?",
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
            
				if( result == DialogResult.Yes )
				{
                  _configControl.Save();
				}               
			} 

			base.OnClosing (e);
		}

		/// <summary>
		/// Raises SaveConfigurationClicked only on the Configuration tab; the save itself is left
		/// to the subscriber.
		/// </summary>
		private void OnButtonControlButton2Clicked(object sender,EventArgs e)
		{
            SMSManagementViewPages currentPage = (SMSManagementViewPages)this._tabControl.SelectedTab.Tag;

            switch ( currentPage )
            {
                case SMSManagementViewPages.Configuration:
                    {
                        if( SaveConfigurationClicked != null )
                        {
                            SaveConfigurationClicked();
                        }
                        break;
                    }
            }			
		}
       
		/// <summary>
		/// Raises CloseClicked and does not close the form itself; closing depends on a subscriber,
		/// for example one calling CloseView.
		/// </summary>
		private void OnButtonControlButton3Clicked(object sender,EventArgs e)
		{
            SMSManagementViewPages currentPage = (SMSManagementViewPages)this._tabControl.SelectedTab.Tag;

            switch ( currentPage )
            {
                case SMSManagementViewPages.Configuration:
                case SMSManagementViewPages.SentMessages:
                    {
                        if( CloseClicked != null )
                        {
                            CloseClicked();
                        }
                        break;
                    }
            }		
		}

		/// <summary>
		/// Button one is the OK slot, two the Cancel slot (later relabelled Save) and three Close.
		/// Only Close is visible to begin with, because Sent Messages is the first tab.
		/// </summary>
		private void CustomInitializeComponent()
		{
            Button okButton         = buttonControl.GetButton1();
            Button cancelButton     = buttonControl.GetButton2();          
            Button closeButton      = buttonControl.GetButton3();
            
            okButton.Click			+= new System.EventHandler(OnButtonControlButton1Clicked);
            cancelButton.Click		+= new System.EventHandler(OnButtonControlButton2Clicked);
            closeButton.Click		+= new System.EventHandler(OnButtonControlButton3Clicked);
			
			okButton.Visible = false;
            cancelButton.Visible = false;
            closeButton.Visible = true;
            closeButton.Text = "Close";
        
            _tabPageSentMessages.Tag = SMSManagementViewPages.SentMessages;
            this._sentItemsListView = new CMS.Ui.Forms.PagedListView();
            this._sentItemsListView.Controller = this._sentItemsListController;
            this._sentItemsListView.Dock = DockStyle.Fill;
            this._tabPageSentMessages.Controls.Add(_sentItemsListView);
            _tabControl.SelectedIndexChanged += new System.EventHandler(OnTabPageSelected);
		}

        /// <summary>
        /// Does nothing at all, not even resetting the buttons, unless PageSelected has a
        /// subscriber and a tab is selected.
        /// </summary>
        private void OnTabPageSelected(object sender,EventArgs e)
        {
            if( this.PageSelected != null && this._tabControl != null && this._tabControl.SelectedTab != null )
            {
            	SMSManagementViewPages selectedPage = (SMSManagementViewPages)_tabControl.SelectedTab.Tag;
           
			    Button okButton         = buttonControl.GetButton1();
			    Button cancelButton     = buttonControl.GetButton2();          
			    Button closeButton      = buttonControl.GetButton3();
            
			    switch( selectedPage )
			    {
                    case SMSManagementViewPages.Configuration:
                    {
                        okButton.Visible = false;
                        cancelButton.Visible = true;
                        cancelButton.Text = "Save";
                        // Save starts disabled each time the Configuration tab is chosen, and only
                        // a Dirty event or EnableSaveButton turns it back on.
                        cancelButton.Enabled = false;
                        closeButton.Visible = true;
                        closeButton.Text = "Close";
                    
                        if( this.ConfigurationPageSelected != null )
                        {
                            // Raised before PageSelected, so subscribers to
                            // ConfigurationPageSelected run first.
                            this.ConfigurationPageSelected();
                        }
                        break;
                    }
                    case SMSManagementViewPages.SentMessages:
                    {
                        okButton.Visible = false;
                        cancelButton.Visible = false;
                        cancelButton.Enabled = true;
                        closeButton.Visible = true;
                        closeButton.Text = "Close";
                    
                        break;
                    }
			    }
			    this.PageSelected( selectedPage );
            }
        }

        #region ISMSManagementView Members
        
        /// <summary>
        /// Raised with the newly selected page after the buttons have been set up for it.
        /// </summary>
        public event Action<SMSManagementViewPages> PageSelected;
        public event Action CloseClicked;
        public event Action SaveConfigurationClicked;
        public event Action ConfigurationPageSelected;
       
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
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }
        
        /// <summary>
        /// dialogPanel and buttonControl come from the CMSTitleForm base; the tab control fills
        /// dialogPanel.
        /// </summary>
        private void InitializeComponent()
        {
        	this._tabControl = new System.Windows.Forms.TabControl();
        	this._tabPageSentMessages = new System.Windows.Forms.TabPage();
        	this.dialogPanel.SuspendLayout();
        	this._tabControl.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// dialogPanel
        	// 
        	this.dialogPanel.Controls.Add(this._tabControl);
        	// 
        	// _tabControl
        	// 
        	this._tabControl.Controls.Add(this._tabPageSentMessages);
        	this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        	this._tabControl.Location = new System.Drawing.Point(0, 0);
        	this._tabControl.Name = "_tabControl";
        	this._tabControl.SelectedIndex = 0;
        	this._tabControl.Size = new System.Drawing.Size(540, 178);
        	this._tabControl.TabIndex = 0;
        	// 
        	// _tabPageSentMessages
        	// 
        	this._tabPageSentMessages.Location = new System.Drawing.Point(4, 22);
        	this._tabPageSentMessages.Name = "_tabPageSentMessages";
        	this._tabPageSentMessages.Padding = new System.Windows.Forms.Padding(3);
        	this._tabPageSentMessages.Size = new System.Drawing.Size(532, 152);
        	this._tabPageSentMessages.TabIndex = 0;
        	this._tabPageSentMessages.Text = "Sent Messages";
        	this._tabPageSentMessages.UseVisualStyleBackColor = true;
        	// 
        	// SMSManagementForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.ClientSize = new System.Drawing.Size(540, 305);
        	this.Name = "SMSManagementForm";
        	this.Text = "SMSManagementForm";
        	this.dialogPanel.ResumeLayout(false);
        	this._tabControl.ResumeLayout(false);
        	this.ResumeLayout(false);
        }         
		#endregion
        
	}	
}
