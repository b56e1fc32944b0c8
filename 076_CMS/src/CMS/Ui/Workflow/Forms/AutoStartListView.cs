/*
 * A user control that lists auto start settings in a three-column details ListView, one
 * AutoStartListViewItem per IAutoStartInfo, showing its template, model and actions. Rows are
 * matched by ID, so Add updates a row in place or appends a new one, Remove drops the first
 * matching row, and the SelectedItem setter selects the first match. Right-clicking opens a popup
 * whose Open and Delete commands call back into OnOpenAutoStart and OnDeleteAutoStart with the
 * selected item. Enter, the Delete key and double-click raise the same two events directly. The
 * rows themselves are the only store of data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Workflow;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Workflow.Forms
{
	/// <summary>
	/// Lists the auto start settings of workflow templates.
	/// </summary>
	public class AutoStartListView : UserControl
	{
		private ListView innerListView;
		private ColumnHeader nameHeader;
        private ColumnHeader modelHeader;
		private ColumnHeader settingsHeader;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Returns null unless exactly one row is selected. The setter selects the first row whose
        /// ID equals value.ID, so value must not be null, and an unknown ID changes nothing.
        /// </summary>
        public IAutoStartInfo SelectedItem
        {
            get
            {
                if (innerListView.SelectedItems.Count != 1)
                {
                    return null;
                }

                return ((AutoStartListViewItem)innerListView.SelectedItems[0]).AutoStart;
            }
            set
            {
                foreach (AutoStartListViewItem item in innerListView.Items)
                {
                    if (item.AutoStart.ID == value.ID)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the AutoStarts property.
        /// </summary>
        public List<IAutoStartInfo> AutoStarts
        {
            // The getter builds a new list in row order on each call, so editing the returned list
            // does not change the view. The setter clears all rows and adds one per entry without
            // merging duplicate IDs.
            get
            {
                List<IAutoStartInfo> autoStarts = new List<IAutoStartInfo>();
                foreach (AutoStartListViewItem item in innerListView.Items)
                {
                    autoStarts.Add(item.AutoStart);
                }
                return autoStarts;
            }
            set
            {
                innerListView.Items.Clear();
                foreach (IAutoStartInfo search in value)
                {
                    innerListView.Items.Add(new AutoStartListViewItem(search));
                }
            }
        }

		public AutoStartListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Works as an upsert keyed on ID: a matching row gets the new info and its columns are
		/// redrawn, otherwise a row is appended.
		/// </summary>
		public void Add(IAutoStartInfo autoStartInfo)
		{
			bool changed = false;
			foreach (AutoStartListViewItem item in innerListView.Items)
			{
				if (item.AutoStart.ID == autoStartInfo.ID)
				{
					item.AutoStart = autoStartInfo;
					changed = true;
					break;
				}
			}

			if (!changed)
			{
				this.innerListView.Items.Add(new AutoStartListViewItem(autoStartInfo));
			}
		}

		/// <summary>
		/// Removes only the first row with the same ID, and does nothing when none matches.
		/// </summary>
		public void Remove(IAutoStartInfo autoStartInfo)
		{
			foreach (AutoStartListViewItem item in innerListView.Items)
			{
				if (item.AutoStart.ID == autoStartInfo.ID)
				{
					// The loop stops right after the removal, so it does not go on over a
					// collection it has just changed.
					item.Remove();
					break;
				}
			}
		}


		/// <summary>
		/// A list row that keeps its IAutoStartInfo and rebuilds the text of all three columns
		/// whenever that info is set.
		/// </summary>
		public class AutoStartListViewItem : ListViewItem
		{
			private IAutoStartInfo autoStartInfo = null;
			public IAutoStartInfo AutoStart
			{
				get { return autoStartInfo; }
				set
				{
					autoStartInfo = value;
					this.SubItems[0].Text = CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(autoStartInfo.Template.Name);
					
					StringBuilder build = new StringBuilder();
					// A model named exactly "Case" is shown with the domain's own singular term.
					// Any other model name is shown as it is.
					build.Append(string.Compare(autoStartInfo.Model, "Case") == 0 ? CMS.Business.Domain.DomainManager.Instance.CaseSingular : autoStartInfo.Model);
					// An attribute is added as ".Name" only when it resolves against the cached
					// model; otherwise only the model is shown.
					if (!string.IsNullOrWhiteSpace(autoStartInfo.Attribute))
					{
						CMS.Business.DataDriven.IDataDrivenAttributeModel attr = CMS.Business.DataDriven.EntityUtil.GetAttribute(autoStartInfo.Attribute, CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(autoStartInfo.Model), false);
						if (attr != null)
						{
							build.AppendFormat(".{0}", CMS.Business.DataDriven.EntityUtil.GetNameOrTitle(attr));
						}
					}
					this.SubItems[1].Text = build.ToString();
						
					build = new StringBuilder();
					foreach (AutoStartAction action in autoStartInfo.Actions)
					{
						if (build.Length != 0)
						{
							build.Append(';');
						}

						// Puts a space before each capital letter and trims the result, so an
						// action named AssignOwner reads "Assign Owner". Actions are joined by ';'
						// without spaces.
						StringBuilder buildTwo = new StringBuilder();
						string strAction = action.ToString();
						for (int i = 0; i < strAction.Length; i++)
						{
							if (char.IsUpper(strAction[i]))
							{
								buildTwo.Append(' ');
							}

							buildTwo.Append(strAction[i]);
						}

						build.Append(buildTwo.ToString().Trim());
					}

					this.SubItems[2].Text = build.ToString().Trim();
				}
			}

			public AutoStartListViewItem(IAutoStartInfo autoStartInfo)
			{
				// A new ListViewItem has a single subitem for its own text. These two extra
				// subitems must exist before the setter writes to indices 1 and 2.
				this.SubItems.Add(string.Empty);
				this.SubItems.Add(string.Empty);
				this.AutoStart = autoStartInfo;
			}
		}

        public delegate void AutoStartHandler(IAutoStartInfo autoStartInfo);

        [field: NonSerialized]
        public event AutoStartHandler AutoStartOpen;
        /// <summary>
        /// Does nothing for a null item or when there are no subscribers. The Open menu command
        /// calls this.
        /// </summary>
        public void OnOpenAutoStart(IAutoStartInfo autoStartInfo)
        {
            if (autoStartInfo != null && AutoStartOpen != null)
            {
                AutoStartOpen(autoStartInfo);
            }
        }

        [field: NonSerialized]
        public event AutoStartHandler AutoStartDelete;
        /// <summary>
        /// Works the same way for deletion and is called by the Delete menu command.
        /// </summary>
        public void OnDeleteAutoStart(IAutoStartInfo autoStartInfo)
        {
            if (autoStartInfo != null && AutoStartDelete != null)
            {
                AutoStartDelete(autoStartInfo);
            }
        }

        /// <summary>
        /// Runs on mouse up and only for the right button with one row selected. A new menu with
        /// fresh commands bound to this control is built for each popup.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || innerListView.SelectedItems.Count != 1)
            {
                return;
            }

            PopupMenu popMenu = new PopupMenu();
            popMenu.MenuCommands.Add(new OpenAutoStartMenuCommand(this));
            popMenu.MenuCommands.Add(new DeleteAutoStartMenuCommand(this));
            popMenu.TrackPopup(innerListView, innerListView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter raises the open event and the Delete key raises the delete event. Each needs a
            // selection and a subscriber.
            if (e.KeyCode == Keys.Return && SelectedItem != null && AutoStartOpen != null)
            {
                AutoStartOpen(SelectedItem);
            }
            else if (e.KeyCode == Keys.Delete && SelectedItem != null && AutoStartDelete != null)
            {
                AutoStartDelete(SelectedItem);
            }
        }

        private void OnDoubleClicked(object sender, EventArgs e)
        {
            if(SelectedItem == null)
            {
                return;
            }

            if (AutoStartOpen != null)
            {
                AutoStartOpen(SelectedItem);
            }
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.innerListView = new ListView();
			this.nameHeader = new ColumnHeader();
			this.settingsHeader = new ColumnHeader();
            this.modelHeader = new ColumnHeader();
			this.SuspendLayout();

			this.innerListView.Columns.AddRange(new ColumnHeader[] {
				this.nameHeader,
                this.modelHeader,
				this.settingsHeader});
			this.innerListView.Dock = DockStyle.Fill;
			this.innerListView.FullRowSelect = true;
			this.innerListView.GridLines = true;
			this.innerListView.HideSelection = false;
			this.innerListView.MultiSelect = false;
			this.innerListView.Location = new System.Drawing.Point(0, 0);
			this.innerListView.Name = "innerListView";
			this.innerListView.Size = new System.Drawing.Size(392, 279);
			this.innerListView.TabIndex = 0;
			this.innerListView.UseCompatibleStateImageBehavior = false;
			this.innerListView.View = View.Details;
            this.innerListView.MouseUp += new MouseEventHandler(OnPopup);
            this.innerListView.KeyDown += new KeyEventHandler(OnKeyDown);
            this.innerListView.DoubleClick += new EventHandler(OnDoubleClicked);

			this.nameHeader.Text = "Template";
			this.nameHeader.Width = 131;

			this.settingsHeader.Text = "Settings";
			this.settingsHeader.Width = 165;

			this.modelHeader.Text = "Model";
			this.modelHeader.Width = 92;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(innerListView);
			this.Name = "AutoStartListView";
			this.Size = new System.Drawing.Size(392, 279);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
