/*
 * Defines a fixed dialog, centred on its parent, that lists contact actions in a one-column
 * details list inside a group box, with ContactName placing the contact's name in the title.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Util;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

using CMS.Business.Notification;
using CMS.Business.Contact;
using CMS.Business.Util;
using CMS.Business.Security;

namespace CMS.Ui.Controls.Contact.Viewers
{
	/// <summary>
	/// Summary description for ContactHistoryViewer.
	/// </summary>
	public class ContactHistoryViewer : System.Windows.Forms.Form
	{
		public System.String ContactName
		{
			set
			{
				// For the value Sales the title becomes "CMS - Contact - Sales History".
				this.Text = "CMS - Contact - " + value + " History";
			}
		}

		public System.Collections.ArrayList History
		{
			set
			{
			}
		}

		private CMS.Ui.Forms.BaseListView contactHistoryListView;

		private System.Windows.Forms.GroupBox historyListViewGroupBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ContactHistoryViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.historyListViewGroupBox = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // historyListViewGroupBox
            // 
            this.historyListViewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyListViewGroupBox.Location = new System.Drawing.Point(0, 0);
            this.historyListViewGroupBox.Name = "historyListViewGroupBox";
            this.historyListViewGroupBox.Size = new System.Drawing.Size(544, 375);
            this.historyListViewGroupBox.TabIndex = 5;
            this.historyListViewGroupBox.TabStop = false;
            // 
            // ContactHistoryViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 375);
            this.Controls.Add(this.historyListViewGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ContactHistoryViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Contact -";
            this.ResumeLayout(false);
		}

		/// <summary>
		/// The list view is built here rather than in InitializeComponent and docked to fill the
		/// group box; its column width of -2 tells WinForms to auto-size it to the header.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.contactHistoryListView = new CMS.Ui.Forms.BaseListView();
			this.historyListViewGroupBox.Controls.Add(this.contactHistoryListView);

			this.contactHistoryListView.View = System.Windows.Forms.View.Details;
			this.contactHistoryListView.SortingEnabled = false;
			this.contactHistoryListView.GridLines = true;

			ColumnHeader ch1 = new ColumnHeader();
			ch1.Text = "Contact Action";
			ch1.Width = -2;
			this.contactHistoryListView.Columns.Add(ch1);

			this.contactHistoryListView.Dock = DockStyle.Fill;
		}
	}
}
