using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Diary;
using CMS.Business.CallLog;
using CMS.Business.User;

namespace CMS.Ui.Util
{
    /// <summary>
    /// AutoCompleteComboBox is the base combobox class for the
    /// specialized subtypes.  It is a base that derives from 
    /// ComboBox.  It sets up the ITEMS string array that holds
    /// legal values for the combobox.
    /// </summary>
    public class AutoCompleteComboBox : ComboBox 
	{
        /// <summary>
        /// Adds the values to the list.
        /// </summary>
        protected void initialise() 
		{
			// Subclasses must assign ITEMS before they call initialise; the SelectedIndex of 0
			// needs at least one entry.
			foreach(string item in ITEMS) 
			{
				Items.Add(item);
			}
			SelectedIndex = 0;
		}
		
		/// <summary>
		/// This method is called whenever the text in the combo changes.  Since
		/// we update the text in this control as you type, it will be entering 
		/// this method post us letting the user insert or remove a character.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnTextChanged(System.EventArgs e) 
		{
			//Only process if we have a text change; since we change the text
			//and the selection this will be called again, so we need to protect
			//against edits
			if (editMode) // true if edit mode...
			{
				// store the current text and the index of the entered chars in case
				// what the user has typed doesn't match an item...
				string userInput = Text;
				// find the index that matches the entered text
				int matchItem = FindString(userInput);
				// check if the index doesn't exist...
				if (matchItem < 0) //-1 represents not found...
				{
					// Setting SelectedIndex raises OnTextChanged again, so editMode is switched
					// off to keep that inner call from matching a second time.
					editMode = false; // do not parse the subsequent change
					// revert back to the first item
					this.SelectedIndex = 0;
					editMode = true; // reset edit mode
				} 
				else // index is OK... so update combo box and go to edit mode...
				{ 
					editMode = false; // do not parse the subsequent change
					// Update the SelectedIndex with the match;
					this.SelectedIndex = matchItem;
					editMode = true; // reset edit mode
					// Select the piece of text from the char entered 
					//  to the end of the text
					//  hence the AUTO-SUGGEST 
					Select(userInput.Length, Text.Length);
				}
			}
			// call the base class...
			base.OnTextChanged(e);
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Leaving the control with text that matches no item resets it to the first entry of
			// ITEMS, or to the first item when that entry is not in the list.
			int	itemIndex = FindStringExact( Text );
			if( itemIndex == -1 )
				itemIndex = FindStringExact( ITEMS[0] );
			if( itemIndex == -1 && Items.Count > 0 )
				itemIndex = 0;
			SelectedIndex = itemIndex;
			base.OnValidating(e);
		}

		/// <summary>
		/// This is where I am going to determine if there should be 
		/// edit (suggestion) or if we should suspend the auto-suggestio
		/// from the combobox.  This is necessary because there are two modes.
		/// 1. edit - where the user enters text and it suggests it back to them.
		/// 2. delete - where the user is deleting text in some direction.
		/// What hooks my up is that is whilst it suggests it back, we cannot
		/// make things go backwards.
		/// </summary>
		/// <param name="keyEvent">The key events</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs keyEvent) 
		{
			// Backspace and Delete turn off auto-suggest, so the user can shorten the text without
			// the match filling it back in.
			editMode = ((keyEvent.KeyCode != System.Windows.Forms.Keys.Back) &&
				keyEvent.KeyCode != Keys.Delete);  
			base.OnKeyDown(keyEvent);
		}

		protected string[] ITEMS = new string[] {""};
    
		protected bool editMode = false;
    }
    
    /// <summary>
    /// Summary description for TitleComboBox.
    /// </summary>
    public class TitleComboBox : AutoCompleteComboBox 
    {
		/// <summary>
		/// This hides the base Items and returns the same collection; code that must reach
		/// the base collection uses base.Items.
		/// </summary>
		public System.Windows.Forms.ComboBox.ObjectCollection Items
		{
			get {return base.Items;}
		}
        public TitleComboBox() 
		{
			base.ITEMS = new string[]{"", "Mr","Mrs", "Mr & Mrs","Ms", "Messrs.","Miss", "Dr", "Fr", "Sister"};
			base.initialise();
		}
		public string Title
		{
			get {return (string)SelectedItem;}
			set	
			{
				// This is flagged as it slows down for a edit if there are a lot of titles
				if( !string.IsNullOrEmpty( value ) && !base.Items.Contains( value ) )
				{
					base.Items.Add( value );
				}
				SelectedItem = value;
			}
		}
	}

    /// <summary>
    /// Summary description for InternalEmailStatusComboBox.
    /// </summary>
    public class InternalEmailStatusComboBox : AutoCompleteComboBox 
    {
        /// <summary>
        /// Initialise object
        /// </summary>
        public InternalEmailStatusComboBox() 
		{
			ITEMS = new string[]{"Needs to be reviewed" ,"Ready For Posting"};
			initialise();
		}
		public string Status
		{
            get { return (string)SelectedItem; }
            set { SelectedItem = value; }
        }
	}

    /// <summary>
    /// A typesafe combobox for DiaryEntryType's
    /// </summary>
    public class DiaryEntryTypeComboBox : AutoCompleteComboBox 
    {
        /// <summary>
        /// Initialise the object
        /// </summary>
        public DiaryEntryTypeComboBox() {
        }

        /// <summary>
        /// Initialise the data
        /// </summary>
        public void InitializeData() {
            System.Array values = System.Enum.GetValues(typeof(DiaryEntryType));
            for (int i = 0; i < values.Length; i++) {
                Items.Add(values.GetValue(i));
        	}
            // Enum values are added as boxed enum objects, not strings, so FindString matches them
            // by their displayed names.
            if (Items.Count != 0 ) SelectedIndex = 0;
        }
    }


    /// <summary>
    /// A typesafe combobox for CallLogStatus's
    /// </summary>
    public class CallLogStatusComboBox : AutoCompleteComboBox 
    {
        /// <summary>
        /// Initialise the object
        /// </summary>
        public CallLogStatusComboBox() {
        }

        /// <summary>
        /// Initialise the data
        /// </summary>
        public void InitializeData() {
            System.Array values = System.Enum.GetValues(typeof(CallLogStatus));
            for (int i = 0; i < values.Length; i++) {
                Items.Add(values.GetValue(i));
        	}
            if (Items.Count != 0 ) SelectedIndex = 0;
        }
    }

    /// <summary>
    /// A typesafe combobox for CallLogType's
    /// </summary>
    public class CallLogTypeComboBox : AutoCompleteComboBox 
    {
        /// <summary>
        /// Initialise the object
        /// </summary>
        public CallLogTypeComboBox() {
        }

        /// <summary>
        /// Initialise the data
        /// </summary>
        public void InitializeData() {
            System.Array values = System.Enum.GetValues(typeof(CallLogType));
            for (int i = 0; i < values.Length; i++) {
                Items.Add(values.GetValue(i));
        	}
            if (Items.Count != 0 ) SelectedIndex = 0;
        }
    }
}
