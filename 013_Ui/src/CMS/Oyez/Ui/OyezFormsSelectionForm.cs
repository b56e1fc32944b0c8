/*
 * Modal dialog for choosing form precedents from a list handed in by the caller. The constructor
 * builds a DevExpress grid in code, bound to ListDetail rows grouped by Subgroup. OnLoad fills the
 * library combo box once, and selecting a library or typing in the search box rebuilds the rows
 * for that library. After the dialog closes with OK, the caller reads SelectedForms, which maps
 * ticked rows back to the precedents. Window preferences and the combo box choice are saved on
 * close and restored on load.
 */
using System.Collections.Generic;
using System.Linq;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Oyez.Shared;
using CMS.Ui.Forms;
using CMS.Ui.Timesheet;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace CMS.Oyez.Ui
{
   public class OyezFormsSelectionForm : AutoTimesheetForm, ITimeTrackOrphan
   {
      /// <summary>
      /// Grid row for one precedent; only Checked can be set from outside, and the checkbox column
      /// edits it.
      /// </summary>
      private class ListDetail
      {
         public string Name { get; private set; }

         public bool Checked { get; set; }

         public string Description { get; private set; }

         public string Subgroup { get; private set; }

         public ListDetail(string name, string description, string subGroup)
         {
            this.Name = name;
            this.Description = description;
            this.Subgroup = subGroup;
         }
      }

      private DevExpress.XtraGrid.GridControl control = null;
      private GridView view = null;

      private bool loaded = false;

      public List<OyezFormsPrecedent> SelectedForms
      {
         get
         {
            List<OyezFormsPrecedent> precedents = new List<OyezFormsPrecedent>();
            var list = this.control.DataSource as System.ComponentModel.BindingList<ListDetail>;
            foreach (var details in list)
            {
               if (details.Checked)
               {
                  // Matching is by FormName, so every precedent that shares a ticked row's name is
                  // returned, not just one.
                  precedents.AddRange(this.precedents.Where(x => x.FormName == details.Name));
               }
            }

            return precedents;
         }
      }

      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Panel fixBottomPanel;
      private System.Windows.Forms.Button acceptButton;
      private System.Windows.Forms.Button cancelButton;

      /// <summary>
      /// Full list from the caller; each filter pass reads from it, and nothing here changes it.
      /// </summary>
      private List<OyezFormsPrecedent> precedents = null;
      private System.Windows.Forms.Panel fillPanel;
      private System.Windows.Forms.Panel docsPanel;
      private System.Windows.Forms.Panel topPanel;
      private CMS.Ui.Preference.CMSPreferenceComboBox libraryComboBox;
      private System.Windows.Forms.Label searchLabel;
      private System.Windows.Forms.TextBox searchTextBox;
      private System.Windows.Forms.Label libraryLabel;

      public OyezFormsSelectionForm(List<OyezFormsPrecedent> precedents)
      {
         this.InitializeComponent();

         this.precedents = precedents;

         this.control = new DevExpress.XtraGrid.GridControl();
         this.view = new GridView();

         this.control.Dock = System.Windows.Forms.DockStyle.Fill;
         this.control.MainView = this.view;
         this.control.Name = "control";
         this.control.Size = new System.Drawing.Size(575, 377);
         this.control.TabIndex = 0;

         this.control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.view });

         this.view.GridControl = this.control;
         this.view.OptionsView.ShowGroupPanel = false;
         this.view.Name = "view";

         var itemCheckEditRepo = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
         this.control.RepositoryItems.Add(itemCheckEditRepo);

         // Column field names must match ListDetail property names for the grid to bind them.
         var gridColumn = this.view.Columns.AddField("Name");
         gridColumn.Visible = true;
         gridColumn.Width = 20;
         gridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
         gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
         
         docsPanel.Controls.Add(this.control);

         gridColumn = this.view.Columns.AddField("Description");
         gridColumn.Visible = true;
         gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

         gridColumn = this.view.Columns.AddField("Checked");
         gridColumn.Visible = true;
         gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
         gridColumn.ColumnEdit = itemCheckEditRepo;

         gridColumn = this.view.Columns.AddField("Subgroup");
         gridColumn.Visible = true;
         // GroupIndex 0 groups rows by Subgroup; combined with GroupFormat "{1}", each group
         // header shows only the subgroup value, not the column caption.
         gridColumn.GroupIndex = 0;
         gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

         // The designer sets Text with a {0} placeholder, which is filled here with the current
         // domain.
         this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

         this.view.GroupFormat = "{1}";

         this.searchTextBox.TextChanged += OnSearchTextChanged;
      }

      protected override void OnLoad(System.EventArgs e)
      {
         base.OnLoad(e);

         // LoadLibraries runs before the combo box restores its own preferences, so its items are
         // already present at that point.
         this.LoadPreferences(this.Name);

         this.LoadLibraries();
         this.libraryComboBox.LoadPreferences(this.libraryComboBox.Name);
      }

      private void OnSearchKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         // Clearing the text raises TextChanged, which refills the grid with the whole selected
         // library.
         if( e.KeyCode == System.Windows.Forms.Keys.Escape )
         {
            this.searchTextBox.Text = string.Empty;
         }
      }

      /// <summary>
      /// Builds a fresh row list on every call. It takes the precedents in the selected library
      /// and, when there is search text, keeps only those whose Description or FormName contains
      /// it, ignoring case; e.g. "lease" matches "Lease Renewal". New rows start unticked, so ticks
      /// made before a search or library change are not kept.
      /// </summary>
      private void OnSearchTextChanged( object sender, System.EventArgs e )
      {
         System.ComponentModel.BindingList<ListDetail> list = new System.ComponentModel.BindingList<ListDetail>();

         if (string.IsNullOrEmpty(this.searchTextBox.Text))
         {
            // When no library is selected, the as-cast yields null, and only precedents with a
            // null Group match.
            var q = from x in this.precedents
                    where x.Group == this.libraryComboBox.SelectedItem as string
                    select x;
            foreach (var x in q)
            {
               list.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
            }
         }
         else
         {
            var q = from x in this.precedents
                    where x.Group == this.libraryComboBox.SelectedItem as string
                          && (x.Description.IndexOf( searchTextBox.Text, System.StringComparison.CurrentCultureIgnoreCase) != -1
                              || x.FormName.IndexOf( searchTextBox.Text, System.StringComparison.CurrentCultureIgnoreCase) != -1 )
                    select x;

            foreach (var x in q)
            {
               list.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
            }
         }

         this.control.DataSource = list;
         this.control.RefreshDataSource();

         // Expands every subgroup so matching rows show without opening each one.
         this.view.ExpandAllGroups();
      }

      /// <summary>
      /// Runs only once, even if called again. Setting SelectedIndex to 0 fires the handler
      /// attached just before it, which fills the grid. An empty catalogue leaves nothing
      /// selected.
      /// </summary>
      public void LoadLibraries()
      {
         if (!this.loaded)
         {
            this.loaded = true;

            // Distinct group names fill the combo box; it is Sorted, so they appear in
            // alphabetical order.
            var q = (from x in precedents
                     select x.Group).Distinct();
            foreach (var library in q)
            {
               this.libraryComboBox.Items.Add(library);
            }

            this.libraryComboBox.SelectedIndexChanged += this.OnSelectedLibraryChanged;
            if (this.libraryComboBox.Items.Count > 0)
            {
               this.libraryComboBox.SelectedIndex = 0;
            }
         }
      }

      private void OnSelectedLibraryChanged( object sender, System.EventArgs e)
      {
         this.OnSearchTextChanged(sender, e);
      }

      protected override void OnClosed(System.EventArgs e)
      {
         base.OnClosed(e);

         // Layout and the chosen library are saved so OnLoad can restore them next time.
         this.SavePreferences(this.Name);
         this.libraryComboBox.SavePreferences(this.libraryComboBox.Name);
      }
      
      private void OnToggleAllClicked(object sender, System.EventArgs e)
      {
         // Sets Checked to false on every row in the current list, then refreshes so the
         // checkboxes redraw.
         var list = this.view.DataSource as System.ComponentModel.BindingList<ListDetail>;
         foreach (var details in list)
         {
            details.Checked = false;
         }

         this.control.RefreshDataSource();
      }

      private void OnAcceptClicked(object sender, System.EventArgs e)
      {
         // Setting DialogResult before Close is what lets the caller's ShowDialog return OK.
         this.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.Close();
      }

      private void OnCancelClicked(object sender, System.EventArgs e)
      {
         this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.Close();
      }

      #region "Dispose and Initialise Dialog Designer Components"

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Designer layout: a top panel with the library and search fields, a fill panel whose
      /// docsPanel receives the grid built in the constructor, and a bottom panel with the two
      /// buttons.
      /// </summary>
      private void InitializeComponent()
      {
         this.fixBottomPanel = new System.Windows.Forms.Panel();
         this.acceptButton = new System.Windows.Forms.Button();
         this.cancelButton = new System.Windows.Forms.Button();
         this.fillPanel = new System.Windows.Forms.Panel();
         this.docsPanel = new System.Windows.Forms.Panel();
         this.topPanel = new System.Windows.Forms.Panel();
         this.searchLabel = new System.Windows.Forms.Label();
         this.searchTextBox = new System.Windows.Forms.TextBox();
         this.libraryComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
         this.libraryLabel = new System.Windows.Forms.Label();
         this.fixBottomPanel.SuspendLayout();
         this.fillPanel.SuspendLayout();
         this.topPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // fixBottomPanel
         // 
         this.fixBottomPanel.Controls.Add(this.acceptButton);
         this.fixBottomPanel.Controls.Add(this.cancelButton);
         this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.fixBottomPanel.Location = new System.Drawing.Point(0, 394);
         this.fixBottomPanel.Name = "fixBottomPanel";
         this.fixBottomPanel.Size = new System.Drawing.Size(664, 48);
         this.fixBottomPanel.TabIndex = 1;
         // 
         // acceptButton
         // 
         this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.acceptButton.Location = new System.Drawing.Point(498, 8);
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
         this.cancelButton.Location = new System.Drawing.Point(581, 8);
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.Size = new System.Drawing.Size(75, 21);
         this.cancelButton.TabIndex = 0;
         this.cancelButton.Text = "&Cancel";
         this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
         // 
         // fillPanel
         // 
         this.fillPanel.Controls.Add(this.docsPanel);
         this.fillPanel.Controls.Add(this.topPanel);
         this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.fillPanel.Location = new System.Drawing.Point(0, 0);
         this.fillPanel.Name = "fillPanel";
         this.fillPanel.Size = new System.Drawing.Size(664, 394);
         this.fillPanel.TabIndex = 2;
         // 
         // docsPanel
         // 
         this.docsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.docsPanel.Location = new System.Drawing.Point(0, 39);
         this.docsPanel.Name = "docsPanel";
         this.docsPanel.Size = new System.Drawing.Size(664, 355);
         this.docsPanel.TabIndex = 1;
         // 
         // topPanel
         // 
         this.topPanel.Controls.Add(this.searchLabel);
         this.topPanel.Controls.Add(this.searchTextBox);
         this.topPanel.Controls.Add(this.libraryComboBox);
         this.topPanel.Controls.Add(this.libraryLabel);
         this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this.topPanel.Location = new System.Drawing.Point(0, 0);
         this.topPanel.Name = "topPanel";
         this.topPanel.Size = new System.Drawing.Size(664, 39);
         this.topPanel.TabIndex = 0;
         // 
         // searchLabel
         // 
         this.searchLabel.Location = new System.Drawing.Point(346, 9);
         this.searchLabel.Name = "searchLabel";
         this.searchLabel.Size = new System.Drawing.Size(47, 23);
         this.searchLabel.TabIndex = 0;
         this.searchLabel.Text = "Search:";
         this.searchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // searchTextBox
         // 
         this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.searchTextBox.Location = new System.Drawing.Point(399, 9);
         this.searchTextBox.Name = "searchTextBox";
         this.searchTextBox.Size = new System.Drawing.Size(253, 20);
         this.searchTextBox.TabIndex = 1;
         // 
         // libraryComboBox
         // 
         this.libraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.libraryComboBox.EnableMouseWheelScroll = true;
         this.libraryComboBox.Location = new System.Drawing.Point(65, 9);
         this.libraryComboBox.Name = "libraryComboBox";
         this.libraryComboBox.Size = new System.Drawing.Size(275, 21);
         this.libraryComboBox.Sorted = true;
         this.libraryComboBox.TabIndex = 1;
         // 
         // libraryLabel
         // 
         this.libraryLabel.Location = new System.Drawing.Point(12, 9);
         this.libraryLabel.Name = "libraryLabel";
         this.libraryLabel.Size = new System.Drawing.Size(47, 23);
         this.libraryLabel.TabIndex = 0;
         this.libraryLabel.Text = "Library:";
         this.libraryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // OyezFormsSelectionForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(664, 442);
         this.Controls.Add(this.fillPanel);
         this.Controls.Add(this.fixBottomPanel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
         this.Name = "OyezFormsSelectionForm";
         this.Text = "{0} - Oyez Forms";
         this.fixBottomPanel.ResumeLayout(false);
         this.fillPanel.ResumeLayout(false);
         this.topPanel.ResumeLayout(false);
         this.topPanel.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion

      #endregion // end of dispose and initialize designer components region

   }
}
