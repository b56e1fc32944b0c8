/*
 * Persists and restores per-instance UI state for a set of WinForms and DevExpress controls
 * through the shared PreferenceController singleton. It also defines an owner-drawn menu item that
 * shows or hides a list view column. Each preference-aware control builds its keys from a
 * type-specific prefix, the caller's instance string and a property suffix, saves them as one
 * dictionary, and on load reads back the entries under its prefix and applies the ones it
 * recognises. The dictionary from the last load or save stays in the control's Preferences
 * property. Save and load failures are logged rather than thrown, and most methods return true
 * regardless of the outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

using log4net;

using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Preference
{
	/// <summary>
	/// Summary description for UserControl.
	/// </summary>
	public class CMSPreferenceUserControl : System.Windows.Forms.UserControl, IPreference
	{
		/// <summary>
		/// Key prefix for user controls; with instance "main" the height key becomes
		/// "oe.ui.usercontrol.main.Height".
		/// </summary>
		protected static string PREFERENCE_USERCONTROL = "oe.ui.usercontrol.";

		#region Private Fields
		/// <summary>
		/// Holds the dictionary from the most recent save or load; it stays null until one of them
		/// runs.
		/// </summary>
		private Dictionary<string, object> preferences = null;
		#endregion
		#region Constructors
		public CMSPreferenceUserControl()
		{ 
		}
		#endregion
		#region IPreference Members

		/// <summary>
		/// Writes the current Height and Width under this instance's keys. It returns true even
		/// when saving failed, so a failure shows only in the log. The method is virtual so
		/// subclasses can add their own entries.
		/// </summary>
		public virtual bool SavePreferences(string instance)
		{
			// Start time in ticks, used only to report the elapsed time in the debug message at
			// the end.
			long startTime = DateTime.Now.Ticks;
			// A fresh case-insensitive dictionary is made for each save, so entries from an
			// earlier load are not written again and Add cannot hit a duplicate key.
			Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			try
			{
				#region Instance Properties
				Preferences.Add(PREFERENCE_USERCONTROL + instance + ".Height", Height);
				Preferences.Add(PREFERENCE_USERCONTROL + instance + ".Width", Width);
				#endregion
				// Persists the whole dictionary in one call; an exception here or in the Adds
				// above is logged by the catch.
				PreferenceController.Instance.SavePreferences(Preferences);

			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save Panel preferences", e);
			}
			// The tick difference becomes a TimeSpan, so 15,000,000 ticks prints as
			// 00:00:01.5000000.
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		/// <summary>
		/// Restores saved values by reflection: the last dotted segment of each stored key is
		/// treated as a property name on the runtime type, so subclasses with extra int properties
		/// get them restored too.
		/// </summary>
		public virtual bool LoadPreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			string key = string.Empty;
			string prefix = PREFERENCE_USERCONTROL + instance;
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			foreach (KeyValuePair<string, object> pair in Preferences)
			{
				try
				{
					// Only the final segment matters, so "oe.ui.usercontrol.main.Height" gives
					// "Height"; dots inside the instance name do not change the result.
					string[] splits = pair.Key.Split('.');
					key = splits[splits.Length - 1];
					PropertyInfo p = this.GetType().GetProperty(key);
					// Keys that name no public property are ignored silently.
					if (p != null)
					{
						// Only Int32 properties are restored; stored values for properties of
						// other types are skipped.
						if (p.PropertyType.Name == "Int32")
						{
							int insValue = int.Parse(pair.Value.ToString());
							// The boxed int from GetValue unboxes to int? here. A stored value
							// that fails to parse throws, and the catch logs that key while the
							// loop goes on with the rest.
							int? editorValue = p.GetValue(this, null) as int?;
							if (editorValue != null)
							{
								// The property is set only when it differs, so an unchanged size
								// does not cause a redundant resize.
								if (editorValue.Value != insValue)
								{
									p.SetValue(this, int.Parse(pair.Value.ToString()), null);
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Warn("Failed to load panel preference setting: " + pair.Key, e);
				}
			}
			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}

		#endregion
	}
	
	/// <summary>
	/// Summary description for PreferenceCheckedComboBoxEdit.
	/// </summary>
	public class PreferenceCheckedComboBoxEdit : DevExpress.XtraEditors.CheckedComboBoxEdit, IPreference
	{
		/// <summary>
		/// Key prefix for checked combo boxes; the checked values are stored under prefix +
		/// instance + ".CheckedValues".
		/// </summary>
		private static string PREFERENCE_CHECKEDCOMBOBOXEDIT = "oe.ui.checkedcomboboxedit.";
		private Dictionary<string, object> preferences = null;
		#region Constructors

		public PreferenceCheckedComboBoxEdit()
		{
			// Applies the application-wide skin and theme settings so this editor matches the
			// other DevExpress controls.
			this.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
        }
		#endregion
		#region IPreference Members

		/// <summary>
		/// Joins the Value of every checked item with ";" and saves the result as one string, so
		/// checking items A and C gives "A;C". Items with a null Value are left out.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			try
			{
				System.Text.StringBuilder checkedValues = new System.Text.StringBuilder();
				foreach ( DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.Properties.Items)
				{
					if (item.Value != null && item.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						// The separator is added only before the second and later values, so the
						// string has no leading or trailing ";".
						if (checkedValues.Length != 0)
						{
							checkedValues.Append(";");
						}
						checkedValues.Append(item.Value.ToString());
					}
				}
				Preferences.Add(
					string.Format("{0}{1}.CheckedValues", 
						PreferenceCheckedComboBoxEdit.PREFERENCE_CHECKEDCOMBOBOXEDIT, instance), 
						checkedValues.ToString());
				PreferenceController.Instance.SavePreferences(Preferences);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save CheckedListBoxEdit preferences", e);
			}
			return true;
		}

		/// <summary>
		/// Reads the joined string back, splits it on ";" and checks each item whose Value text
		/// matches a part. Items that are not listed keep their current state; nothing is
		/// unchecked.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			string prefix = string.Format("{0}{1}" , PREFERENCE_CHECKEDCOMBOBOXEDIT, instance);
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			// Built the same way as the key written by SavePreferences.
			string check = string.Format("{0}{1}.CheckedValues", PreferenceCheckedComboBoxEdit.PREFERENCE_CHECKEDCOMBOBOXEDIT, instance);
			// Without a stored entry, all check states are left untouched.
			if (Preferences.ContainsKey(check))
			{
				string[] values = Convert.ToString(Preferences[check]).Split(';');
				foreach (string item in values)
				{
					foreach ( DevExpress.XtraEditors.Controls.CheckedListBoxItem i in this.Properties.Items)
					{
						// The comparison ignores case, so a saved "abc" rechecks an item whose
						// value prints as "ABC". The nested loop compares every saved part with
						// every item.
						if (i.Value != null && string.Compare(i.Value.ToString(), item, true) == 0)
						{
							i.CheckState = System.Windows.Forms.CheckState.Checked;
						}
					}
				}
			}
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for PreferenceGroupControl.
	/// </summary>
	public class PreferenceGroupControl : DevExpress.XtraEditors.GroupControl, IPreference
	{
		private static string PREFERENCE_GROUPCONTROL = "oe.ui.groupcontrol.";
		private Dictionary<string, object> preferences = null;

		#region Constructors
		public PreferenceGroupControl()
		{
			this.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
        }
		#endregion
		#region IPreference Members

		/// <summary>
		/// Uses the same Height/Width scheme as the user control, with the group-control prefix
		/// built through string.Format.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			try
			{
				#region Instance Properties
				Preferences.Add(
					string.Format("{0}{1}.Height", 
					PreferenceGroupControl.PREFERENCE_GROUPCONTROL, instance), Height);

				Preferences.Add(
					string.Format("{0}{1}.Width",
					PreferenceGroupControl.PREFERENCE_GROUPCONTROL, instance), Width);

				#endregion
				PreferenceController.Instance.SavePreferences(Preferences);

			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save GroupControl preferences", e);
			}
			return true;
		}

		public bool LoadPreferences(string instance)
		{
			string key = string.Empty;
			string prefix = string.Format("{0}{1}" , PREFERENCE_GROUPCONTROL, instance);
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			// Before the sizes are applied, the skin is set to the fixed name "Black", replacing
			// the skin chosen in the constructor. The other two look-and-feel flags are taken
			// again from the shared settings.
			this.LookAndFeel.SkinName = "Black";
			this.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			// Follows the same reflection path as CMSPreferenceUserControl.LoadPreferences: the
			// last key segment is the property name, only Int32 properties are handled, and a
			// property is set only when its value differs.
			foreach (KeyValuePair<string, object> pair in Preferences)
			{
				try
				{
					string[] splits = pair.Key.Split('.');
					key = splits[splits.Length - 1];
					PropertyInfo p = this.GetType().GetProperty(key);
					if (p != null)
					{
						if (p.PropertyType.Name == "Int32")
						{
							int insValue = int.Parse(pair.Value.ToString());
							int? editorValue = p.GetValue(this, null) as int?;
							if (editorValue != null)
							{
								if (editorValue.Value != insValue)
								{
									p.SetValue(this, int.Parse(pair.Value.ToString()), null);
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Warn("Failed to load panel preference setting: " + pair.Key, e);
				}
			}
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}

		#endregion
	}

	/// <summary>
	/// Summary description for CMSPreferenceForm.
	/// </summary>
	public class CMSPreferenceForm : CMS.Ui.Forms.CMSForm, IPreference
	{
		#region Constructors 
		public CMSPreferenceForm()
		{
		}
		#endregion
		protected static string PREFERENCE_FORM = "oe.ui.form.";

		private Dictionary<string, object> preferences = null;
		#region IPreference Members

		/// <summary>
		/// Saves the size only while the form is not maximized; when it is maximized nothing is
		/// written, so the last normal size stays stored.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			try
			{
				// A maximized form reports screen-sized Height and Width, which would otherwise
				// replace the stored normal size.
				if (WindowState != System.Windows.Forms.FormWindowState.Maximized)
				{
					#region Instance Properties
					Preferences.Add(PREFERENCE_FORM + instance + ".Height", Height);
					Preferences.Add(PREFERENCE_FORM + instance + ".Width", Width);
					#endregion
					PreferenceController.Instance.SavePreferences(Preferences);
				}

			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save Form preferences", e);
			}
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		/// <summary>
		/// Compares each key with the full height and width keys for this instance, ignoring case,
		/// instead of using reflection, so these two properties are the only ones that can be set.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			string prefix = PREFERENCE_FORM + instance;
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			foreach (KeyValuePair<string, object> pair in Preferences)
			{
				try
				{
					if (string.Compare(pair.Key, PREFERENCE_FORM + instance + ".Height", true) == 0)
					{
						// A value that does not parse as an int throws; the catch logs that key
						// and the loop moves on to the next entry.
						this.Height = int.Parse(pair.Value.ToString());
					}
					else if (string.Compare(pair.Key, PREFERENCE_FORM + instance + ".Width", true) == 0)
					{
						this.Width = int.Parse(pair.Value.ToString());
					}

				}
				catch (Exception e)
				{
					CMSLogger.Logger.Warn("Failed to load form preference setting: " + pair.Key, e);
				}
			}
			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for ColumnMenuItem.
	/// </summary>
	public class ColumnMenuItem : System.Windows.Forms.MenuItem
	{
		/// <summary>
		/// The column this item shows or hides; it is null when the parameterless constructor is
		/// used.
		/// </summary>
		private System.Windows.Forms.ColumnHeader column = null;
		private string columnName = string.Empty;
		/// <summary>
		/// Column width captured at construction, where -1 means no column was given. It is only
		/// used to choose the text colour.
		/// </summary>
		private int width = -1;
		#region Constructors 
		public ColumnMenuItem()
		{
		}

		/// <summary>
		/// Copies the name, caption and width from the column and turns on owner drawing, so
		/// OnMeasureItem and OnDrawItem control the look. A null column throws inside the try and
		/// is logged, leaving the item with its default values.
		/// </summary>
		public ColumnMenuItem(System.Windows.Forms.ColumnHeader column)
		{
			try
			{
				this.OwnerDraw = true;
				this.column = column;
				this.columnName = this.column.Name;
				this.Text = this.column.Text;
				this.width = this.column.Width;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to create column menu item " + (this.column != null ? this.column.Text : string.Empty), e);
			}
		}
		#endregion
		/// <summary>
		/// Draws a light background over the whole item, then a 20-pixel strip at the left, then
		/// the caption 22 pixels in. A selected item also gets a translucent blue overlay and a
		/// dark blue border.
		/// </summary>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			SolidBrush solidBrushItemSelected = new SolidBrush(System.Drawing.Color.FromArgb(60, 0, 100, 255));
			SolidBrush solidBrushCheckedBackground = new SolidBrush(System.Drawing.Color.FromArgb(250, 250, 250));
			SolidBrush solidBrushNotChecked = new SolidBrush(System.Drawing.Color.FromArgb(250, 250, 250));
			SolidBrush solidBrushText = new SolidBrush(System.Drawing.Color.Gray);
			// The caption is black when the column was visible (width above 0) at construction and
			// grey otherwise, so a column created with width 0 is drawn grey.
			if (this.width > 0)
			{
				solidBrushText = new SolidBrush(System.Drawing.Color.Black);
			}
			System.Drawing.Pen solidPenSelectedItemBorder = System.Drawing.Pens.DarkBlue;
			try
			{
				e.Graphics.FillRectangle(solidBrushNotChecked, e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 1, e.Bounds.Height + 1);
				e.Graphics.FillRectangle(solidBrushCheckedBackground, e.Bounds.X, e.Bounds.Y, 20, e.Bounds.Height + 1);
				e.Graphics.DrawString(this.Text, new System.Drawing.Font("Microsoft Sans Serif", 8, System.Drawing.FontStyle.Regular), solidBrushText, e.Bounds.X + 22, e.Bounds.Y + 2);
				if ((e.State & DrawItemState.Selected) != 0)
				{
					e.Graphics.FillRectangle(solidBrushItemSelected, e.Bounds);
					// Subtracting one from the width and height keeps the border inside the
					// bounds, since DrawRectangle draws the right and bottom edges one pixel
					// beyond the given size.
					e.Graphics.DrawRectangle(solidPenSelectedItemBorder, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Column menu item: Failed to draw column menu item", ex);
			}
		}

		/// <summary>
		/// Fixes each item at 18 pixels high and sizes the width to the caption: a caption
		/// measuring 52.4 pixels rounds to 52, giving a width of 82. The extra 30 covers the
		/// 22-pixel text offset used in OnDrawItem plus a margin.
		/// </summary>
		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			try
			{
				e.ItemHeight = 18;
				e.ItemWidth = Convert.ToInt32(e.Graphics.MeasureString(this.Text, new System.Drawing.Font("Microsoft Sans Serif", 8, System.Drawing.FontStyle.Regular)).Width) + 30;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Column menu item: Failed to measure column menu item", ex);
			}
		}

		/// <summary>
		/// Toggles the column: any positive width hides it by setting 0, and a hidden column comes
		/// back at a fixed 70 pixels rather than its earlier width.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
				if (column.Width > 0)
				{
					column.Width = 0;
				}
				else
				{
					column.Width = 70;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Warn("Column menu item: Failed to set column width", ex);
			}
		}
	}

	/// <summary>
	/// Summary description for PreferenceRadioButton.
	/// </summary>
	public class CMSPreferenceRadioButton : System.Windows.Forms.RadioButton, IPreference
	{
		private static string PREFERENCE_RADIOBUTTON = "oe.ui.radiobutton.";
		private Dictionary<string, object> preferences = null;

		#region Constructors 
		public CMSPreferenceRadioButton()
		{

		}

		#endregion
		#region IPreference Members

		/// <summary>
		/// Saves the Checked state as a bool under prefix + instance + ".Checked", using a
		/// case-insensitive dictionary.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			try
			{
				Preferences.Add(PREFERENCE_RADIOBUTTON + instance + ".Checked", this.Checked);
				PreferenceController.Instance.SavePreferences(Preferences);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save radio button preferences", e);
			}
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		/// <summary>
		/// Works like the int loader but for Boolean properties: the last key segment names the
		/// property and its stored text is parsed with bool.Parse, so "True" or "false" both work.
		/// Every matching entry is applied, even when the value is unchanged.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			string key = string.Empty;
			string prefix = PREFERENCE_RADIOBUTTON + instance;
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			foreach (KeyValuePair<string, object> pair in Preferences)
			{
				try
				{
					string[] splits = pair.Key.Split('.');
					key = splits[splits.Length - 1];
					PropertyInfo p = this.GetType().GetProperty(key);
					// Any exception in this step, including a parse failure, is caught below and
					// logged with the key.
					if (p.PropertyType.Name == "Boolean")
					{
						this.GetType().GetProperty(p.Name).SetValue(this, bool.Parse(pair.Value.ToString()), null);
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Warn("Failed to load panel preference setting: " + pair.Key, e);
				}
			}
			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for PreferenceCheckBox.
	/// </summary>
	public class CMSPreferenceCheckBox : DevExpress.XtraEditors.CheckEdit, IPreference
	{
		private static string PREFERENCE_CKECKBOX = "oe.ui.checkbox.";
		private Dictionary<string, object> preferences = null;
		
		#region Constructors 
		public CMSPreferenceCheckBox() : base()
		{
			// Applies the shared look and feel through the editor's Properties.
			this.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
        }

		/// <summary>
		/// Calls the base constructor implicitly rather than the parameterless overload above, so
		/// the shared look and feel settings are not applied here.
		/// </summary>
		public CMSPreferenceCheckBox(bool initialState)
		{
			this.Checked = initialState;
		}
		#endregion

		#region IPreference Members

		public bool SavePreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			// Unlike the other controls, this dictionary uses the default case-sensitive comparer;
			// with a single entry, the stored key is the same either way.
			Preferences = new Dictionary<string, object>();
			try
			{
				Preferences.Add(PREFERENCE_CKECKBOX + instance + ".Checked", this.Checked);
				PreferenceController.Instance.SavePreferences(Preferences);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save radio button preferences", e);
			}
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		/// <summary>
		/// Uses the same Boolean reflection restore as CMSPreferenceRadioButton.LoadPreferences,
		/// under the checkbox prefix.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			string key = string.Empty;
			string prefix = PREFERENCE_CKECKBOX + instance;
			Preferences = PreferenceController.Instance.ReadPreferences(prefix);
			foreach (KeyValuePair<string, object> pair in Preferences)
			{
				try
				{
					string[] splits = pair.Key.Split('.');
					key = splits[splits.Length - 1];
					PropertyInfo p = this.GetType().GetProperty(key);
					if (p.PropertyType.Name == "Boolean")
					{
						this.GetType().GetProperty(p.Name).SetValue(this, bool.Parse(pair.Value.ToString()), null);
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Warn("Failed to load panel preference setting: " + pair.Key, e);
				}
			}
			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for PreferenceComboBox.
	/// </summary>
	public class CMSPreferenceComboBox : System.Windows.Forms.ComboBox, IPreference
	{
		private static string PREFERENCE_COMBOBOX = "oe.ui.combobox.";
		/// <summary>
		/// When false, the mouse wheel does nothing while the list is closed.
		/// </summary>
		private bool enableMouseWheelScroll = true;
		private Dictionary<string, object> preferences = null;
		#region Constructors 
		public CMSPreferenceComboBox()
		{

		}
		#endregion

		public bool EnableMouseWheelScroll
		{
			get
			{ return enableMouseWheelScroll; }
			set
			{ enableMouseWheelScroll = value; }
		}

		#region Overrides

		/// <summary>
		/// With the list closed and wheel scrolling disabled, the event is marked handled and the
		/// base handler is skipped, so the wheel does not change the selection. An open list or
		/// enabled scrolling passes the event to the base class as usual.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (!DroppedDown && !enableMouseWheelScroll)
			{
				(e as HandledMouseEventArgs).Handled = true;
			}
			else
				base.OnMouseWheel(e);
		}

		#endregion

		#region IPreference Members

		public bool SavePreferences(string instance)
		{
			Preferences = new Dictionary<string, object>();
			try
			{
				// The key also contains the control's Name, so instance "orders" and Name
				// "cboStatus" give "oe.ui.combobox.orders.cboStatus.SelectedIndex". The index is
				// stored as text, or as an empty string when nothing is selected.
				Preferences.Add(PREFERENCE_COMBOBOX + instance + "." + this.Name + ".SelectedIndex", (this.SelectedIndex >= 0 ? this.SelectedIndex.ToString() : string.Empty));
				PreferenceController.Instance.SavePreferences(Preferences);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save ComboBox preferences", e);
			}
			return true;
		}

		/// <summary>
		/// Chooses the index to select: the stored one if it parses and is in range, otherwise the
		/// first item, or nothing when the list is empty. It returns false only when an exception
		/// reaches the outer catch.
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			try
			{
				string prefix = PREFERENCE_COMBOBOX + instance;
				Preferences = PreferenceController.Instance.ReadPreferences(prefix);
				// -1 means the selection is left alone, which happens only when there are no
				// items.
				int searchSelectedIndex = -1;
				if (this.Items.Count > 0)
				{
					searchSelectedIndex = 0;
				}
				string preferenceName = PREFERENCE_COMBOBOX + instance + "." + this.Name + ".SelectedIndex";
				string prefValue = string.Empty;
				if (preferences.ContainsKey(preferenceName))
				{
					if (preferences[preferenceName] != null)
					{
						prefValue = preferences[preferenceName].ToString();
					}
				}
				if (!string.IsNullOrEmpty(prefValue))
				{
					//set combobox value
					try
					{
						int intSearchSelectedIndex = -1;
						if (int.TryParse(prefValue, out intSearchSelectedIndex))
						{
							// Out-of-range values fall back to the default, so a stored "5" with
							// three items selects index 0.
							if ((intSearchSelectedIndex >= 0) && (intSearchSelectedIndex < this.Items.Count))
							{
								searchSelectedIndex = intSearchSelectedIndex;
							}
						}
					}
					catch (Exception)
					{
					}
				}
				// With items present, the selection is always set, so a combo box with no stored
				// entry ends up on its first item.
				if (searchSelectedIndex != -1)
				{
					this.SelectedIndex = searchSelectedIndex;
				}
				return true;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			return false;
		}

		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for PreferenceXtraTab.
	/// </summary>
	public class PreferenceXtraTabControl : DevExpress.XtraTab.XtraTabControl, IPreference
	{
		#region Private preference constants
		/// <summary>
		/// Suffixes appended to the prefix and instance; each key written by SavePreferences ends
		/// in exactly one of them.
		/// </summary>
		protected const string P_EXPLORER_WIDTH = ".Width";
		protected const string P_EXPLORER_HEIGHT = ".Height";
		protected const string P_EXPLORER_SELECTED_TABPAGE_INDEX = ".SelectedTabPageIndex";
		protected const string P_TAB_CONTROL = "oe.ui.tabControl.";
		#endregion

		#region Private Fields
		/// <summary>
		/// Starts as an empty case-insensitive dictionary, so Preferences is non-null before the
		/// first save or load, unlike the other controls here.
		/// </summary>
		private Dictionary<string, object> preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// These defaults are reported by DisplayWidth and DisplayHeight until a load supplies
		/// stored values.
		/// </summary>
		private int displayWidth = 300;
		private int displayHeight = 30;
		#endregion

		public PreferenceXtraTabControl()
		{
		}

		public int DisplayWidth { get { return displayWidth; } }
		public int DisplayHeight { get { return displayHeight; } }

		#region IPreference Members
		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}
		/// <summary>
		/// Save User Preferences
		/// </summary>
		public bool SavePreferences(string instance)
		{
			// Stores the width, height and selected tab index in one save call; a failure anywhere
			// is logged and true is still returned.
			long startTime = DateTime.Now.Ticks;
			try
			{
				Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				Preferences.Add(P_TAB_CONTROL + instance + P_EXPLORER_WIDTH, this.Width);
				Preferences.Add(P_TAB_CONTROL + instance + P_EXPLORER_HEIGHT, this.Height);
				Preferences.Add(P_TAB_CONTROL + instance + P_EXPLORER_SELECTED_TABPAGE_INDEX, this.SelectedTabPageIndex);
				PreferenceController.Instance.SavePreferences(Preferences);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn("Failed to save user preferences for " + instance, e);
			}
			CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - startTime).ToString());
			return true;
		}

		/// <summary>
		/// Load User Preferences
		/// </summary>
		public bool LoadPreferences(string instance)
		{
			long startTime = DateTime.Now.Ticks;
			// Reads every entry stored under the tab-control prefix for this instance.
			Preferences = PreferenceController.Instance.ReadPreferences(P_TAB_CONTROL + instance);
			//restore tabcontrol width, height and selected tab page
			try
			{
				// A parse failure for the width or height leaves the loop through the outer catch,
				// so later entries are skipped.
				foreach (KeyValuePair<string, object> pair in Preferences)
				{
					// Keys are matched with Contains in this order, so any key holding ".Width"
					// goes to the width branch first. Stored width and height only update
					// displayWidth and displayHeight; the control's own size is not changed, and
					// callers read the values through DisplayWidth and DisplayHeight.
					if (pair.Key.Contains(P_EXPLORER_WIDTH))
					{
						displayWidth = int.Parse(pair.Value.ToString());
					}
					else if (pair.Key.Contains(P_EXPLORER_HEIGHT))
					{
						displayHeight = int.Parse(pair.Value.ToString());
					}
					else if (pair.Key.Contains(P_EXPLORER_SELECTED_TABPAGE_INDEX))
					{
						// An index that fails to parse or that the control rejects is ignored
						// here, so the remaining entries are still read.
						try
						{
							this.SelectedTabPageIndex = int.Parse(pair.Value.ToString());
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Warn(string.Format("Failed to laod user preferences for '{0}'", instance), e);
			}
			CMSLogger.Logger.Debug(string.Format("Loaded user preferences for '{0}' in {1}", instance, new TimeSpan(DateTime.Now.Ticks - startTime).ToString()));
			return true;
		}
		#endregion
	}
}
