#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;

#endregion

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for PasswordTypeRenderer.
	/// </summary>
	public class PasswordTypeRenderer : ADefaultRenderer
	{
		private static string LENGTH_ATTR            = "maxlength";
		private static string CONFIRM_ATTRIBUTE      = "confirmation.attribute";

	    private ReadOnlyTextBox textLabel                   = null;
	    private IDataDrivenAttribute confirmAttribute       = null;
	    private string originalValue                        = null;
	    private bool changed                                = false;
	    private bool initialValueHasBeenCleared             = false;

	    protected DevExpress.XtraEditors.TextEdit textBox;
	    protected string currentValue = string.Empty;

	    [NonSerialized]
	    private DataDrivenSiblingAttributeChangedHandler dataDrivenSiblingAttributeChangedHandler = null;

	    private IContainer components = null;

		/// <summary>
		/// the rule engine
		/// </summary>
		[Serializable]
		public class PasswordRuleEngine : IRuleEngine
		{
			/// <summary>
			/// like <{"NAME"}> value cannot be empty.
			/// </summary>
			private readonly string BASIC_ERROR_STRING    = "{0} value cannot be empty.";

			/// <summary>
			/// error message when match fails
			/// </summary>
			private readonly string MISMATCH_ERROR_STRING = "Passwords do not match.";

			private PasswordTypeRenderer renderer  = null;

			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="renderer"></param>
			public PasswordRuleEngine(PasswordTypeRenderer renderer)
			{
				this.renderer  = renderer;
			}

			public bool Initialise(Hashtable attributes)
			{
				return true;
			}

			public bool Run(IDataDrivenInfo ddInfo, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
			{
				// With no attribute, validation fails without adding any message.
				if (attribute == null)
					return false;

				//Start by assuming all is well.
				bool success = true;

				//Are we mandatory?
				if (mandatory)
				{
					//Do we have a value?
					if (attribute.Value == null)
						success = false;
					else if (attribute.Value is string && string.IsNullOrEmpty(attribute.Value as string))
						success = false;
				}

				if (!success)
				{
                    errorStrings.Add(string.Format(BASIC_ERROR_STRING, attribute.Model.Name));
				}

				// The match check only starts once originalValue is set, by the first key press or
				// by a change to the confirmation field. Until then, an untouched form passes even
				// if the two fields differ.
				if (renderer.confirmAttribute != null && renderer.originalValue != null)
				{
					// renderer.Value is the trimmed text. The confirmation value is read from its
					// attribute, and null becomes an empty string.
					string[] vals = new string[] { Convert.ToString(renderer.Value),
						EntityUtil.GetAttributeValue<string>(renderer.confirmAttribute, string.Empty)};

					// Comparison is case-sensitive: "Abc" and "abc" count as a mismatch.
					if (string.Compare(vals[0], vals[1], false) != 0)
					{
                        errorStrings.Add(MISMATCH_ERROR_STRING);
						success = false;
					}
				}

				return success;
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		public PasswordTypeRenderer()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		public bool PasswordChanged { get; private set; }

		/// <summary>
		/// value changed
		/// </summary>
		public override event System.EventHandler ValueChanged;

		/// <summary>
		/// override the base method, and sort attributes.
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public override bool Initialise( Hashtable configAttributes )
		{
			// The base class decides first; a failed base setup stops here before any handler is
			// attached or a rule engine is created.
			if (!base.Initialise( configAttributes ))
				return false;

			if (configAttributes == null)
				return true;

			//Sort length attr.
			string lengthAttr    = configAttributes[LENGTH_ATTR] as string;
			if (!string.IsNullOrEmpty(lengthAttr))
			{
				// A maxlength that does not parse as an int is logged and the editor keeps its
				// current MaxLength.
				try
				{
					this.textBox.Properties.MaxLength = int.Parse(lengthAttr);
				}
				catch (Exception)
				{
					CMSLogger.Logger.Error("Failed to set maxlength attr="+lengthAttr+" on StringTypeRenderer.");
				}
			}

			//Record confirm attribute
			if (configAttributes.ContainsKey(CONFIRM_ATTRIBUTE))
			{
				// The confirmation field is looked up by name among this form's attributes; if it
				// is absent, the match check in the rule engine never runs.
				confirmAttribute         = EntityUtil.GetAttribute(Convert.ToString(configAttributes[CONFIRM_ATTRIBUTE]), this.info);
			}

		    this.textBox.Properties.LookAndFeel.SkinName                 = CMS.Ui.Forms.LookAndFeel.SkinName;
		    this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel    = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
		    this.textBox.Properties.LookAndFeel.UseWindowsXPTheme        = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

			// TextChanged is hooked here rather than in the constructor, so the value is only
			// tracked once the renderer has been initialised.
			this.textBox.TextChanged        += OnTextBoxTextChanged;

			//Create the rule engine
			ruleEngine                       = new PasswordRuleEngine( this );

			return true;
		}

        public override bool HasUserFocus
		{
			get
			{
				// The changed flag is reset on every GotFocus, so this is true only after the user
				// has edited since focus last arrived.
				return this.textBox.EditorContainsFocus && this.changed;
			}
		}

		/// <summary>
		/// override the DisplayOnly property
		/// </summary>
		public override bool DisplayOnly
		{
			get
			{
				return displayOnly;
			}
			set
			{
				displayOnly      = value;

				// The masked editor and the read-only copy share one spot; exactly one of them is
				// visible at a time.
				this.textBox.Visible      = !value;

				this.textLabel.Visible    = value;
			}
		}

		/// <summary>
		/// Call this method to set the value.  This overloaded method allows you to specify whether or not changes to the
		/// value generate ValueChanged events.  This is usefull because in some cases you may want to set the value without
		/// the side effect of generating ValueChanged events.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="notifyChanges"></param>
        public override void SetValue(object value, bool notifyChanges)
		{
			// Non-string values, including null, are ignored and leave the field unchanged.
			if (!(value is string))
				return;

			// Setting Text raises TextChanged synchronously, so the flag must hold the caller's
			// choice during the assignment and be restored afterwards.
			bool notifyingChangesOld      = notifyingChanges;
			notifyingChanges              = notifyChanges;

			// The editor and currentValue receive the raw string; the read-only copy shows it
			// masked. currentValue is trimmed again only if TextChanged fires.
			this.currentValue = value as string;
			textLabel.Text = new string('*', this.currentValue.Length);
			textBox.Text = this.currentValue;

			notifyingChanges              = notifyingChangesOld;
		}

		public override object Value
		{
			get
			{
				return this.currentValue;
			}
			set
			{
				SetValue( value, true );
			}
		}

		public override object CopyValue
		{
			set
			{
				// Anything other than a string clears the field rather than being ignored.
				Value = (value is string) ? value : string.Empty;
			}
		}

		public override object MaxValue
		{
			set
			{
				if (value == null)
					return;

				try
				{
					// A string such as "12.5" is cut at the dot and gives MaxLength 12. Any
					// conversion failure falls back to 99.
					textBox.Properties.MaxLength = Convert.ToInt32( value is string ? (value as string).Split('.')[0] : value );
				}
				catch (Exception)
				{
					textBox.Properties.MaxLength = 99;
				}
			}
		}

		public override object MinValue
		{
			set
			{
			}
		}

		/// <summary>
		/// retrieve the datadriven control
		/// </summary>
		/// <returns></returns>
		protected override Control getValueControl()
		{
			return this.textBox;
		}

		/// <summary>
		/// override the parent method
		/// </summary>
		/// <param name="width"></param>
		public override void SetLocations(int width)
        {
			base.SetLocations(width);

			// The read-only copy follows the editor's position and size after every layout pass.
			textLabel.Location      = textBox.Location;
			textLabel.Size          = textBox.Size;
		}

		/// <summary>
		/// register for dd attribute changes
		/// </summary>
		public override  void RegisterForChanges()
		{
			//Setup the event handler for sibling attribute changes.
			if (confirmAttribute != null && confirmAttribute is DataDrivenAttribute &&
				dataDrivenSiblingAttributeChangedHandler == null)
			{
				// The null check on the handler keeps repeated calls from subscribing twice to the
				// confirmation field.
				dataDrivenSiblingAttributeChangedHandler	= new DataDrivenSiblingAttributeChangedHandler( this );
				(confirmAttribute as DataDrivenAttribute).DataDrivenAttributeChanged	+= new DataDrivenAttribute.DataDrivenAttributeHandler( dataDrivenSiblingAttributeChangedHandler.OnDataDrivenSiblingAttributeChanged );
			}
		}

		/// <summary>
		/// override the base method
		/// </summary>
		public override void  UnregisterFromChanges()
		{
			//Tidy up
			if (confirmAttribute != null && confirmAttribute is DataDrivenAttribute &&
				dataDrivenSiblingAttributeChangedHandler != null)
			{
				(confirmAttribute as DataDrivenAttribute).DataDrivenAttributeChanged	-= new DataDrivenAttribute.DataDrivenAttributeHandler( dataDrivenSiblingAttributeChangedHandler.OnDataDrivenSiblingAttributeChanged );
				// Clearing the handler lets a later RegisterForChanges subscribe again.
				dataDrivenSiblingAttributeChangedHandler = null;
			}
		}

		/// <summary>
		/// callback for sibling attribute changes
		/// </summary>
		/// <param name="data"></param>
		protected override void OnDataDrivenSiblingAttributeChanged(object data)
		{
			// The payload is expected to be an array carrying the changed attribute at index 1 and
			// its old value at index 2.
			object[] dataArray           = data as object[];
			OnConfirmationValueChanged( dataArray[1] as DataDrivenAttribute, dataArray[2] );
		}

		/// <summary>
		/// we call this in response to text changing in the displayed "value" component.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			// The stored value is trimmed, so leading and trailing spaces never form part of the
			// password or of the match.
			currentValue  = this.textBox.Text.Trim();

            //mark changed flag true
			this.changed  = true;

			//Run validation.  Note that this method may choose not to validate until
			//the attribute handler's UserInfoHasChanged() method is called.
			RunValidation();

			//Only call the event if we are 'notifyingChanges'.  This flag is here to accomodate cases where
			//we need to set the value internally without generating user-change events (for example, when
			//reloading a case for use ny the user)
			if (notifyingChanges && !DisplayOnly && ValueChanged != null )
				ValueChanged(this, e);
		}
		/// <summary>
		/// callback for when a sibling attribute changes
		/// </summary>
		/// <param name="changedAttribute"></param>
		/// <param name="oldValue"></param>
		public void OnConfirmationValueChanged(DataDrivenAttribute changedAttribute, object oldValue)
		{
			// A change whose old value was null does not start matching or revalidate.
			if (oldValue == null)
				return;

			// originalValue is set only once. From then on the rule engine compares this field
			// with its confirmation.
			if (this.originalValue == null)
			{
				originalValue      = currentValue;
			}

			// Revalidates this field so a mismatch error appears or clears as the confirmation
			// changes.
			OnTextBoxTextChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// into the custom control components
		/// </summary>
		private void CustomInitializeComponent()
		{
			PasswordChanged    = false;

			//Add new label
			textLabel          = new ReadOnlyTextBox();

			textLabel.Anchor   = textBox.Anchor;
			textLabel.Location = textBox.Location;
			textLabel.Name     = "textLabel";
			textLabel.Size     = textBox.Size;
			textLabel.TabIndex = textBox.TabIndex;
			Controls.Add(this.textLabel);

			textBox.KeyDown           += new KeyEventHandler(OnPasswordKeyDown);
			textBox.GotFocus	+= new System.EventHandler(OnTextBoxGotFocus);
			textBox.GotFocus	+= new System.EventHandler(OnFocusChanged);

			if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				//Limit widths
				this.MaximumSize          = new System.Drawing.Size(MAX_WIDTH, this.Height);
			}
		}

		/// <summary>
		/// This is registered after OnTextBoxGotFocus, so it runs second and undoes the changed
		/// flag set by the clearing on first focus.
		/// </summary>
		private void OnFocusChanged( object sender, EventArgs e )
		{
			this.changed			= false;
		}

		/// <summary>
		/// callback when textbox gets focused
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTextBoxGotFocus(object sender, System.EventArgs e)
		{
			// Only the first focus clears the field; later focus events leave the typed text
			// alone.
			if (!this.initialValueHasBeenCleared)
			{
				this.initialValueHasBeenCleared  = true;
			}
			else
			{
				return;
			}

			//Clear the text ready for entry.
			SetValue( string.Empty, true );

			//We've changed the password!
			PasswordChanged                      = true;
		}

		/// <summary>
		/// callback
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPasswordKeyDown( object sender, KeyEventArgs e)
		{
			// KeyDown fires before the key alters the text, so this records the text as it was
			// before the user's first keystroke.
			if (this.originalValue == null)
			{
				this.originalValue      = this.textBox.Text;
			}
		}

		#region Component Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.textBox = new DevExpress.XtraEditors.TextEdit();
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
			// textBox
			//
                    this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                | System.Windows.Forms.AnchorStyles.Left) 
                                | System.Windows.Forms.AnchorStyles.Right));
			this.textBox.Location = new System.Drawing.Point(93, 4);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(414, 20);
			this.textBox.TabIndex = 1;
			this.textBox.EditValue = string.Empty;
			this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.textBox.Properties.PasswordChar = '*';
			//
			// PasswordTypeRenderer
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.ddLabel);
			this.Name = "PasswordTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
