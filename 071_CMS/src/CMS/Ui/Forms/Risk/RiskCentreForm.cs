using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Controls.Dialog;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Ui.Risk;

namespace CMS.Ui.Forms.Risk
{
	/// <summary>
	/// Summary description for RiskCentreFrom.
	/// </summary>
	public class RiskCentreForm : CMSTitleForm
	{
		private System.Windows.Forms.TabControl tabControl;

		#region attributes
		//============================
        private const string CANCEL_MSG = "Are you sure you want to cancel? This will result in your changes being lost.";
		/// <summary>
		/// One shared instance. Closing this MDI child disposes it, so Instance builds a new form
		/// the next time it is asked for.
		/// </summary>
		private static RiskCentreForm _instance = null;
		private bool _promptedForClose = false;
		private bool _dirty = false;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region properties
		//============================
		/// <summary>
		/// Risk centre singleton access to instance
		/// </summary>
		public static RiskCentreForm Instance
		{
			get
			{
				// The field still points at the old form after it is closed. IsDisposed tells that
				// form apart from a live one.
				if(_instance == null || _instance.IsDisposed)
				{
					_instance = new RiskCentreForm();
				}

				return _instance;
			}			
		}

		#endregion

		#region construction
		//============================
		private RiskCentreForm()
		{
			InitializeComponent();
		}
		
		#endregion

		#region event handlers

		/// <summary>
		/// OnLoad override used to add Risk Centre Tab Pages from Plugins Dynamically
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			int indx = 0;
			

			// Tabs are sorted by RiskTabComparer, first by risk tab type and then by name. This
			// keeps the page order fixed whatever order the plugins load in.
			ArrayList allTabs = RiskTabController.LoadAllRiskTabs();
			allTabs.Sort(new RiskTabComparer());
			
			foreach(IRiskTab riskTab in allTabs)
			{
				// Enabled is not asked of a tab whose Initialise returns false. Either failure
				// leaves the tab out.
				if(!riskTab.Initialise() || !riskTab.Enabled())
				{
					continue;
				}

				System.Windows.Forms.TabPage tabPage = riskTab.GetTabPage();
				
				if(tabPage == null)
				{
					Business.Util.CMSLogger.Logger.Error("Failed to get tab page for Risk Centre form. Skipping...");
					continue;
				}

				tabControl.Controls.Add(tabPage);
				tabPage.Padding = new System.Windows.Forms.Padding(3);
				// indx counts only the pages actually added, so skipped tabs leave no gaps. For
				// example, three plugins with the second disabled get TabIndex 0 and 1.
				tabPage.TabIndex = indx++;
				tabPage.Text = riskTab.GetTabName();
				tabPage.ToolTipText = riskTab.GetTabTooltip();
				tabPage.UseVisualStyleBackColor = true;
			}

			this.Text=Local.Instance.GetText(900001, new string[] {DomainManager.Instance.Domain});
			//'Close'
			buttonControl.SetButton3(Local.Instance.GetText(900003));
			// Close button clicked
			buttonControl.SetButton3ClickHandler(
				new EventHandler(this.HandleCloseButtonClick));

			// Subscribed only after the pages are added, so adding them here never runs this
			// handler. The title panel keeps its first description until the user changes tab.
			this.tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)		
		{
			// ARiskTab returns itself as its page, so the selected TabPage is the risk tab object
			// itself.
			titlePanel.Description = (tabControl.SelectedTab as IRiskTab).GetTabDescription();
		}

		/// <summary>
		/// Closes the form when the close button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleCloseButtonClick(object sender, EventArgs e)
		{
			if(!(sender is Button))
			{
				return;
			}
			
			// Close the dialog.
			this.Close();
		}

		/// <summary>
		/// Called when the user has set the risk tabs as desired and ultimately wants to save.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void acceptButton_Click(object sender, EventArgs e)
		{
			SaveTabs();
			// Saving settles the close, so OnClosing skips the unsaved-changes prompt.
			_promptedForClose = true;
			this.Close();
		}

		/// <summary>
		/// Called when the user has not saved any changes to the risk tabs and wishes to cancel out without saving.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, EventArgs e)
		{           
			_promptedForClose = false;
			if(_dirty)
			{
				if (!_promptedForClose)
				{
					if (MessageBox.Show( CANCEL_MSG, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						DialogResult = DialogResult.None;
					}
				}
			}

			_promptedForClose = true;
		}

		/// <summary>
		/// Ask the user if they want to exit without saving
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The user is asked only when edits are pending and no earlier step has settled the
			// close. Answering No cancels the close.
			if( (_dirty) && //display dialog only if there are any pending changes
				(!_promptedForClose))
			{                
				//display pending changes dialog
				if (MessageBox.Show(CANCEL_MSG, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					e.Cancel = true;
				}
				else
				{
					base.OnClosing(e);
				}
			}            
			else
			{
				base.OnClosing(e);
			}
		}

		/// <summary>
		/// Called when the user applies the changes made in the risk tabs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void applyButton_Click(object sender, EventArgs e)
		{                           
			SaveTabs();
			// Apply clears the dirty flag so a later close does not warn. Accept closes straight
			// away instead.
			_dirty = false;
		}

		/// <summary>
		/// Save the contents of the risk ui tabs
		/// </summary>
		private void SaveTabs()
		{
			// iterate through the contents of the tab control
			foreach(Control control in tabControl.Controls)
			{
				// Only pages that implement IRiskTab are saved. Any other control in the tab
				// control is passed over.
				IRiskTab tab = control as IRiskTab;

				if(tab == null)
				{	// do not process non-risk tab
					continue;
				}

				// ask the tab to save its contents, wherever that is
				tab.SaveOptions();                
			}
			// disable the third dialog button.
			buttonControl.GetButton3().Enabled=false;
		}

		#endregion

		/// <summary>Dispose method override to free and dispose of resources</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region UI Code
		/// <summary>
		/// Windows form designer generated method. Do not modify.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.dialogPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// titlePanel
			//
			this.titlePanel.Description = Local.Instance.GetText(900004);
			this.titlePanel.Size = new System.Drawing.Size(738, 72);
			this.titlePanel.Title = Local.Instance.GetText(900002);
			//
			// buttonControl
			//
			buttonControl.Location = new Point(0, 465);
			buttonControl.Size = new Size(738, 55);
			//
			// dialogPanel
			//
			this.dialogPanel.Controls.Add(this.tabControl);
			this.dialogPanel.Padding = new System.Windows.Forms.Padding(3);			
			this.dialogPanel.Size = new System.Drawing.Size(738, 393);
			//
			// tabControl
			//
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(3, 3);
			this.tabControl.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = true;
			this.tabControl.Size = new System.Drawing.Size(732, 387);
			this.tabControl.TabIndex = 0;			
			//
			// RiskCentreForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new Size(738, 595);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimizeBox = false;
			this.Name = "RiskCentreFrom";
			this.Text = "Risk Management Centre";
			dialogPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region IDirtyNotification Members

		/// <summary>
		/// Any tab change marks the form dirty and enables button 3 again. SaveTabs disables that
		/// button once more.
		/// </summary>
		public void optionsTab_DirtyEventHandler()
		{
			_dirty = true;
            buttonControl.GetButton3().Enabled = true;
		}

		#endregion
	}
}
