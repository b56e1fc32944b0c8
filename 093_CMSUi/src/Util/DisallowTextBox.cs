using DevExpress.XtraEditors;

namespace CMS.Ui.Util
{
	/// <summary>
	/// An abstract textbox with a list of
	/// disallowed characters.
	/// </summary>
	public abstract class DisallowTextBox : TextEdit
	{
		/// <summary>
		/// The MaxLength property
		/// </summary>
		public int MaxLength
		{
			get {return Properties.MaxLength;} 
			set {Properties.MaxLength = value;}
		}

		/// <summary>
		/// The string of disallowed chars
		/// </summary>
		protected string[] disallow = null;

		/// <summary>
		/// Processing flag.
		/// </summary>
		private bool processing = false;

		public DisallowTextBox()
		{
			this.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
		}

		/// <summary>
		/// Only the first character of find is counted, so "ab" counts occurrences of 'a'. An empty
		/// find throws.
		/// </summary>
		private int CharacterOccurances(string find, string check)
		{
			char[] parts =  find.ToCharArray(0,1);
			string[] subparts = check.Split(parts[0]);
			return (subparts.Length - 1);
		}
	}

    /// <summary>
    /// Summary description for FileNameTextBox.
    /// </summary>
    public class FileNameTextBox : DisallowTextBox 
    {
        public FileNameTextBox() 
        {
            // Every filename box is limited to 145 characters by the editor.
            Properties.MaxLength = 145;
        }
    }

	/// <summary>
	/// Summary description for AllowTextBox.
	/// </summary>
	public abstract class AllowTextBox : System.Windows.Forms.TextBox 
    {
		protected char[] allow = null;
		protected System.Text.StringBuilder builder = null;

		/// <summary>
		/// Initializes the AllowTextBox's inherited status, such as maxlength etc
		/// </summary>
		public AllowTextBox() 
        {

		}

		/// <summary>
		/// Automatically removes disallowed characters.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(System.EventArgs e) 
        {
			// The cursor is moved back one place for each removed character, so it stays beside
			// the same kept text. For example, "a1b" with the cursor at 3 becomes "ab" with the
			// cursor at 2.
			int cursor = this.SelectionStart;
			builder = new System.Text.StringBuilder();
			
			// run through each char of text
			foreach(char input in this.Text.ToCharArray()) 
            {
				bool found = false;

				// check particular input char against the list of allowed chars
				foreach(char check in allow) 
                {
					// if its allowed, append it to outgoing string
					if(input.Equals(check)) 
                    {
						builder.Append(input);
						found = true;
						break;
					}
				}
				// modify cursor if char has left string
				if(!found) 
                {
					cursor--;
				}
			}

			//place the filtered text in the textbox
			this.Text = builder.ToString();
			//reinstate the cursor - make sure not out of range
			if(cursor > this.Text.Length || cursor < 0) 
            {
				this.SelectionStart = this.Text.Length;
			} 
            else 
            {
				this.SelectionStart = cursor;
			}
			base.OnTextChanged(e);
		}
	}

    /// <summary>
    /// Summary description for AlphaSpaceTextBox.
    /// </summary>
    public class AlphaSpaceTextBox : AlphaTextBox 
    {
        public AlphaSpaceTextBox() 
        {
            // This relies on the AlphaTextBox constructor running first and filling allow; a space
            // is then appended to that set.
            System.Collections.ArrayList al = new System.Collections.ArrayList(allow);
            al.Add(' ');
            allow = (char[])al.ToArray(typeof(char));
        }
    }
}
