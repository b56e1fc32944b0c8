/*
 * Shows one case's history: a list of history entries on top and, below it, the case's summary
 * properties beside a read-only box holding the selected entry's full note. GetInstance keeps one
 * form per case ID in a static table and reassigns CaseDescriptor on every call, which reloads the
 * properties and the window title. Callers then fill the list through History. Selecting a row
 * copies its notes into the note box, and OnPopup builds a menu to modify or delete the selected
 * entry, or to add one when nothing is selected.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.DataDriven.Shared;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Case
{
	public class CaseHistoryForm : AutoTimesheetForm, ITimeTrackSource
	{
		private Panel fixBottomPanel;
		private Button cancelButton;
		private Panel historyPanel;
		private Splitter hSplitter;
		private Panel detailPanel;
		private Splitter vSplitter;
		private Panel casePropertiesPanel;
		private Panel notesPanel;
		private BaseListView historyListView;
		private ColumnHeader dateHeader;
		private ColumnHeader actionColumn;
		private ColumnHeader userHeader;
		private TextBox noteText;
		private PropertiesListView propertiesListView = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Keyed by case ID. An entry is replaced when its form has been disposed, and entries are
		/// never removed here.
		/// </summary>
		private static Hashtable FORMS = new Hashtable();
		public static CaseHistoryForm GetInstance(ICaseInfoDescriptor caseDes)
		{
			// This can be expensive if the case has a lot of extended properties so instead of creating one each time, keep one form per case in memory.
			CaseHistoryForm form = (CaseHistoryForm) FORMS[caseDes.ID];
			// A disposed form can't be shown again, so a fresh one takes its place in the table.
			if(form == null || form.IsDisposed)
			{
				form = new CaseHistoryForm(caseDes);
				FORMS[caseDes.ID] = form;
			}

			// Runs for cached forms too, so their properties and title follow the latest
			// descriptor. For a new form it repeats the constructor's assignment.
			form.CaseDescriptor = caseDes;

			return form;
		}

		private ICaseInfoDescriptor caseDes = null;
		public ICaseInfoDescriptor CaseDescriptor
		{
			get
			{
				return caseDes;
			}

			set
			{
				// Stores the descriptor both here and as the base form's timesheet case.
				caseDes = TimesheetCase = value;

				List<IDataDrivenEntityDescriptorAttribute> attributes = CMS.Business.DataDriven.EntityUtil.Instance.Session.GetDescriptors(CMS.Business.DataDriven.KnownDataDrivenEntities.CASE, caseDes.ID);
				// Normally we should have cached descriptors because this and client lookup precede the case description lookup, 
				// but in case not.
				if(attributes == null || attributes.Count == 0)
				{
					// Fallback: builds the attributes from the full case record and stores them in
					// the session, so later lookups find them cached.
					CMS.Business.DataDriven.Case.IDataDrivenCaseInfo dBase = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID) as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;
					if(dBase != null)
					{
						attributes = new MatterAttributeDescriptorGenerator().GetMatterAttributes(dBase);
						EntityUtil.Instance.Session.SetDescriptors(dBase, attributes);
					}
				}

				// Only attributes flagged for summary display are shown. A repeated name keeps its
				// last value.
				Dictionary<string, string> caseDV = new Dictionary<string, string>();
				foreach(IDataDrivenEntityDescriptorAttribute att in attributes)
				{
					if(att.SummaryDisplay)
					{
						caseDV[att.Name] = att.Value;
					}
				}

				IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);
				if(clientDes == null)
				{
					// The title needs the client's name, so a missing client aborts the setter
					// after the descriptor has already been stored.
					throw new CMSException("Failed to lookup client for id=" + caseDes.ClientId);
				}

				// For example, domain X, client C and case K give "X - [C - K History]".
				Text = TimesheetText = DomainManager.Instance.Domain + " - [" + clientDes.Name + " - " + value.Name + " History]";

				// propertiesListView is created in CustomInitializeComponent, so this setter must
				// run after the public constructor.
				propertiesListView.DisplayProperties = caseDV;
			}
		}

		public CaseHistoryForm() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Chains to the public constructor so the properties view exists before CaseDescriptor
		/// uses it.
		/// </summary>
		private CaseHistoryForm(ICaseInfoDescriptor caseDes) : this()
		{
			CaseDescriptor = caseDes;
		}

		private void CustomInitializeComponent()
		{
			historyListView.SortOrder = SortOrder.None;

			propertiesListView = new PropertiesListView();
			propertiesListView.Dock = DockStyle.Fill;
			propertiesListView.Initialise();
			casePropertiesPanel.Controls.Add(propertiesListView);
		}

		private void historyListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also fires when the selection is cleared. That case is skipped, leaving the previous
			// note text in place.
			if(historyListView.SelectedItems.Count != 1)
				return;

			CaseHistoryInfo chi = historyListView.SelectedItems[0].Tag as CaseHistoryInfo;
			if(chi == null)
				return;

			noteText.Text = chi.Notes;
		}

		public ArrayList History
		{
			set
			{
				try
				{
					historyListView.BeginUpdate();

					// Sorts the caller's list in place.
					value.Sort(new CaseHistoryComparer());

					historyListView.Items.Clear();

					foreach(CaseHistoryInfo chi in value)
					{
						string notes = chi.Notes;
						// Shortens long notes for the list. A 50-character note shows its first 40
						// characters plus "...", while the full text stays reachable through the
						// Tag.
						if(notes.Length > 40)
						{
							notes = notes.Substring(0, 40) + "...";
						}
						ListViewItem item = new ListViewItem(new string[] 
						{ 
							chi.TimestampDisplay, chi.User.FriendlyName, chi.Action, notes
						});
						item.Tag = chi;
						// Entries whose action is anything other than a note are drawn in blue.
						if(chi.Action != CaseHistoryInfo.Operations.NOTE)
						{
							item.ForeColor = Color.Blue;
						}
						item.ImageIndex = CMSImageList.Instance.ShowHistory;
						historyListView.Items.Add(item);
					}

					if(historyListView.Items.Count == 0)
					{
						// if no history auto size by table header text
						historyListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
						historyListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
						historyListView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.HeaderSize);
						// A width of -2 makes the last column fill the remaining width.
						historyListView.Columns[historyListView.Columns.Count - 1].Width = -2;
					}
					else
					{
						// Gives each column before the last two the wider of its content width and
						// its header width. With the three designer columns, only column 0 is
						// resized.
						for(int x = 0; x < historyListView.Columns.Count - 2; ++x)
						{
							historyListView.AutoResizeColumn(x, ColumnHeaderAutoResizeStyle.ColumnContent);
							int colWidth = historyListView.Columns[x].Width;
							historyListView.AutoResizeColumn(x, ColumnHeaderAutoResizeStyle.HeaderSize);
							if(colWidth > historyListView.Columns[x].Width)
							{
								historyListView.Columns[x].Width = colWidth;
							}
						}
						historyListView.Columns[historyListView.Columns.Count - 1].Width = -2;
					}

				}
				finally
				{
					// Placed in finally so the list repaints even if sorting or filling throws.
					historyListView.EndUpdate();
				}
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.None;
			Close();
		}

		private void OnPopup(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Right)
				return;

			PopupMenu menu = new PopupMenu();

			// The menu depends on whether a row is selected.
			CaseHistoryInfo chi = SelectedCaseHistory;
			if(chi != null)
			{
				menu.MenuCommands.Add(new ModifyCaseHistoryMenuCommand(caseDes, chi));
				menu.MenuCommands.Add(new DeleteCaseHistoryMenuCommand(caseDes, chi));
			}
			else
			{
				menu.MenuCommands.Add(new AddCaseHistoryMenuCommand(caseDes));
			}

			menu.TrackPopup(this, PointToScreen(new Point(e.X, e.Y)));
		}

		public CaseHistoryInfo SelectedCaseHistory
		{
			get 
			{ 
				if(historyListView.SelectedItems.Count == 0)
					return null;

				return (CaseHistoryInfo) historyListView.SelectedItems[0].Tag; 
			}
			set
			{
				// Null is ignored, leaving the current selection unchanged.
				if(value == null)
					return;

				foreach(ListViewItem item in historyListView.Items)
				{
					CaseHistoryInfo chi2 = item.Tag as CaseHistoryInfo;
					// Matches by ID rather than by reference, so a reloaded entry with the same ID
					// is still found.
					if(chi2 != null && chi2.ID == value.ID)
					{
						item.Selected = true;
						item.EnsureVisible();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseHistoryForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.historyPanel = new System.Windows.Forms.Panel();
			this.historyListView = new CMS.Ui.Forms.BaseListView();
			this.dateHeader = new System.Windows.Forms.ColumnHeader();
			this.userHeader = new System.Windows.Forms.ColumnHeader();
			this.actionColumn = new System.Windows.Forms.ColumnHeader();
			this.hSplitter = new System.Windows.Forms.Splitter();
			this.detailPanel = new System.Windows.Forms.Panel();
			this.notesPanel = new System.Windows.Forms.Panel();
			this.noteText = new System.Windows.Forms.TextBox();
			this.vSplitter = new System.Windows.Forms.Splitter();
			this.casePropertiesPanel = new System.Windows.Forms.Panel();
			this.fixBottomPanel.SuspendLayout();
			this.historyPanel.SuspendLayout();
			this.detailPanel.SuspendLayout();
			this.notesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 445);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(635, 48);
			this.fixBottomPanel.TabIndex = 1;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(552, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Close";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// historyPanel
			// 
			this.historyPanel.Controls.Add(this.historyListView);
			this.historyPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.historyPanel.Location = new System.Drawing.Point(0, 0);
			this.historyPanel.Name = "historyPanel";
			this.historyPanel.Size = new System.Drawing.Size(635, 250);
			this.historyPanel.TabIndex = 2;
			// 
			// historyListView
			// 
			this.historyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateHeader,
            this.userHeader,
            this.actionColumn});
			customItemSorter1.Column = 0;
			customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
			this.historyListView.CustomListItemComparer = customItemSorter1;
			this.historyListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.historyListView.FullRowSelect = true;
			this.historyListView.GridLines = true;
			this.historyListView.HideSelection = false;
			this.historyListView.Location = new System.Drawing.Point(0, 0);
			this.historyListView.MultiSelect = false;
			this.historyListView.Name = "historyListView";
			this.historyListView.PaintSortedColumnBackground = false;
			this.historyListView.Size = new System.Drawing.Size(635, 250);
			this.historyListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.historyListView.SortingEnabled = true;
			this.historyListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.historyListView.TabIndex = 0;
			this.historyListView.UseCompatibleStateImageBehavior = false;
			this.historyListView.View = System.Windows.Forms.View.Details;
			this.historyListView.SelectedIndexChanged += new System.EventHandler(this.historyListView_SelectedIndexChanged);
			// 
			// dateHeader
			// 
			this.dateHeader.Text = "When";
			this.dateHeader.Width = 96;
			// 
			// userHeader
			// 
			this.userHeader.Text = "User";
			this.userHeader.Width = 113;
			// 
			// actionColumn
			// 
			this.actionColumn.Text = "Action";
			this.actionColumn.Width = 422;
			// 
			// hSplitter
			// 
			this.hSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.hSplitter.Location = new System.Drawing.Point(0, 250);
			this.hSplitter.Name = "hSplitter";
			this.hSplitter.Size = new System.Drawing.Size(635, 3);
			this.hSplitter.TabIndex = 3;
			this.hSplitter.TabStop = false;
			// 
			// detailPanel
			// 
			this.detailPanel.Controls.Add(this.notesPanel);
			this.detailPanel.Controls.Add(this.vSplitter);
			this.detailPanel.Controls.Add(this.casePropertiesPanel);
			this.detailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailPanel.Location = new System.Drawing.Point(0, 253);
			this.detailPanel.Name = "detailPanel";
			this.detailPanel.Size = new System.Drawing.Size(635, 192);
			this.detailPanel.TabIndex = 4;
			// 
			// notesPanel
			// 
			this.notesPanel.Controls.Add(this.noteText);
			this.notesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.notesPanel.Location = new System.Drawing.Point(208, 0);
			this.notesPanel.Name = "notesPanel";
			this.notesPanel.Size = new System.Drawing.Size(427, 192);
			this.notesPanel.TabIndex = 2;
			// 
			// noteText
			// 
			this.noteText.BackColor = System.Drawing.SystemColors.Window;
			this.noteText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.noteText.Location = new System.Drawing.Point(0, 0);
			this.noteText.Multiline = true;
			this.noteText.Name = "noteText";
			this.noteText.ReadOnly = true;
			this.noteText.Size = new System.Drawing.Size(427, 192);
			this.noteText.TabIndex = 0;
			// 
			// vSplitter
			// 
			this.vSplitter.Location = new System.Drawing.Point(205, 0);
			this.vSplitter.Name = "vSplitter";
			this.vSplitter.Size = new System.Drawing.Size(3, 192);
			this.vSplitter.TabIndex = 1;
			this.vSplitter.TabStop = false;
			// 
			// casePropertiesPanel
			// 
			this.casePropertiesPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.casePropertiesPanel.Location = new System.Drawing.Point(0, 0);
			this.casePropertiesPanel.Name = "casePropertiesPanel";
			this.casePropertiesPanel.Size = new System.Drawing.Size(205, 192);
			this.casePropertiesPanel.TabIndex = 0;
			// 
			// CaseHistoryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(635, 493);
			this.Controls.Add(this.detailPanel);
			this.Controls.Add(this.hSplitter);
			this.Controls.Add(this.historyPanel);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "CaseHistoryForm";
			this.Text = "CaseHistoryForm";
			this.fixBottomPanel.ResumeLayout(false);
			this.historyPanel.ResumeLayout(false);
			this.detailPanel.ResumeLayout(false);
			this.notesPanel.ResumeLayout(false);
			this.notesPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
