/*
 * Shows a named set of values as a checklist in a DevExpress grid and returns the ones the user
 * leaves checked. The caller assigns Values (name to value). Each pair becomes a ListDetail row
 * that starts checked, bound to the grid's Name and Checked columns. The constructor replaces the
 * designer's fill panel content with a grid built in code. After Continue closes the form with OK,
 * Checked reads back the values of rows still ticked. Grid layout preferences are loaded on load
 * and saved on close under the form's Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS;

using CMS.Business.Domain;
using CMS.Ui.Timesheet;

using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace CMS.Ui.Forms
{
	public class ConfirmListForm<T> : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
	{
		/// <summary>
		/// Provides a confirm list
		/// </summary>
		public List<T> Checked
		{
			// This reads the grid's DataSource, so Values must be set first. The result keeps row
			// order. Example: Values {"a":1,"b":2} with "b" unchecked gives [1].
			get
			{
				List<T> ret = new List<T>();
				BindingList<ListDetail> dataSource = this.control.DataSource as BindingList<ListDetail>;
				foreach (ListDetail item in dataSource)
				{
					if (item.Checked)
					{
						ret.Add(item.Value);
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Populates the list
		/// </summary>
		public Dictionary<string, T> Values
		{
			// Each assignment builds a new BindingList and replaces the previous rows. Every row
			// starts checked, in the dictionary's enumeration order.
			set
			{
				BindingList<ListDetail> details = new BindingList<ListDetail>();
				foreach (string key in value.Keys)
				{
					details.Add(new ListDetail(key, value[key]));
				}
				this.control.DataSource = details;
			}
		}

		/// <summary>
		/// Grid columns bind to the property names "Name" and "Checked", so renaming either
		/// property breaks the binding.
		/// </summary>
		private class ListDetail
		{
			public string Name
			{
				get { return name; }
			}
			public bool Checked
			{
				get { return selected; }
				set { selected = value; }
			}
			public T Value
			{
				get { return this.value; }
			}
			private string name = string.Empty;
			private bool selected = true;
			private T value = default(T);
			public ListDetail(string name, T value)
			{
				this.name = name;
				this.selected = true;
				this.value = value;
			}
		}

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button toggleAllButton;
		private System.Windows.Forms.Panel fillPanel;
		private GridControl control = null;
		private GridView view = null;

		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Initialization of the <see cref="ConfirmListForm{T}"/> class
		/// </summary>
		public ConfirmListForm()
		{
			InitializeComponent();
			// The grid is built here rather than in InitializeComponent. The
			// RepositoryItemCheckEdit assigned to the Checked column makes that column render as a
			// checkbox.
			this.fillPanel.Controls.Clear();
			this.control = new GridControl();
			this.view = new GridView();
			this.control.Dock = DockStyle.Fill;
			this.control.MainView = this.view;
			this.control.Name = "control";
			this.control.Size = new System.Drawing.Size(575, 377);
			this.control.TabIndex = 0;
			this.control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.view });

			this.view.GridControl = this.control;
			this.view.OptionsView.ShowGroupPanel = false;
			this.view.Name = "view";

			RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
			this.control.RepositoryItems.Add(checkEdit);

			GridColumn column = this.view.Columns.AddField("Name");
			column.Visible = true;
			column.SortMode = ColumnSortMode.DisplayText;
			column.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.fillPanel.Controls.Add(this.control);

			column = this.view.Columns.AddField("Checked");
			column.Visible = true;
			column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
			column.ColumnEdit = checkEdit;
			// The designer sets Text to "{0} - Confirm", so this must run after
			// InitializeComponent, giving "<domain> - Confirm".
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Preferences are keyed by the form's Name, "ConfirmListForm".
			base.LoadPreferences(this.Name);
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			base.SavePreferences(this.Name);
		}

		private void OnToggleAllClicked(object sender, EventArgs e)
		{
			// Despite the handler's name, this only clears every box, matching the "Uncheck All"
			// label. RefreshDataSource is needed because ListDetail raises no change
			// notifications, so the grid would not repaint on its own.
			BindingList<ListDetail> dataSource = this.view.DataSource as BindingList<ListDetail>;
			foreach (ListDetail item in dataSource)
			{
				item.Checked = false;
			}
			this.control.RefreshDataSource();
		}

		private void OnAcceptClicked(object sender, EventArgs e)
		{
			// Only this path returns OK; Cancel and closing the window do not.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancelClicked(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            CustomItemSorter customItemSorter1 = new CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmListForm<T>));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.toggleAllButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.fixBottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.toggleAllButton);
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 194);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(475, 48);
            this.fixBottomPanel.TabIndex = 1;
            // 
            // toggleAllButton
            // 
            this.toggleAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.toggleAllButton.Location = new System.Drawing.Point(226, 8);
            this.toggleAllButton.Name = "toggleAllButton";
            this.toggleAllButton.Size = new System.Drawing.Size(75, 21);
            this.toggleAllButton.TabIndex = 1;
            this.toggleAllButton.Text = "&Uncheck All";
            this.toggleAllButton.Click += new System.EventHandler(this.OnToggleAllClicked);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(309, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Continue";
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(392, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(475, 194);
            this.fillPanel.TabIndex = 2;
            // 
            // ConfirmListForm
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 242);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.fixBottomPanel);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ConfirmListForm";
            this.Text = "{0} - Confirm";
            this.fixBottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
