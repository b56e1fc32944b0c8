using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.Drawing;
using CMS.Business.Util;
using System.Collections.Specialized;

namespace CMS.Ui.Forms.List
{
    /// <summary>
    /// ListViewEx
    /// </summary>
    public class ListViewEx : ListView
    {
        #region Event-related stuff

        /// <summary>
        /// Update Event Args class
        /// </summary>
        public class UpdateEventArgs : EventArgs
        {
            string _text;
            public UpdateEventArgs(string text)
            {
                _text = text;
            }
            /// <summary>
            /// Get text
            /// </summary>
            public string Text
            {
                get { return _text; }
            }
        }

        // event to be raised when the text inside cells get changed
        [field: NonSerialized]
        public event EventHandler CellTextChanged;




        #endregion
        #region Win32 structures and helpers

        /// <summary>
        /// P/Invoke helpers for asking the native list view for a cell's bounds.
        /// </summary>
        internal class Win32
        {
            /// <summary>
            /// Constant for getting sub item's rect
            /// </summary>
            public const int LVM_GETSUBITEMRECT = 4152;

            /// <summary>
            /// Constant signalizing, that we're interested in bounds
            /// </summary>
            public const int LVIR_BOUNDS = 0;

            /// <summary>
            /// Send a Win32 message
            /// </summary>
            /// <param name="hWnd">Window receiving the message</param>
            /// <param name="messageID">Message ID</param>
            /// <param name="wParam">Additional message-dependent information</param>
            /// <param name="lParam">Additional message-dependent information</param>
            [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
            public static extern int SendMessage(IntPtr hWnd, int messageID, int wParam, ref RECT lParam);
        }

    /// <summary>
    /// Win32 RECT structure, which is used for getting bounds of a ListViewItem
    /// </summary>
    internal struct RECT
    {
      public int left;
      public int top;
      public int right;
      public int bottom;
    }

    #endregion

    #region Private stuff

    /// <summary>
    /// SubItem key
    /// </summary>
    internal class SubItem
    {
      /// <summary>
      /// A value of -1 in row or col is a wildcard that GetKey matches against any row or column.
      /// </summary>
      public readonly int row;
      public readonly int col;

      /// <summary>
      /// SubItem does not override Equals or GetHashCode, so registering the same cell twice adds a
      /// second key rather than replacing the first.
      /// </summary>
      public SubItem(int row, int col)
      {
        this.row = row;
        this.col = col;
      }
    }
    /// <summary>
    /// Add an empty subitem or not
    /// </summary>
    public bool AddSubItem
    {
      set { addSubItem = value; }
    }
    /// <summary>
    /// Hide the combo box that has been edited or keep it visible
    /// </summary>
    public bool HideComboAfterSelChange
    {
      set { hideComboAfterSelChange = value; }
    }

    private bool addSubItem = false;
    private bool hideComboAfterSelChange = false;
    /// <summary>
		/// row that was clicked/selected
		/// </summary>
		private int row = -1;

    /// <summary>
    /// column that was clicked/selected
    /// </summary>
    private int col = -1;

    /// <summary>
    /// editable textbox
    /// </summary>
    private System.Windows.Forms.TextBox textBox = new TextBox();

    /// <summary>
    /// A combobox that pops up to edit a cell
    /// </summary>
    private System.Windows.Forms.ComboBox combo = new ComboBox();

    /// <summary>
    /// Field needed for date-time detection
    /// </summary>
    private bool mouseDown = false;

    /// <summary>
    /// Hashtable that holds custom cell renderers
    /// </summary>
    private Hashtable customCells = new Hashtable();

