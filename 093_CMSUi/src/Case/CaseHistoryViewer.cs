/*
 * A fixed dialog listing a case's history, one row per entry, each row showing the entry's own
 * text. CaseName sets the title, and History replaces the rows. The list view is created after
 * InitializeComponent inside the group box, so both setters rely on the constructor having run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Domain; 

using CMS.Ui.Forms; 
using CMS.Ui.Images; 

namespace CMS.Ui.Case
{
	public class CaseHistoryViewer : CMSForm
	{
		#region Fields
		private CMS.Ui.Forms.BaseListView caseHistoryListView;
		private System.Windows.Forms.GroupBox historyListViewGroupBox; 
		#endregion Fields
		
		public string CaseName
		{
			set
			{
				Text = DomainManager.Instance.Domain + " - " + 
					DomainManager.Instance.CaseSingular + 
					" - " + value + " History"; 
			}
		}

		public ArrayList History
		{
			set
			{
				// Sorts the passed list in place before the rows are rebuilt.
				value.Sort(new CaseHistoryComparer());
				caseHistoryListView.Items.Clear();
				foreach (CaseHistoryInfo chi in value)
				{
					ListViewItem lvi = new ListViewItem(); 
					lvi.Text = chi.ToString(); 
					lvi.ImageIndex = CMSImageList.Instance.ShowHistory; 
					lvi.Tag = chi; 
					caseHistoryListView.Items.Add(lvi); 
				}
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public CaseHistoryViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent(); 
		}
		#endregion Constructors

		#region Methods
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.historyListViewGroupBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			this.historyListViewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.historyListViewGroupBox.Location = new System.Drawing.Point(0, 0);
			this.historyListViewGroupBox.Name = "historyListViewGroupBox";
			this.historyListViewGroupBox.Size = new System.Drawing.Size(544, 375);
			this.historyListViewGroupBox.TabIndex = 5;
			this.historyListViewGroupBox.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 375);
			this.Controls.Add(this.historyListViewGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CaseHistoryViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - " + DomainManager.Instance.CaseSingular + " -";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds a single-column list with sorting off, so rows keep the comparer's order. A width
		/// of -2 lets the column fill the available width.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.caseHistoryListView = new CMS.Ui.Forms.BaseListView(); 
			this.caseHistoryListView.GridLines = true; 
			this.historyListViewGroupBox.Controls.Add(this.caseHistoryListView); 
			this.caseHistoryListView.View = View.Details;
			this.caseHistoryListView.Sorting = SortOrder.None;
			this.caseHistoryListView.SortingEnabled = false;
			this.caseHistoryListView.SortOrder = SortOrder.None;
			ColumnHeader headerAction = new ColumnHeader(); 
			headerAction.Text = DomainManager.Instance.CaseSingular + " Action";
			headerAction.Width = -2;
			this.caseHistoryListView.Columns.Add(headerAction); 
			caseHistoryListView.Dock = DockStyle.Fill; 
		}

		#endregion Methods
	}
}
