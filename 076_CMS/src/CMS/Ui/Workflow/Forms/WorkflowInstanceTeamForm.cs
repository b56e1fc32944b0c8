/*
 * Shows a WorkflowInstanceTeamControl for a workflow instance's team, with OK and Cancel buttons
 * in a panel below it. The form's properties pass values straight through to the control. The
 * WorkflowInstance setter decides whether the logged-on user may edit the team. Callers check
 * DialogResult and, after OK, read Users and InstanceOwner back from the control.
 */
#region using...

using CMS.Business.User;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using CMS.Business.Workflow;
using CMS.Business.Domain;    // DomainManager
using CMS.Ui.Forms.Wizards ;


using CMS.Ui.Document;
using CMS.Business.Localisation;

#endregion

namespace CMS.Ui.Workflow.Forms
{
	/// <summary>
	/// Class for representing WorkFlow form.
	/// </summary>
	public class WorkflowInstanceTeamForm : CMS.Ui.Forms.CMSForm
	{
		#region Class Wide Data Members.....
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WorkflowInstanceTeamControl workflowUserControl;
		#endregion

		#region Constructor.......
		/// <summary>
		/// WorkflowInstanceTeamForm constructor.
		/// </summary>
		public WorkflowInstanceTeamForm ( )
		{
			InitializeComponent ( );
			// This runs after InitializeComponent, so the localised title replaces the designer's
			// fixed text.
			this.Text = Local.Instance.GetText ( 8000005, DomainManager.Instance.Domain ) ;
		}
		#endregion

		#region Properties........
		/// <summary>
		/// This property is write-only, so the form never reads the roles back.
		/// </summary>
		public List<WorkflowInstanceUser> InstanceRoles
		{
			set
			{
				workflowUserControl.InstanceRoles = value ;
			}
		}

		public IUserInfo InstanceOwner
		{
			get
			{
				return workflowUserControl.InstanceOwner;
			}
			set
			{
				workflowUserControl.InstanceOwner = value ;
			}
		}

		public List<WorkflowInstanceUser> Users
		{
			get
			{
				return workflowUserControl.Users;
			}
			set
			{
				workflowUserControl.Users = value ;
			}
		}

		public WorkflowInstanceInfo WorkflowInstance
		{
			set
			{
				workflowUserControl.WorkflowInstance = value ;
				// Only the instance owner can confirm changes. With owner ID 7 and logged-on ID 7,
				// OK is shown and enabled; for any other user it is hidden and disabled. The value
				// and its InstanceOwner must be non-null here.
				acceptButton.Enabled = acceptButton.Visible = (value.InstanceOwner.ID == Authentication.Instance.LoggedOnUser.ID) ;
				// Other users see the control in read-only mode, and with OK hidden they can only
				// cancel.
				workflowUserControl.ReadOnly = !acceptButton.Enabled;
			}
		}
		#endregion

		#region Event handlers....

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel ;
			this.Close ( );
		}

		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK ;
			this.Close ( );
		}
		#endregion

		#region Dispose...........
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager rm = new ComponentResourceManager(typeof(WorkflowInstanceTeamForm));
			fixBottomPanel = new System.Windows.Forms.Panel();
			acceptButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			workflowUserControl = new WorkflowInstanceTeamControl();
			fixBottomPanel.SuspendLayout();
			SuspendLayout();
			// 
			// fixBottomPanel
			// 
			fixBottomPanel.Controls.Add(acceptButton);
			fixBottomPanel.Controls.Add(cancelButton);
			fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			fixBottomPanel.Location = new System.Drawing.Point(0, 373);
			fixBottomPanel.Name = "fixBottomPanel";
			fixBottomPanel.Size = new System.Drawing.Size(474, 48);
			fixBottomPanel.TabIndex = 3;
			// 
			// acceptButton
			// 
			acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			acceptButton.Enabled = true;
			acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			acceptButton.Location = new System.Drawing.Point(306, 6);
			acceptButton.Name = "acceptButton";
			acceptButton.Size = new System.Drawing.Size(75, 21);
			acceptButton.TabIndex = 1;
			acceptButton.Text = "&OK";
			acceptButton.Click += new System.EventHandler(acceptButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cancelButton.Location = new System.Drawing.Point(387, 6);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(75, 21);
			cancelButton.TabIndex = 0;
			cancelButton.Text = "&Cancel";
			cancelButton.Click += new System.EventHandler(cancelButton_Click);
			// 
			// workflowUserControl
			// 
			workflowUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			workflowUserControl.Location = new System.Drawing.Point(0, 0);
			workflowUserControl.Name = "workflowUserControl";
			workflowUserControl.Size = new System.Drawing.Size(474, 373);
			workflowUserControl.TabIndex = 4;
			workflowUserControl.WorkflowInstance = null;
			// 
			// WorkflowInstanceTeamForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(474, 221);
			Controls.Add(workflowUserControl);
			Controls.Add(fixBottomPanel);
			Name = "WorkflowInstanceTeamForm";
			Text = "Workflow Instance Team";
			fixBottomPanel.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion
	}
}