    /// <summary>
    /// Searches the appopriate subitem for mouse clicking coordinates
    /// </summary>
    /// <param name="clickPoint">Mouse clicking location</param>
    /// <returns>Searched subitem's rectangle.</returns>
    private RECT GetSubItemRect(Point clickPoint)
    {
      // Our result will be stored into this structure
      RECT result = new RECT();
      // Reset the current row and columns
      row = col = -1;

      // Get the list item, that contains clickPoint
      ListViewItem listItem = GetItemAt(clickPoint.X, clickPoint.Y);
      // On a miss, row and col stay -1 and an all-zero rect is returned.
      if (listItem != null)
      {
        // Iterate through columns
        for (int i = 0; i < Columns.Count; i++)
        {
          // Column index i + 1 asks for the subitem after column i.
          result.top = i + 1;  // Select i-th column. Sad but this call is 1-based...
          result.left = 0;     // VERY IMPORTANT!!! Other members of result have
          // no meaning when calling this winapi function

          try
          {
            // Prepare the Win32 call
            // http://msdn.microsoft.com/library/en-us/shellcc/platform/commctls/listview/messages/lvm_getsubitemrect.asp
            // LVM_GETSUBITEMRECT
            // wParam = index of list item (row, here)
            // lParam = pointer to a RECT structure:
            // On entry: Top member contains index of subitem (column, here), left field LVIR_BOUNDS
            // On return: filled by bounding rectangle of the list item's subitem
            int res = Win32.SendMessage(this.Handle, Win32.LVM_GETSUBITEMRECT, listItem.Index, ref result);

            // Check, whether win32 call has been successfull
            if (res != 0)
            {
              // Now check, whether our point X lies inside subitem's bounds
              // Y dimension is always "correct" since GetItemAt already did this for us...
              if (clickPoint.X < result.left)
              {
                // Store found row index and column index
                row = listItem.Index;
                // A click left of subitem i + 1 lies in column 0 or the earlier columns, and it is
                // recorded as column 0.
                col = 0;
                break;
              }
              else if (clickPoint.X >= result.left & clickPoint.X <= result.right)
              {
                // Store found row index and column index
                row = listItem.Index;
                // The column found is i + 1, because the rect requested belongs to subitem i + 1.
                col = i + 1;
                break;
              }
            }
            else
            {
              // The Win32Exception reads the last error that SendMessage recorded.
              throw new System.ComponentModel.Win32Exception();
            }
          }
          catch (System.ComponentModel.Win32Exception ex)
          {
            CMSLogger.Logger.Error(string.Format("Exception while getting subitem rect, {0}", ex.Message));
          }
        }
      }
      // Callers read the cell from the row and col fields; result holds the bounds of the last
      // subitem queried.
      return result;
    }
    #endregion


    /// <summary>Initialize this custom list with its
    /// sub editing functionality
    /// </summary>
    public ListViewEx()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      textBox.Visible = false;
      textBox.BorderStyle = BorderStyle.FixedSingle;

      textBox.Leave += new EventHandler(textBox_Leave);
      textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
      textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);

      combo.Visible = false;

      this.Controls.Add(textBox);
      this.Controls.Add(combo);

      combo.DropDownStyle = ComboBoxStyle.DropDownList;
      combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
    }

    /// <summary>
    /// Pass -1 as row or col to make a whole column or row editable.
    /// </summary>
    public void AddEditableCell(int row, int col)
    {
      // Add a sub item to the hashtable. A null value here
      // indicates that the cell is editable through a TextBox
      // control. 
     customCells[new SubItem(row, col)] = null;
    }

    public void AddComboBoxCell(int row, int col, StringCollection data)
    {
      // Add a sub item to the hash table. A non null
      // value indicates that the cell needs a combo box
      // showed upon clicking it
      customCells[new SubItem(row, col)] = data;
    }

