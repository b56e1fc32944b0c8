/*
 * Shows the tag names and values of a text replacement object in a two-level tree, lets the user
 * filter them by name or by value, drag the selected ones out as formatted text, and export the
 * shown list to a text or CSV file. Each constructor builds the designer layout, then the custom
 * controls, restores checkbox and form preferences (all but the first constructor), hooks the
 * mouse handlers and fills the tree through LoadTags. LoadTags rebuilds both the tree and the
 * _tagsDict export map from textReplacementObject, filter and the two checkboxes, and every filter
 * change or F5 refresh reruns it. Tree selection flows into tagList, which the options panel
 * shares, and a drag hands options.Format to Windows drag-and-drop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Tag;
using CMS.Business.Util;
using CMS.Ui.Controller;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Ui.MenuCommands;
using CMS.Business.Localisation;
using CMS.Ui.Preference;
using DevExpress.XtraGrid.Views.Grid;
using CMS.Ui.Controls.Dialog;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace CMS.Ui.Precedent
{
	public class ShowTagsForm : CMSPreferenceForm
	{
		DevExpress.XtraTreeList.TreeList treeListControl = null;
		TextEdit textEdit = null;
		CMSPreferenceCheckBox checkEdit = null;
		CMSPreferenceCheckBox startsWithEdit = null;
		/// <summary>
		/// Source of the drag data; set to the panel built in CustomInitilaizeComponent, or
		/// replaced through Options.
		/// </summary>
		ITagFormatOptions options = null;
		Panel tagOptionsPanel = null;
		/// <summary>
		/// Shared with the options panel as its List; OnSelectionChanged writes the selected
		/// replacements and ByTagOnly into it.
		/// </summary>
		TagList tagList = null;
		/// <summary>
		/// Last filter text committed with Enter; empty means nothing is filtered out.
		/// </summary>
		string filter = string.Empty;
		/// <summary>
		/// Set on any mouse press in the tree and cleared on release or after one drag, so a mouse
		/// move starts at most one drag per press.
		/// </summary>
		bool _mouseDown = false;
		string _objName = string.Empty;
		CMSMenuCommand _exportMenuCmd = new CMSMenuCommand();
		CMSMenuCommand _exportToTxtMenuCmd = new CMSMenuCommand();
		CMSMenuCommand _exportToCSVMenuCmd = new CMSMenuCommand();
		CMS.Business.Tag.TextReplacementObject textReplacementObject = null;
		/// <summary>
		/// Maps each tag name to the joined value text shown in its row; both exports read it. It
		/// is case-sensitive until the first filter change swaps in a case-insensitive dictionary.
		/// </summary>
		Dictionary<string, string> _tagsDict = new Dictionary<string, string>();
		CMSTitleControl _titleCtrl;
		private System.Windows.Forms.Panel _pnlList;
		CMSButtonControl _btnControl;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Unlike the other constructors this one restores no saved preferences, so both checkboxes
		/// start checked, and the title it sets after LoadTags replaces the count title LoadTags
		/// wrote.
		/// </summary>
		public ShowTagsForm(CMS.Business.Tag.TextReplacementObject textReplacementObject, string name)
		{
			this.textReplacementObject = textReplacementObject;
			_objName = name;
			InitializeComponent();

			CustomInitilaizeComponent();

			this.RegisterHandlers();
			this.LoadTags(this.textReplacementObject);

			Text = string.Format("{0} - Tags", name);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ShowInTaskbar = true;
		}

		public ShowTagsForm(IDDInfoDescriptor infoDes)
		{
			this.textReplacementObject = TextReplacementUtil.GetTextReplacementObject(infoDes);
			_objName = infoDes.Name;

			InitializeComponent();
			CustomInitilaizeComponent();

			// Preferences are restored before LoadTags so the saved Tag Name and Starts With
			// states govern the first fill; keys such as "ShowTagsForm" + "checkEdit" match the
			// ones OnClosing saves under.
			base.LoadPreferences(this.Name);
			startsWithEdit.LoadPreferences(this.Name + this.startsWithEdit.Name);
			checkEdit.LoadPreferences(this.Name + this.checkEdit.Name);

			RegisterHandlers();
			LoadTags(this.textReplacementObject);

			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ShowInTaskbar = true;
			this.textEdit.Focus();
		}

		/// <summary>
		/// Initializes a new TextReplacementObject based upon an IDataDrivenInfo,
		/// obviating the need for explicitly calling
		/// TextReplacementUtil.GetTextReplacementObject.
		/// </summary>
		/// <param name="ddInfo">An IDataDrivenInfo object</param>
		public ShowTagsForm(IDataDrivenInfo ddInfo)
		{
			// The data-driven info is converted to a descriptor first; the remaining steps match
			// the descriptor constructor.
			this.textReplacementObject = TextReplacementUtil.GetTextReplacementObject(ConvertUtil.ToDescriptor(ddInfo));
			_objName = ddInfo.Name;

			InitializeComponent();
			CustomInitilaizeComponent();

			base.LoadPreferences(this.Name);
			startsWithEdit.LoadPreferences(this.Name + this.startsWithEdit.Name);
			checkEdit.LoadPreferences(this.Name + this.checkEdit.Name);
			
			RegisterHandlers();
			LoadTags(this.textReplacementObject);
			
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ShowInTaskbar = true;
			this.textEdit.Focus();
		}

		public CMS.Ui.Forms.ITagFormatOptions Options
		{
			set
			{
				// Clears and rebuilds the whole filter strip, so the textEdit and checkbox fields
				// point at new controls afterwards; the new checkboxes are named TagName and
				// StartsWith, so OnClosing saves them under those keys. The filter field keeps its
				// text while the new box starts empty.
				this.tagOptionsPanel.Controls.Clear();

				System.Windows.Forms.Label label = new Label();
				label.Text = "Filter";
				label.AutoSize = true;
				label.Location = new Point(4, 3);
				this.tagOptionsPanel.Controls.Add(label);

				checkEdit = new CMSPreferenceCheckBox();
				checkEdit.Anchor = ((System.Windows.Forms.AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
				checkEdit.Size = new System.Drawing.Size(75, 23);
				// Two slots of 75 + 4 pixels each from the right edge: if Width is 496, Tag Name
				// sits at x = 338 and Starts With at x = 417.
				checkEdit.Location = new Point(this.Width - (checkEdit.Width + 4) * 2, 0);
				checkEdit.Text = "Tag Name";
				checkEdit.Name = "TagName";
				checkEdit.Checked = true;
				checkEdit.CheckedChanged += new System.EventHandler(OnFilteredOnChanged);
				this.tagOptionsPanel.Controls.Add(checkEdit);

				startsWithEdit = new CMSPreferenceCheckBox();
				startsWithEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				startsWithEdit.Size = new System.Drawing.Size(75, 23);
				startsWithEdit.Location = new Point(this.Width - (checkEdit.Width + 4), 0);
				startsWithEdit.Text = "Starts With";
				startsWithEdit.Name = "StartsWith";
				startsWithEdit.Checked = true;
				startsWithEdit.CheckedChanged += new System.EventHandler(OnFilteredOnChanged);
				this.tagOptionsPanel.Controls.Add(startsWithEdit);

				textEdit = new TextEdit();
				textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(OnFilterChanged);
				textEdit.Anchor = ((System.Windows.Forms.AnchorStyles)
					((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
				textEdit.Location = new Point(label.Location.X + label.Width + 8, 0);
				// The box starts at labelX + labelWidth + 8 and is checkX - 4 - (labelX +
				// labelWidth + 4) wide, so its right edge lands exactly at the Tag Name checkbox.
				textEdit.Size = new Size(checkEdit.Location.X - 4 - (label.Location.X + label.Width + 4), 23);
				textEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
				textEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
				textEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
				this.tagOptionsPanel.Controls.Add(textEdit);

				// A value that is not a Control is ignored, so options and tagList keep their
				// earlier objects, although the Clear above has already removed the old options
				// control.
				Control control = value as Control;
				if (control != null)
				{
					control.Anchor = ((System.Windows.Forms.AnchorStyles)
						((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
					control.Size = new Size(this.Width, 23);
					control.Location = new Point(0, 23);
					this.options = value;
					this.options.List = this.tagList = new TagList();
					this.tagOptionsPanel.Controls.Add(control);
				}
			}
		}
	
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// Saved after base.OnClosing whether or not a Closing handler set e.Cancel.
			base.SavePreferences(this.Name);
			startsWithEdit.SavePreferences(this.Name + this.startsWithEdit.Name);
			checkEdit.SavePreferences(this.Name + this.checkEdit.Name);
		}

		private void RegisterHandlers()
		{
			// treeListControl stays null if CustomInitilaizeComponent failed before creating it;
			// this check keeps the hookup from throwing.
			if (treeListControl != null)
			{
				treeListControl.MouseMove += new MouseEventHandler(this.OnDrag);
				treeListControl.MouseDown += new MouseEventHandler(this.OnMouseDown);
				treeListControl.MouseUp += new MouseEventHandler(this.OnMouseUp);
			}
		}

		/// <summary>
		/// Must run after InitializeComponent because it uses _btnControl, _titleCtrl and _pnlList;
		/// an exception is logged and leaves the later controls unbuilt.
		/// </summary>
		private void CustomInitilaizeComponent()
		{
			try
			{
				_exportMenuCmd.Text = "Export...";
				
				_exportToTxtMenuCmd.Text = "To Text File";
				_exportToTxtMenuCmd.Click += new EventHandler(ExportToTxtMenuCmd_Click);
				
				_exportToCSVMenuCmd.Text = "To CSV File";
				_exportToCSVMenuCmd.Click += new EventHandler(ExportToCSVMenuCmd_Click);

				_exportMenuCmd.MenuCommands.Add(_exportToTxtMenuCmd);
				_exportMenuCmd.MenuCommands.Add(_exportToCSVMenuCmd);

				this.Text = string.Format("Show {0} Tags", Local.Instance.GetText(200033));
				
				// The third button of the shared button strip becomes the Close button.
				Button okBtn = _btnControl.GetButton3();
				okBtn.Visible = true;
				okBtn.Text = "Close";
				okBtn.Click += new EventHandler(CloseBtn_Click);

				_titleCtrl.Title = string.Format("{0} - {1} Tags", _objName, Local.Instance.GetText(200033));
				_titleCtrl.Description = string.Format("These are the current {0} tags for {1}. They can be dragged into Microsoft Word or Excel.", Local.Instance.GetText(200033), _objName);

				treeListControl = new DevExpress.XtraTreeList.TreeList();
				treeListControl.Name = "treeListControl";
				treeListControl.Dock = DockStyle.Fill;
				treeListControl.OptionsSelection.MultiSelect = true;
				treeListControl.SelectionChanged += new EventHandler(OnSelectionChanged);

				//options
				treeListControl.OptionsMenu.EnableNodeMenu = false;

				//columns
				TreeListColumn nameCol = treeListControl.Columns.AddField("Name");
				nameCol.Caption = "Name";
				nameCol.Visible = true;
				nameCol.SortIndex = 0;
				nameCol.OptionsColumn.AllowEdit = false;
				nameCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;

				TreeListColumn valueCol = treeListControl.Columns.AddField("Value");
				valueCol.Caption = "Value";
				valueCol.Visible = true;
				valueCol.OptionsColumn.AllowEdit = false;
				valueCol.SortIndex = 1;

				_pnlList.Controls.Add(treeListControl);

				// The 46-pixel strip holds two 23-pixel rows: the filter controls at y = 0 and the
				// format options panel at y = 23.
				this.tagOptionsPanel = new Panel();
				this.tagOptionsPanel.Dock = DockStyle.Top;
				this.tagOptionsPanel.Size = new Size(this.Width, 46);

				System.Windows.Forms.Label filterLabel = new Label();
				filterLabel.Text = "Filter";
				filterLabel.AutoSize = true;
				filterLabel.Location = new Point(4, 3);
				this.tagOptionsPanel.Controls.Add(filterLabel);

				checkEdit = new CMSPreferenceCheckBox();
				checkEdit.Anchor = ((System.Windows.Forms.AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
				checkEdit.Size = new System.Drawing.Size(75, 23);
				checkEdit.Location = new Point(this.Width - (checkEdit.Width + 4) * 2, 0);
				checkEdit.Text = "Tag Name";
				checkEdit.Checked = true;
				checkEdit.Name = "checkEdit";
				checkEdit.CheckedChanged += new System.EventHandler(OnFilteredOnChanged);
				this.tagOptionsPanel.Controls.Add(checkEdit);

				startsWithEdit = new CMSPreferenceCheckBox();
				startsWithEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				startsWithEdit.Size = new System.Drawing.Size(75, 23);
				startsWithEdit.Location = new Point(this.Width - (checkEdit.Width + 4), 0);
				startsWithEdit.Text = "Starts With";
				startsWithEdit.Checked = true;
				startsWithEdit.Name = "startsWithEdit";
				startsWithEdit.CheckedChanged += new System.EventHandler(OnFilteredOnChanged);
				this.tagOptionsPanel.Controls.Add(startsWithEdit);

				textEdit = new TextEdit();
				textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(OnFilterChanged);
				textEdit.Anchor = ((System.Windows.Forms.AnchorStyles)
					((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
				textEdit.Location = new Point(filterLabel.Location.X + filterLabel.Width + 8, 0);
				textEdit.Size = new Size(checkEdit.Location.X - 4 - (filterLabel.Location.X + filterLabel.Width + 4), 23);
				textEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
				textEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
				textEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
				this.tagOptionsPanel.Controls.Add(textEdit);

				TagFormatOptionsPanel control = new CMS.Ui.Forms.TagFormatOptionsPanel();
				// The same TagList goes to the options panel and to this form, which is how
				// selections made in the tree reach the drag format.
				control.List = this.tagList = new TagList();
					control.Anchor = ((System.Windows.Forms.AnchorStyles)
						((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
					control.Size = new Size(this.Width, 23);
					control.Location = new Point(0, 23);
					this.tagOptionsPanel.Controls.Add(control);
					this.options = control;
				// Added after the fill-docked tree, the top-docked strip is laid out first and the
				// tree fills the space left below it.
				_pnlList.Controls.Add(this.tagOptionsPanel);
				this.textEdit.BringToFront();
				this.textEdit.Focus();
				this.textEdit.Select();
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Collects the TextReplacement of each selected node; any selected child row makes
		/// ByTagOnly false, so two tag rows give true and adding one value row gives false. With
		/// nothing selected the list is empty and ByTagOnly stays true.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			List<TextReplacement> list = new List<TextReplacement>();
			bool byTagOnly = true;
			
			foreach (TreeListNode node in treeListControl.Selection)
			{
				
				if (node.Tag is TextReplacement)
				{
                    if(node.ParentNode != null)
                        byTagOnly = false; 
					list.Add(node.Tag as TextReplacement);
				}
			}

			this.tagList.ByTagOnly = byTagOnly;
			this.tagList.Selected = list;
		}


		/// <summary>
		/// Rebuilds the tree from scratch: one root row per tag with its values joined by "; ", and
		/// one child row per distinct non-empty value.
		/// </summary>
		private void LoadTags(CMS.Business.Tag.TextReplacementObject textReplacementObject)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.treeListControl.BeginUpdate();
				this.treeListControl.Nodes.Clear();
				this.treeListControl.BeginSort();
				this.tagList.Selected = new List<TextReplacement>();

				// Returning here still runs the finally block, which ends sorting and updating and
				// pushes the empty selection.
				if (textReplacementObject == null)
					return;


				// Tag Name checked means the filter applies to tag names; unchecked means it
				// applies to values.
				bool tagsOnly = this.checkEdit.Checked;

				List<string> keysList = new List<string>(textReplacementObject.Values.Keys);
				// Keys are ordered ignoring case, e.g. "alpha", "Beta", "gamma".
				keysList.Sort(StringComparer.OrdinalIgnoreCase);

                foreach (string tag in keysList)
				{
					// In name mode a tag is skipped when it fails the filter: a prefix match with
					// Starts With checked, otherwise a substring match, both ignoring case.
					if ((string.IsNullOrEmpty(this.filter) == false) && tagsOnly &&
						(
						(this.startsWithEdit.Checked == true && tag.StartsWith(this.filter, StringComparison.CurrentCultureIgnoreCase) == false) ||
						(this.startsWithEdit.Checked == false && tag.IndexOf(this.filter, StringComparison.CurrentCultureIgnoreCase) == -1)
						))
					{
						continue;
					}

                    StringBuilder sbuilder = new StringBuilder();
                    List<TextReplacement> vals = new List<TextReplacement>();
                    List<string> addedTags = new List<string>();
                    foreach (TextReplacement tr in textReplacementObject.Values[tag])
                    {
                        // Every value passes unless a filter is set in value mode, where each
                        // value must match by prefix or substring in the same way.
                        if (string.IsNullOrEmpty(filter) || tagsOnly || (!string.IsNullOrEmpty(filter) && !tagsOnly &&
                                (
                                (startsWithEdit.Checked == true && tr.Value.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase)) ||
                                (startsWithEdit.Checked == false && tr.Value.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) != -1)
                                )))
                        {
                            // Duplicates are dropped ignoring case, and empty values are recorded
                            // but not shown: "Yes", "yes", "", "No" give the row text "Yes; No"
                            // and two children.
                            if (addedTags.Contains(tr.Value.ToLower()))
                                continue;

                            addedTags.Add(tr.Value.ToLower());
                            if (!string.IsNullOrEmpty(tr.Value))
                            {
                                vals.Add(tr);
                                if (sbuilder.Length != 0)
                                    sbuilder.Append("; ");
                                sbuilder.Append(tr.Value);
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(filter) && !tagsOnly && vals.Count == 0)
                        continue; // dont add the tag with no suggestions if filtering by value

					TreeListNode tagparentnode = this.treeListControl.AppendNode(new object[] { tag, sbuilder.ToString() }, null);
					// The root row carries a clone of the tag's first replacement; a key with an
					// empty list throws here, the catch logs it and the load ends with the rows
					// added so far.
					tagparentnode.Tag = textReplacementObject.Values[tag][0].Clone();
					// Assigning by index lets a reload overwrite an existing entry instead of
					// throwing.
					this._tagsDict[tag] = sbuilder.ToString();

					foreach (TextReplacement tr in vals)
					{
						TreeListNode child = this.treeListControl.AppendNode(new object[] { tr.Value, string.Empty }, tagparentnode);
						TextReplacement tagrep = tr.Clone() as TextReplacement;
						// Each child clone is renamed to its own value, so a dragged value row
						// carries that value as its name.
						tagrep.Name = tagrep.Value;
						child.Tag = tagrep;
					}
				}

				
				// Counts only the root rows shown against all simple and choice tags, e.g. "Client
				// - 12 Tags of 40" when a filter hides 28.
				Text = string.Format("{0} - {1} Tags of {2}", _objName, this.treeListControl.Nodes.Count, textReplacementObject.Simple.Count + this.textReplacementObject.Choices.Keys.Count);
				
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error("Show Tags Form - failed to load tags", exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				this.treeListControl.EndSort();

				// Focusing the first row scrolls the list back to the top after a rebuild.
				if (this.treeListControl.Nodes.Count != 0)
				{
					this.treeListControl.FocusedNode = this.treeListControl.Nodes[0];
					this.treeListControl.MakeNodeVisible(this.treeListControl.FocusedNode);
				}
				// Pushes the current selection into tagList so it matches the rebuilt tree.
				this.OnSelectionChanged(this, new EventArgs());
				this.treeListControl.EndUpdate();
			}
		}

		private void OnFilteredOnChanged(object sender , EventArgs e)
		{            
            // Only this path empties _tagsDict, so exports after a filter change hold just the
            // shown tags; the F5 reload reuses the existing dictionary.
            this._tagsDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			this.LoadTags(this.textReplacementObject);
		}

		private void OnFilterChanged(object sender , KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Text differing only in case counts as unchanged, in line with the
				// case-insensitive matching in LoadTags.
				if (String.Compare(this.filter, this.textEdit.Text, true) == 0)
					return;

				this.filter = this.textEdit.Text;
				this.OnFilteredOnChanged(sender, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.F5)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					// F5 fetches fresh data for the same info id and reloads it with the current
					// filter.
					this.textReplacementObject = TextReplacementUtil.GetTextReplacementObject(ConvertUtil.ToDescriptor(this.textReplacementObject.Info.infoId));
					this.LoadTags(this.textReplacementObject);
				}
				catch(Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					MessageBox.Show("Problem refreshing tags", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		private void OnDrag(object sender , MouseEventArgs e)
		{
			try
			{
				// Only a press begun in the tree with a non-right button starts a drag; right
				// presses are left for the context menu on mouse up.
				if (e.Button == MouseButtons.Right || !this._mouseDown)
					return;

				(this.treeListControl as Control).DoDragDrop(this.options.Format, DragDropEffects.Copy);
				// DoDragDrop returns when the drop ends, so clearing the flag here stops a second
				// drag from the same press.
				this._mouseDown = false;
			}

			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void OnMouseDown(object sender , EventArgs e)
		{
			this._mouseDown = true;
		}

		private void OnMouseUp(object sender , MouseEventArgs e)
		{
			this._mouseDown = false;

			if (e.Button == MouseButtons.Right)
			{
				// e.X and e.Y are tree coordinates; ShowMenuCommands converts them to screen
				// coordinates.
				this.ShowMenuCommands(new Point(e.X, e.Y));
			}
		}

		private void CloseBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void ExportToTxtMenuCmd_Click(object sender, EventArgs e)
		{
			try
			{
				// SortedList orders keys with the default string comparison, so the text file is
				// sorted even though _tagsDict is not; each line is name, tab, value text.
				SortedList sortedList = new SortedList(this._tagsDict);
				StringBuilder builder = new StringBuilder();

				foreach (string key in sortedList.Keys)
				{
					builder.Append(key);
					builder.Append("\t");
					builder.Append((string)sortedList[key]);
					builder.Append(Environment.NewLine);
				}

				// Written as ASCII, so characters outside that range are replaced by question
				// marks.
				UiFileController.CreateTextFile(builder.ToString(), string.Empty, this._objName + " - Tags", Encoding.ASCII, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void ExportToCSVMenuCmd_Click(object sender, EventArgs e)
		{
			try
			{
				List<string> lines = new List<string>();

				// Rows follow the dictionary's enumeration order; a field containing a comma is
				// wrapped in quotes, so key a,b with value x gives "a,b",x.
				foreach (string key in this._tagsDict.Keys)
				{
					StringBuilder builder = new StringBuilder();

					if (key.Contains(","))
					{
						builder.Append("\"");
						builder.Append(key);
						builder.Append("\"");
					}
					else
						builder.Append(key);

					builder.Append(",");

					if (this._tagsDict[key].Contains(","))
					{
						builder.Append("\"");
						builder.Append(this._tagsDict[key]);
						builder.Append("\"");
					}
					else
						builder.Append(this._tagsDict[key]);

					builder.Append(Environment.NewLine);

					lines.Add(builder.ToString());
				}

				UiFileController.CreateCSVFile(lines, string.Empty, this._objName + " - Tags", true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void ShowMenuCommands(Point point)
		{
			// A new popup holding the single Export submenu is built on each right click.
			PopupMenu popupMenu = new PopupMenu();

			popupMenu.MenuCommands.Add(this._exportMenuCmd);

			popupMenu.TrackPopup(this.treeListControl, this.treeListControl.PointToScreen(point));
		}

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
		
		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: an 84-pixel title docked at the top, the list panel from y = 87 with
		/// height 241 anchored on all sides, and the 53-pixel button strip from y = 331, filling
		/// the 384-pixel client height.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowTagsForm));
			this._pnlList = new System.Windows.Forms.Panel();
			this._btnControl = new CMSButtonControl();
			this._titleCtrl = new CMSTitleControl();
			this.SuspendLayout();
			// 
			// _pnlList
			// 
			this._pnlList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlList.Location = new System.Drawing.Point(0, 87);
			this._pnlList.Name = "_pnlList";
			this._pnlList.Size = new System.Drawing.Size(480, 241);
			this._pnlList.TabIndex = 2;
			// 
			// _btnControl
			// 
			this._btnControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._btnControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._btnControl.Location = new System.Drawing.Point(0, 331);
			this._btnControl.Margin = new System.Windows.Forms.Padding(0);
			this._btnControl.Name = "_btnControl";
			this._btnControl.Size = new System.Drawing.Size(480, 53);
			this._btnControl.TabIndex = 5;
			// 
			// _titleCtrl
			// 
			this._titleCtrl.BackColor = System.Drawing.SystemColors.Window;
			this._titleCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._titleCtrl.Description = "DescriptionLabel";
			this._titleCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this._titleCtrl.Location = new System.Drawing.Point(0, 0);
			this._titleCtrl.Margin = new System.Windows.Forms.Padding(0);
			this._titleCtrl.Name = "_titleCtrl";
			this._titleCtrl.Size = new System.Drawing.Size(480, 84);
			this._titleCtrl.TabIndex = 1;
			this._titleCtrl.Title = "TitleLabel";
			// 
			// ShowTagsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(480, 384);
			this.Controls.Add(this._btnControl);
			this.Controls.Add(this._pnlList);
			this.Controls.Add(this._titleCtrl);
			this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "ShowTagsForm";
			this.Text = "ShowTagsForm";
			this.ResumeLayout(false);

		}
		#endregion

		
	}
}
