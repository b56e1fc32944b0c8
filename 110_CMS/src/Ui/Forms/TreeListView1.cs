/*
 * Extends ContainerListView with icons, multi-select and tree lines. It saves and restores its
 * layout through PreferenceController under keys that begin with PREFERENCE_LIST plus an instance
 * name. SavePreferences records each column's width and display index, optionally its visibility,
 * the control's size, and the sort state when it differs from what was loaded. LoadPreferences
 * splits each stored key on '.', sets the matching Int32 or Boolean property by reflection, and
 * then optionally reapplies the loaded sort.
 */
using CMS.Business.Util;
using CMS.Ui.Preference;
using DotNetLib.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CMS.Ui.Forms {
    public class TreeListView1 : DotNetLib.Windows.Forms.ContainerListView, IPreference {
        public const string PREFERENCE_LIST = "oe.ui.treelist.";

		private bool _enableUserPreferenceSorting;

		public TreeListView1() {
			_enableUserPreferenceSorting = true;
			loadedSortOrder = SortOrder.Ascending;
			loadedSortColumn = 0;
			saveColumnVisibilityPreferences = false;
			preferences = null;

            SmallImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
            this.AllowMultiSelect = true;
            this.ShowRootTreeLines = this.ShowTreeLines = this.ShowPlusMinus = true;
            this.ItemSelectedColor = SystemColors.Highlight;
            this.ColumnTrackingColor = this.ColumnSortColor = Color.WhiteSmoke;
            this.ItemTrackingColor = Color.WhiteSmoke;
        }

		/// <summary>
		/// When false, LoadPreferences still reads the sort keys but does not call Sort with them.
		/// </summary>
		public bool EnableUserPreferenceSorting {
			get { return _enableUserPreferenceSorting;  }
			set { _enableUserPreferenceSorting = value; }
		}
        public DotNetLib.Windows.Forms.ContainerListViewItem GetListItem(int x, int y) {
            Point _p = this.PointToClient(new Point(x, y));
            // The client Y is moved past the header and by the scroll offset to get a content
            // position; for example, client Y 50, header 20 and scroll 100 give 130.
            return GetItemAt(_p.Y - this.HeaderHeight + this.VerScrollBar.Value);
        }

        #region IPreference Members

        public bool LoadPreferences(string instance) {
			long ticks = DateTime.Now.Ticks;
			string container = string.Empty;
			string p = PREFERENCE_LIST + instance;
            this.Preferences = PreferenceController.Instance.ReadPreferences(p);

            foreach (KeyValuePair<string, object> kv in this.Preferences) {
				try {
					// Column
					string[] attributes = kv.Key.Split('.');
					// Column keys look like oe.ui.treelist.<instance>.column.<header>.Width, so
					// the header is at index 5 and the property at index 6 after the split. An
					// instance or header containing '.' would shift these positions.
					if (kv.Key.Contains(".column.")) {
						string header = attributes[5];
						container = attributes[6];
						TreeListViewColumnHeader column = GetColumn(header);  // Columns head
						if (column == null) continue;
						PropertyInfo prop = column.GetType().GetProperty(container);
						// Only Int32 and Boolean properties are set. A missing property or an
						// unparsable value throws, and the catch below logs it and moves on to the
						// next key.
						if (prop.PropertyType.Name == "Int32") {
							PreferenceController.SetPropertyValue(column, container, Int32.Parse(kv.Value.ToString()));   // Set width for column
						} else if (prop.PropertyType.Name == "Boolean") {
							PreferenceController.SetPropertyValue(column, container, Boolean.Parse(kv.Value.ToString()));
						}
					} else if (kv.Key.Contains(".Sort.Order")) { // TreeListView
						// Any stored value other than the text "Ascending" is read as Descending,
						// and it becomes every column's default sort order.
						loadedSortOrder = (kv.Value.ToString() == SortOrder.Ascending.ToString()) ? SortOrder.Ascending : SortOrder.Descending;
						foreach (TreeListViewColumnHeader column in this.Columns) {
							column.DefaultSortOrder = loadedSortOrder;
						}
					} else if (kv.Key.Contains(".Sort.Column")) { // TreeListView
						loadedSortColumn = Int32.Parse(kv.Value.ToString());
					} else {
						// Other keys, such as oe.ui.treelist.<instance>.Width, name a property of
						// the list itself at index 4.
						container = attributes[4];
						// TreeListView Property like width
						PropertyInfo prop = this.GetType().GetProperty(container);
						if (prop.PropertyType.Name == "Int32") {
							PreferenceController.SetPropertyValue(this, container, Int32.Parse(kv.Value.ToString()));   // Set width for TreeListView
						}
					}
				} catch (System.Exception e) {
					CMSLogger.Logger.Error("Failed to load list view user preferences for " + kv.Key, e);
				}
			}
            if (this.EnableUserPreferenceSorting) {
                // If no sort keys were read, this uses the constructor defaults: column 0,
                // ascending.
                this.Sort(loadedSortColumn, loadedSortOrder, true);
            }
			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - ticks));
			return true;
		}

		private TreeListViewColumnHeader GetColumn(string columnName) {
			foreach (TreeListViewColumnHeader col in this.Columns) {
				// Matches the header Text exactly, case included; the first match wins, and null
				// means there is no such column.
				if (col.Text == columnName) {
					return col;
				}
			}
			return null;
		}

		private Dictionary<string, object> preferences;
		public Dictionary<string, object> Preferences {
			get {
				return preferences;
			}
			set {
				preferences = value;
			}
		}

		private bool saveColumnVisibilityPreferences;
		/// <summary>
		/// Off by default. When on, SavePreferences also writes a Visible key for each column,
		/// which LoadPreferences restores as a Boolean.
		/// </summary>
		public bool SaveColumnVisibilityPreferences {
			get {
				return saveColumnVisibilityPreferences;
			}
			set {
				saveColumnVisibilityPreferences = value;
			}
		}

		/// <summary>
		/// Keep the sort state read by LoadPreferences so that SavePreferences writes sort keys
		/// only when they have changed.
		/// </summary>
		private SortOrder loadedSortOrder;
		private int loadedSortColumn;
		public bool SavePreferences(string instance) {
			long ticks = DateTime.Now.Ticks;
			string p = PREFERENCE_LIST + instance;
			this.Preferences = new Dictionary<string, object>();
			try {
				foreach (TreeListViewColumnHeader col in Columns) {
					string key = p + ".column." + col.Text + ".Width";
					// Keys use the column Text, so two columns with the same Text make Add throw,
					// and the catch then skips the whole save.
					Preferences.Add(key, col.Width);

					string indexKey = p + ".column." + col.Text + ".Index";
					Preferences.Add(indexKey, col.DisplayIndex);

					if (saveColumnVisibilityPreferences)
					{
						string visibleKey = p + ".column." + col.Text + ".Visible";
						Preferences.Add(visibleKey, col.Visible);
					}
				}

				Preferences.Add((PREFERENCE_LIST + instance) + ".Width", this.Width);
				Preferences.Add((PREFERENCE_LIST + instance) + ".Height", this.Height);

				bool ob = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.documentexplorer.preferences.saveonexit", true);
				// Sort keys are written only when the configuration flag allows it and the value
				// differs from what was loaded. For example, if column 0 ascending was loaded and
				// the list is now sorted on column 2 ascending, only Sort.Column = 2 is written.
				if (this.SortColumns.Length > 0 && ob) {
					if (loadedSortOrder != this.SortColumns[0].SortOrder) {
						Preferences.Add((PREFERENCE_LIST + instance) + ".Sort.Order", this.SortColumns[0].SortOrder);
					}
					if (loadedSortColumn != this.SortColumns[0].Index) {
						Preferences.Add((PREFERENCE_LIST + instance) + ".Sort.Column", this.SortColumns[0].Index);
					}
				}

				PreferenceController.Instance.SavePreferences(Preferences);
			} catch (System.Exception e) {
				CMSLogger.Logger.Warn("Failed to load list view user preferences for " + instance, e);
			}
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - ticks));
			return true;
		}

		#endregion IPreferences

    }

    /// <summary>
    /// Thin subclasses that only pass their constructor arguments to the library base types.
    /// </summary>
    public class TreeListViewItem : DotNetLib.Windows.Forms.ContainerListViewItem {
        public TreeListViewItem() : base() { }
        public TreeListViewItem(string itemName) : base(itemName) { }
    }
	public class TreeListViewSubItem : DotNetLib.Windows.Forms.ContainerListViewSubItem {
		public TreeListViewSubItem(int index) : base(index) { }
	}
    public class TreeListViewColumnHeader : DotNetLib.Windows.Forms.ContainerListViewColumnHeader {
        public TreeListViewColumnHeader() : base() {}
    }

}