    public void AddComboBoxCell(int row, int col, String[] data)
    {

      try
      {
        System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection();

        strings.AddRange(data);

        // Call the correct method
        AddComboBoxCell(row, col, strings);
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

    private void ShowComboBox(Point location, Size sz, StringCollection data)
    {
			try
			{
				// set the bounding area of combo box
				combo.Size = sz;
				// Location is in list view client coordinates, because the editors are children of
				// the list view.
				combo.Location = location;
				
				// load available data into the combo box
				combo.Items.Clear();
				foreach (string s in data)
				{
					combo.Items.Add(s);
				}
			
				// Set the proper value to the combo. (If it already has
				// any pre-set value.)
				combo.Text = this.Items[row].SubItems[col].Text;				
			
				// adjust the width of the drop down down list [depending on
				// the max length of the data to be shown]
				combo.DropDownWidth = this.GetDropDownWidth(data);

				// hook-up to the selection changed event
				combo.SelectedIndexChanged -= new EventHandler(OnComboBoxSelectedIndexChnaged);
				// Removing the handler before adding it keeps it attached only once when the combo
				// is shown again.
				combo.SelectedIndexChanged += new EventHandler(OnComboBoxSelectedIndexChnaged);

				// Show the combo box
				combo.Show();
			}
			catch(ArgumentOutOfRangeException)
			{
				// the combo box is already open but needs to be re-displayed at another
				// location
				return;
			}		
	}

    private void OnComboBoxSelectedIndexChnaged(object sender, EventArgs e)
    {
      if (CellTextChanged != null)
        CellTextChanged(this, new EventArgs());
    }

    private void ShowTextBox(Point location, Size sz)
    {
      try
      {
        // set the bounding area of the text box
        textBox.Size = sz;
        textBox.Location = location;

        // Set the proper value to the text box. (If it already has
        // any pre-set value.)
        textBox.Text = this.Items[row].SubItems[col].Text;

        // Show the text box
        textBox.Show();
        // Focus matters, because losing it raises Leave, which writes the text back into the cell.
        textBox.Focus();
      }
			catch(ArgumentOutOfRangeException)
			{
				// the text box is already open but needs to be re-displayed at another
				// location
				return;
			}
  }

    /// <summary>
    /// Overridden mouse up event
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      try
      {
        // Hide the text box if it is currently visible
        textBox.Visible = combo.Visible = false;

        // if the mouse-down was not registered in the listview do
        // not show the text box
        if (!mouseDown) return;

        // Only edit cells in the details view with full row selection...
        if (this.FullRowSelect && this.View == View.Details)
        {
          // ... adjust flag
          mouseDown = false;
					
          // ... get subitem rectangle or column and row would be -1, what we do not want
          RECT bounds = this.GetSubItemRect(new Point(e.X, e.Y));

          // .. do nothing if we are not in a cell
          if (row == -1 || col == -1) return;

          // Check, whether we want to show control for the appropriate cell
          SubItem key = this.GetKey(new SubItem(row, col));
          // The first matching key in hashtable order wins, so overlapping wildcard entries can
          // resolve either way.
          if(key != null)
          {
            // Prepare the required data in advance...
            // For both controls, their positioning and sizing will be the same

            // ... sizing paremeter
            Size sz = new Size(this.Columns[col].Width, this.Items[row].Bounds.Height);
            // ... positioning parameter
            Point pos = col == 0 ? new Point(0, bounds.top) : new Point(bounds.left, bounds.top);
						
						// Make sure all sub items are there 
						this.ValidateAndAddSubItems();

            // Now decide, which control we're going to show...
            if(customCells[key] == null)
              ShowTextBox(pos, sz);
            else
              ShowComboBox(pos, sz, (StringCollection)customCells[key]);
          }
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

		private void ValidateAndAddSubItems()
		{
			try
			{
				// Pads the row with empty subitems up to one per column, but only when AddSubItem
				// is true.
				while(Items[row].SubItems.Count < Columns.Count && addSubItem)
				{
					Items[row].SubItems.Add("");
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex.ToString());
			}
		}

    /// <summary>
    /// Gets the adequate width of the drop-down list, depending on the longets string available.
    /// </summary>
    /// <returns>Drop down list's width</returns>
    private int GetDropDownWidth(StringCollection data)
    {
      // If there is no data, return the combo box's width
      if (data.Count == 0) return combo.Width;

      // Manually find the longest string
      string longest = data[0];
      // The longest string by character count, not by drawn width, sets the drop-down width.
      foreach (string s in data)
        if (longest.Length < s.Length) longest = s;

      // Return the width
      return (int)CreateGraphics().MeasureString(longest, Font).Width;
    }

  /// <summary>
  /// Search hash table for appopriate sub-item. Note, this methods "handles" also the case,
  /// when row == -1 or col == -1 was specified. For a complete access to the hah table it'll be
  /// required to implement it with a double parameter (row, col), not some struct
  /// </summary>
  /// <param name="cell">SubItem to be searched for</param>
  /// <returns>SubItem key.</returns>
  private SubItem GetKey(SubItem cell)
  {
    try
    {
      foreach (SubItem key in customCells.Keys)
      {
        // If both key's and cell's row and column are equal
        // return this key
        if (key.row == cell.row && key.col == cell.col)
          return key;

        // Now the first weird case: column is OK, but row is wildcard
        // (as specified)
        if (key.row == -1 && key.col == cell.col)
          return key;

        // And vice versa...
        if (key.row == cell.row && key.col == -1)
          return key;

        // And finally: both are wildcards
        if (key.row == -1 && key.col == -1)
          return key;
      }
    }
    catch (Exception ex)
    {
      CMSLogger.Logger.Error(ex.ToString());
    }
    // If we're hereby, the desired sub item was not found
    return null;
  }

    /// <summary>
    /// Mouse down event overridden
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      try
      {
        // OnMouseUp opens an editor only after a mouse down seen by this list view, which keeps
        // drags that start elsewhere from opening one.
        mouseDown = true;
        textBox.Hide();
        combo.Hide();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

    #region TextBox events

    /// <summary>
    /// Triggered by leaving the focus from the TextBox. We'll store the text written there to the appopriate cell
    /// </summary>
    private void textBox_Leave(object sender, EventArgs e)
    {
      try
      {
        // If either row or col is unset, return immediately
        if (row == -1 || col == -1)
          return;

        // Store the text only, if has changed
        if (String.Compare(this.Items[row].SubItems[col].Text, textBox.Text, false) != 0)
        {
          this.Items[row].SubItems[col].Text = textBox.Text;
          if (CellTextChanged != null)
            CellTextChanged(this.Items[row], new UpdateEventArgs(textBox.Text.Trim()));

        }
        // Hide the control...
        textBox.Hide();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

    /// <summary>
    /// KeyDown event, when the appropriate key was pressed.
    /// </summary>
    private void textBox_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // If either row or col is unset, return immediately
        if (row == -1 || col == -1)
          return;

        if (e.KeyCode == Keys.Return)
        {
          e.Handled = true;
          // Enter commits through the same path as losing focus and then hides the box.
          textBox_Leave(sender, new EventArgs());
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

    /// <summary>
    /// Raises the text changed event but only when keystroke event is raised
    /// </summary>
    private void textBox_KeyUp(object sender, KeyEventArgs e)
    {
      // This fires on every key release, before any commit, and with the untrimmed text.
      if (CellTextChanged != null)
        CellTextChanged(this.Items[row], new UpdateEventArgs(this.textBox.Text));
    }
    #endregion

    #region ComboBox events

    /// <summary>
    /// Selected index changed event handler.
    /// </summary>
    private void combo_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // If either row or col is unset, return immediately
        if (row == -1 || col == -1)
          return;

        this.Items[row].SubItems[col].Text = combo.Text;
        // Keeps the combo open for further picks unless HideComboAfterSelChange is set.
        combo.Visible = !this.hideComboAfterSelChange ;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex.ToString());
      }
    }

    #endregion
  }
}
