/*
 * Dialog for editing the element list of a combo. Typed text is added with the Add button or
 * Enter, and selected items are removed with Delete or Backspace. Save, a double-click, or Enter
 * on an item closes the dialog with OK. The Elements property converts between the list and one
 * string joined by ComboTypeRenderer.ELEMENT_SEPARATER, showing empty entries as NONE. LastAdded
 * holds the text last added or picked, for the caller to read once the dialog closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using CMS.Ui.DataDriven.Render;
using CMS.Ui.Preference;
using System.Linq;
using CMS.Business.Domain;
using System.ComponentModel;

namespace CMS.Ui.Forms {
    public class ComboTypeRendererDataSourceForm: CMSForm {
		/// <summary>
		/// Placeholder shown for an empty element; the Elements getter strips it back out.
		/// </summary>
		public static readonly string NONE                        = "(None)";

		private string lastAdded        = string.Empty;

        /* constructor */

		public ComboTypeRendererDataSourceForm() {
			this.InitializeComponent();
		    this.CustomInitializeComponent();
			
		}

        /// <summary>
        /// Runs after InitializeComponent, which sets the title template "{0} - Elements" that is
        /// filled here with the current domain.
        /// </summary>
        private void CustomInitializeComponent() {
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
			this.elementsListView.DoubleClick += new EventHandler(this.OnElementDoubleClicked);
			this.elementsListView.LargeImageList = null;
			this.elementsListView.SmallImageList = null;
			this.CancelButton = this.cancelButton;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this.textBox.Select();
		}

        /* methods */

        private void OnCancelClicked(object sender, EventArgs e){
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnAcceptClicked(object sender, EventArgs e) {
		    // If nothing was added or picked yet, text left in the box counts as an implicit add.
		    // It is appended unless an item already matches it case-insensitively, and it becomes
		    // LastAdded either way. Unlike Add, the text is not trimmed here.
		    if (this.lastAdded == string.Empty && !string.IsNullOrEmpty(this.textBox.Text)) {
		        string text = this.textBox.Text;
		        bool found = false;
		        foreach (ListViewItem item in this.elementsListView.Items) {
		            if (string.Compare(item.Text, text, true)==0) {
		                found = true;
		                break;
		            }
		        }

		        if (!found) {
		            this.elementsListView.Items.Add(text);
		        }
                this.lastAdded = text;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnAddClicked(object sender, EventArgs e){
			// Blank or whitespace-only input becomes NONE so that an empty element can be entered.
			// An item equal to the text, ignoring case and surrounding spaces, stops the add and
			// leaves the text in the box; for example "red" is ignored when "Red" exists.
			string text = string.IsNullOrEmpty(this.textBox.Text.Trim()) ? NONE : this.textBox.Text.Trim();
			foreach (ListViewItem item in this.elementsListView.Items) {
				if (string.Compare(item.Text.Trim(), text, true)==0) {
					return;
				}
			}
			
			this.elementsListView.Items.Add(text);
			this.lastAdded = text;
			this.textBox.Text = string.Empty;
			this.textBox.Select();
        }

		private void OnDeleteClicked(object sender, EventArgs e) {
		}

		private void OnAddKeyDown(object sender, KeyEventArgs e) {
		    if (e.KeyCode == Keys.Return) {
		        this.OnAddClicked(sender, e);
		    }
		}

		private void OnElementDoubleClicked(object sender, EventArgs e) {
			if (this.elementsListView.SelectedItems.Count == 0) {
				return;
			}
			
			// Setting lastAdded first makes OnAcceptClicked skip its implicit add of the text box
			// contents.
			this.lastAdded = this.elementsListView.SelectedItems[0].Text;
			this.OnAcceptClicked(this, EventArgs.Empty);
		}
		
		private void OnElementKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) {
				// Selected items are copied before removal so that SelectedItems is not enumerated
				// while it changes.
				List<ListViewItem> list = new List<ListViewItem>();
				foreach (ListViewItem item in this.elementsListView.SelectedItems) {
					list.Add(item);
				}
				
				foreach (ListViewItem item in list) {
					this.elementsListView.Items.Remove(item);
				}
			} else if (e.KeyCode == Keys.Return && this.elementsListView.SelectedItems.Count != 0) {
				this.lastAdded = this.elementsListView.SelectedItems[0].Text;
				this.OnAcceptClicked(this, EventArgs.Empty);
			}
		}

		public string LastAdded {
		    get { return this.lastAdded; }
		}

		public string Elements {
		    get {
		        StringBuilder value = new StringBuilder();
		        foreach (ListViewItem item in this.elementsListView.Items) {
		            // Items are joined in list order, which drag reordering can change. The final
		            // Replace drops NONE wherever it occurs, so items a, (None), b give a, then
		            // two separators, then b.
		            if (value.Length!=0) {
		                value.Append(ComboTypeRenderer.ELEMENT_SEPARATER);
		            }
		            value.Append(item.Text.Trim());
		        }
		        return value.ToString().Replace(NONE, string.Empty);
			}
		    set {
		        // Clearing first makes the setter replace the list rather than append to it. Null
		        // or empty leaves the list empty. Each piece is trimmed and empty pieces are shown
		        // as NONE, so empty slots survive a round trip through the getter.
		        this.elementsListView.Items.Clear();
		        if (string.IsNullOrEmpty(value)) { return; }
		        foreach (string s in value.Split(new char[]{ComboTypeRenderer.ELEMENT_SEPARATER})) {
		            string trimmed = s.Trim();
					this.elementsListView.Items.Add(string.IsNullOrEmpty(trimmed) ? NONE : trimmed);
		        }
			}
		}

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.elementsListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
			this.topPanel = new System.Windows.Forms.Panel();
			this.textBox = new DevExpress.XtraEditors.TextEdit();
			this.addButton = new System.Windows.Forms.Button();
			this.bottomPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.acceptButton);
			this.bottomPanel.Controls.Add(this.cancelButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 313);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(295, 45);
			this.bottomPanel.TabIndex = 0;
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(127, 10);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 3;
			this.acceptButton.Text = "Save";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(208, 10);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.elementsListView);
			this.fillPanel.Controls.Add(this.topPanel);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 0);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(295, 313);
			this.fillPanel.TabIndex = 1;
			// 
			// elementsListView
			// 
			this.elementsListView.AllowDrop = true;
			this.elementsListView.AllowRowReorder = true;
			customItemSorter1.Column = 0;
			customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
			this.elementsListView.CustomListItemComparer = customItemSorter1;
			this.elementsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementsListView.FullRowSelect = true;
			this.elementsListView.GridLines = true;
			this.elementsListView.HideSelection = false;
			this.elementsListView.Location = new System.Drawing.Point(0, 46);
			this.elementsListView.MenuCommandsDisplayed = false;
			this.elementsListView.Name = "elementsListView";
			this.elementsListView.PaintSortedColumnBackground = false;
			this.elementsListView.Preferences = null;
			this.elementsListView.Size = new System.Drawing.Size(295, 267);
			this.elementsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.elementsListView.SortingEnabled = true;
			this.elementsListView.SortOrder = System.Windows.Forms.SortOrder.None;
			this.elementsListView.TabIndex = 1;
			this.elementsListView.UseColumnMenuCommands = false;
			this.elementsListView.UseCompatibleStateImageBehavior = false;
			this.elementsListView.View = System.Windows.Forms.View.Details;
			this.elementsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnElementKeyDown);
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.addButton);
			this.topPanel.Controls.Add(this.textBox);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(295, 46);
			this.topPanel.TabIndex = 0;
			// 
			// textBox
			// 
			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox.Location = new System.Drawing.Point(12, 12);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(226, 20);
			this.textBox.TabIndex = 0;
			this.textBox.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.textBox.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			this.textBox.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnAddKeyDown);
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(244, 10);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(39, 23);
			this.addButton.TabIndex = 1;
			this.addButton.Text = "Add";
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.OnAddClicked);
			// 
			// ComboTypeRendererDataSourceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(295, 358);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.bottomPanel);
			this.Name = "ComboTypeRendererDataSourceForm";
			this.Text = "{0} - Elements";
			this.bottomPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel fillPanel;
		private CMS.Ui.Forms.DragAndDropRowReorderListView elementsListView;
		private System.Windows.Forms.Panel topPanel;
		private DevExpress.XtraEditors.TextEdit textBox;
		private System.Windows.Forms.Button addButton;
		private System.ComponentModel.IContainer components = null;
	}
}
