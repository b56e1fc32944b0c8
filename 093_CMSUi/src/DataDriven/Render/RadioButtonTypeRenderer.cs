using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Render
{
	/**
	 * This is a generic type of renderer, which shows radio buttons in a group box.
	 * It shows n radio buttons in a group box. Each radio button represents a certain
	 * string or other type of value.
	 */
	public class RadioButtonTypeRenderer : Render.ADefaultRenderer, IRenderer
	{

		/// <summary>
		/// Field renderer that shows the configured choices as a row of radio buttons inside a
		/// group box, one table column per choice.
		/// </summary>
		private const char SPLIT_BUTTON_TOKEN = ';'; // separates each radio button: radiobutton1;radiobutton2;radiobutton3;radiobutton4
		private const char SPLIT_BUTTON_ID_TOKEN = '='; // radiobutton1=button1_id;radiobutton2=button2_id;radiobutton3=button3_id;radiobutton4=button4_id
		private const int RADIO_BUTTON_HEIGHT_SEPERATION = 20; // this is the vertical spacing between two radio buttons
		private const int VERTICAL_SPACING = 16; // this is the vertical spacing (amount of white space around the buttons inside the outlined goup box
		private const int HORIZONTAL_SPACING = 16; // this is the horizontal spacing (amount of white space around the buttons inside the outlined goup box

		private System.Windows.Forms.GroupBox radioButtonsGroupBox;
		private System.Windows.Forms.TableLayoutPanel tablePanel;
		public readonly string ELEMENTS = "elements";

		// this hashtableis of strings -> RadioButtons.
		// the key is the radio button's id (defined in the elements attribute)
		// and returned in SetValue(), GetValue()
		private Hashtable idToButtonTable = new Hashtable();

		// the value of the currently checked button
		protected string currentValue = string.Empty;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public RadioButtonTypeRenderer() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		public override event System.EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes) 
		{
			if ( !base.Initialise( configAttributes ) ) {
				return false;
			}

			// get the display elements 
			if ( configAttributes == null ) { return true; }
			// split the radio buttons
			string elementsText = configAttributes[ELEMENTS] as string;
			if (string.IsNullOrEmpty( elementsText ) ) {
				elementsText = configAttributes[ELEMENTS] as string;
			}
			// A missing or empty elements list makes setup fail.
			if ( string.IsNullOrEmpty( elementsText ) ) {
				return false;
			}

			string[] texts = elementsText.Split(SPLIT_BUTTON_TOKEN);
			tablePanel.ColumnCount = texts.Length; // add a column to table for each radio button
			for( int i = 0; i < texts.Length; i++ ) {
				string text = texts[i];
				// A "id=text" entry shows the text and stores the id; an entry with no '=' uses
				// the same string for both.
				string[] textIds = text.Split( SPLIT_BUTTON_ID_TOKEN );
				if (textIds == null || textIds.Length == 0) { continue; }

				// create a radio button
				RadioButton button = new RadioButton();
				button.Name = textIds[0];
				if( textIds.Length >= 2) {
					button.Text = textIds[1];
				} else {
					button.Text = textIds[0];
				}
				button.AutoSize = true;
				button.Location = new System.Drawing.Point(4, RADIO_BUTTON_HEIGHT_SEPERATION);
				tablePanel.Controls.Add(button, i, 0);
				// Duplicate ids throw from Hashtable.Add, which stops the setup.
				idToButtonTable.Add(textIds[0], button);
				button.CheckedChanged += new System.EventHandler(this.OnButtonCheckedChanged);
			}

			return true;
		}

		public override string Label {
			get {
				return base.Label;
			}
			set {
				base.Label = value;
				// The label text is also used as the group box caption.
				radioButtonsGroupBox.Text = base.Label;
			}
		}

		public override bool DisplayOnly {
			get {
				return displayOnly;
			}
			set {
				base.DisplayOnly = value;
				foreach( RadioButton button in idToButtonTable.Values ) {
					button.Enabled = !value;
				}
			}
		}

		public override void SetValue( object value, bool notifyChanges ) {
			if ( !(value is string) ) { return; }

			// Notification is switched off or on just for this call, so checking a button
			// programmatically raises ValueChanged only when asked to.
			bool oldValue = notifyingChanges;

			notifyingChanges = notifyChanges;
			SetActiveRadioButton( value as string );
			notifyingChanges = oldValue;
		}

		public override object Value {
			get {
				return currentValue;
			}
			set {
				SetValue( value, true ); 
			}
		}

		public override object CopyValue {
			set { 
				// Anything that is not a string is copied as an empty string, which
				// SetActiveRadioButton ignores, so the current choice stays.
				Value = !(value is string) ? string.Empty : value; 
			}
		}

		protected override Control getValueControl() {
			return radioButtonsGroupBox;
		}

		//generic event to propagate a change to the renderer's owner
		private void OnButtonCheckedChanged( object sender, System.EventArgs e ) {
			// This runs for both the button being unchecked and the one being checked, so
			// currentValue can briefly be null between the two events.
			currentValue = GetActiveRadioButton();
			if ( notifyingChanges && !DisplayOnly && ValueChanged != null ) {
				ValueChanged( this, e );
			}
		}

		public override void SetLocations( int width ) {
			base.SetLocations( width );
		}

		private void SetActiveRadioButton(string buttonId) {
			// An empty or null id leaves the current choice unchanged.
			if ( buttonId == null || buttonId.Length == 0 ) { return; }
			foreach( RadioButton button in idToButtonTable.Values ) {
				// The id match is case-sensitive and culture-aware; an id with no button unchecks
				// all buttons but keeps the old currentValue.
				if( buttonId.CompareTo( button.Name ) == 0 ) {
					button.Checked = true;
					currentValue = button.Name;
				} else {
					button.Checked = false;
				}
			}
		}

		private string GetActiveRadioButton() {
			foreach( RadioButton button in idToButtonTable.Values ) {
				if( button.Checked ) {
					return button.Name;
				}
			}
			// Returns null when no button is checked.
			return null;
		}
		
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
		private void InitializeComponent() {
			this.ddLabel = new System.Windows.Forms.Label();
			this.radioButtonsGroupBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// radioButtonsGroupBox
			//  
			tablePanel = new System.Windows.Forms.TableLayoutPanel();
			this.tablePanel.RowCount = 1;
			this.tablePanel.Location = new System.Drawing.Point(0, 0);
			this.tablePanel.Size = new System.Drawing.Size(500, 23);
			this.tablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			radioButtonsGroupBox.Controls.Add(this.tablePanel);
			radioButtonsGroupBox.Controls.Add(this.tablePanel);
			this.radioButtonsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButtonsGroupBox.Location = new System.Drawing.Point(8, 4);
			this.radioButtonsGroupBox.Name = "radioButtonsGroupBox";
			this.radioButtonsGroupBox.Size = new System.Drawing.Size(500, 43);
			this.radioButtonsGroupBox.TabIndex = 1;
			// 
			// RadioButtonTypeRenderer
			//  
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioButtonsGroupBox);
			this.Controls.Add(this.ddLabel);
			this.Name = "RadioButtonTypeRenderer";
			this.Size = new System.Drawing.Size(516, 51);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
