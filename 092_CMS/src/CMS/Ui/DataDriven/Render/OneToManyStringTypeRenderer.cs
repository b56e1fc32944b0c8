using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Ui.Forms;

using DevExpress.XtraEditors.Mask;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Renderer for one to many lookups.
	/// </summary>
	public class OneToManyStringTypeRenderer : ADefaultRenderer
	{
		/// <summary>
		/// # use readonly backcolor
		/// </summary>
		private Color readonlyBackColor = Color.Gray;

		#region Controls

		protected Panel labelPanel = null;
		protected Panel controlPanel = null;
		protected Panel textPanel = null;
	    protected DevExpress.XtraEditors.TextEdit textBox = null;
	    protected Panel buttonPanel = null;
		protected Button editButton = null;
		protected Button lookupButton = null;
		protected Button clearButton = null;

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public OneToManyStringTypeRenderer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Model of object to lookup.
		/// </summary>
		private string model = string.Empty;

		/// <summary>
		/// Model of object to lookup.
		/// </summary>
		public string Model
		{
			get
			{
				return model;
			}
		}

		/// <summary>
		/// Parent info object.
		/// </summary>
		private IDataDrivenInfo parentInfo = null;

		/// <summary>
		/// Is this one to many or many to many.
		/// </summary>
		private bool manyToMany = false;

		/// <summary>
		/// Values linked to this one.
		/// </summary>
		private OneToManyCollection values = new OneToManyCollection(Business.Util.InfoBase.INVALID_ID);

		/// <summary>
		/// fk ID to access 
		/// </summary>
		public int FKID
		{
			get { return values.FKId; }
		}

		#region Events
		
		public override event EventHandler ValueChanged;

		#endregion

		#region Initialisers

		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes))
			{
				return false;
			}

			model = configAttributes[OneToManyConstants.MODEL] as string;
		    string sessionKey = configAttributes.ContainsKey(OneToManyConstants.SESSION_NAME) ? (string)configAttributes[OneToManyConstants.SESSION_NAME] : OneToManyConstants.DEFAULT_SESSION_NAME;

			if (configAttributes.ContainsKey(INFO_OBJECT))
			{
				parentInfo = configAttributes[INFO_OBJECT] as IDataDrivenInfo;
			}
			
			if (configAttributes.ContainsKey(OneToManyConstants.MANY_TO_MANY))
			{
				manyToMany = string.Compare((string)configAttributes[OneToManyConstants.MANY_TO_MANY],
					bool.TrueString, true) == 0;
			}
			
			// For one-to-many the Find button is hidden and the panel shrinks to two 50-pixel
			// buttons plus a 4-pixel gap: 104 pixels wide.
			if (!manyToMany)
			{
				// remove the lookup button and resize the buttons
				lookupButton.Visible = false;
				// set the panel
				buttonPanel.Size = new Size((editButton.Width * 2) + 4,
					buttonPanel.Height);
				// resize buttons
				// letting the buttons
				// sort themselves out proved to be a pain due to the way wish background
				// rendering
				editButton.Location = new Point(0,0);
				// Clear sits 4 pixels right of Edit, at x = 54 for the 50-pixel designer width.
				clearButton.Location = new Point(editButton.Location.X + editButton.Width + 4,
					0);
			}

            // When merged attributes are shown for a many-to-many link, the Edit button is hidden
            // and Clear moves next to Find; because DisplayOnly reads Edit's visibility, the field
            // then reports itself display-only.
            if (manyToMany && Info.Model.AttributeModels.Contains(attributeModel)
                && attributeModel.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true))
			{
				editButton.Visible = false;
				buttonPanel.Size = new Size((editButton.Width * 2) + 4,
					buttonPanel.Height);
				clearButton.Location = new Point(lookupButton.Location.X + lookupButton.Width + 4,
					0);
			}

			// Starts disabled until SetValue receives a non-empty collection.
			clearButton.Enabled = false;

			// update the button names(used for naming the context menu clicks)
			clearButton.Name = string.Format("clearButton{0}", attributeModel.Name);
			// These names include the attribute name so context menu clicks can tell fields apart.
			editButton.Name = string.Format("editButton{0}", attributeModel.Name);

			// all good
			return true;
		}

		#endregion

		#region Property Overrides

		public override bool HasUserFocus
		{
			get { return textBox.Focused; }
		}

		public override bool DisplayOnly
		{
			get
			{
				// Derived from the Edit button rather than the stored flag, so hiding Edit in
				// Initialise also makes this return true.
				return !editButton.Visible;
			}
			set
			{
				// set the bool
				displayOnly = value;

				// set visibility of controls
				lookupButton.Visible = !value;
				editButton.Visible = !value;
				clearButton.Visible = !value;
				buttonPanel.Visible = !value;
				// adjust the size of the text field
				textBox.Size = new Size(textPanel.Width - (value ? 0 : 4), textBox.Height);
				// set the back colour to be readonly
				textBox.BackColor = (value ? readonlyBackColor : Color.White);
			}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			// Ignores anything that is not a OneToManyCollection and the very same instance
			// already held, so re-assigning the current collection neither rebuilds the text nor
			// raises ValueChanged.
			if (!(value is OneToManyCollection) || 
				(values != null && values == value as OneToManyCollection))
			{
				// only do if valid inbound collection
				return;
			}

			values = value as OneToManyCollection;

			// The caller's notify choice applies only for this call; the previous setting is
			// restored after the event is raised.
			bool notifyingChangesStored = notifyingChanges;
			notifyingChanges = notifyChanges;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach(IDataDrivenOneToManyInfo info in values)
				{
					if (sb.Length != 0)
					{
						sb.Append(", ");
					}
					sb.Append(info.Name);
				}
				// With three linked records named A, B and C the field shows "A, B, C"; an empty
				// collection gives an empty string.
				textBox.Text = sb.ToString().Trim();
			}
			finally
			{
				// Runs even if building the text throws, so Clear is only usable while editable
				// and holding at least one link, and the wait cursor is always reset.
				clearButton.Enabled = !displayOnly && values.Count != 0;
				Cursor.Current = Cursors.Default;
			}

			// inform of the change
			InvokeValueChanged(this);
			notifyingChanges = notifyingChangesStored;
		}

		public override object Value
		{
			get
			{
				return values;
			}
			set
			{
				SetValue(value, true);
			}
		}

		public override object CopyValue
		{
			set
			{
                // only copy the collection values
                Value = !(value is OneToManyCollection) ? new OneToManyCollection(Business.Util.InfoBase.INVALID_ID) : value;				
			}
		}

		public override string Label
		{
			get
			{
				return ddLabel.Text;
			}
			set
			{
				base.Label = ddLabel.Text = value;
			}
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		public override object MaxValue
		{
			set {}
		}

		#endregion
		
		#region Event Handlers

		/// <summary>
		/// Call to invalidate the form based on changes to the
		/// one to many relationships.
		/// </summary>
		public void InvokeValueChanged(object sender)
		{
            RunValidation();
			// send off the event
			if (notifyingChanges && !displayOnly && ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The control holding the value.
		/// </summary>
		protected override Control getValueControl()
		{
			return controlPanel;
		}

		/// <summary>
		/// Called to edit the onetomany.
		/// </summary>
		private void OnEditClicked(object sender, EventArgs e)
		{
			OneToManyListViewForm f = new OneToManyListViewForm();
			f.StartPosition = FormStartPosition.CenterParent;
			f.Label = label;
            f.Initialize(Model, parentInfo, Attribute, manyToMany, configSessionKey);
            
            // process any modification of items in this object
            OneToManyCollection existingCollection = new OneToManyCollection(values.FKId);
            bool anyModifications = false;
            for (int i=0;i<values.Count;i++)
            {
                // check for proxies
                if (!(values[i] is OneToManyCollection.LiteDataDrivenInfo))
                {
                    existingCollection.Add(values[i]);
                }
                else
                {
                    // the item is a proxy, so replace it
                    Cursor.Current = Cursors.WaitCursor;
                    anyModifications = true;
                    var retval = EntityUtil.Instance.Session.FindByPrimaryKey(values[i].ModelId, values[i].ID);
                    if (retval != null)
                    {
                        // set the internal underlying value for this collection
                        existingCollection.Add(retval);                    
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            // if anything was modifid reset the collection
            if (anyModifications)
            {
                // reset the collection to sub modifications
                values = existingCollection;
            }            
		    // The dialog works on this collection directly; only an OK result is pushed back
		    // through Value to refresh the text and raise ValueChanged.
		    f.Collection = values;
			if (f.ShowDialog() == DialogResult.OK)
			{
				Value = f.Collection;
			}
		}

		/// <summary>
		/// Empty the collection.
		/// </summary>
		private void OnClearClicked(object sender, EventArgs e)
		{
			// A new empty collection keeps the same foreign key id, and being a new instance it
			// passes the identity check in SetValue.
			Value = new OneToManyCollection(values.FKId);
		}

		#endregion

		#region Custom InitializeComponent

		/// <summary>
		/// Custom initialisation of components.
		/// </summary>
		private void CustomInitializeComponent()
		{
			textBox.Tag = new OneToManyCollection(Business.Util.InfoBase.INVALID_ID);
			textBox.DoubleClick += new EventHandler(OnEditClicked);
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                MaximumSize = new Size(ADefaultRenderer.MAX_WIDTH, Height);
            }
        }

		#endregion
		
		#region Windows Forms Designer generated code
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
            this.controlPanel = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.textPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.editButton = new System.Windows.Forms.Button();
            this.lookupButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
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
            // textPanel
            // 
            this.textPanel.Dock = DockStyle.Fill;
            this.textPanel.Controls.Add(this.textBox);
            this.textPanel.Size = new Size(100, 20);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(textPanel.Width - 4, this.textBox.Height);
			this.textBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.textBox.TabStop = true;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.Mask.MaskType = MaskType.None;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            readonlyBackColor = this.textBox.BackColor;
            this.textBox.BackColor = System.Drawing.Color.White;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPanel.Size = new System.Drawing.Size(162, 20);
            this.buttonPanel.Controls.Add(this.editButton);
			this.buttonPanel.Controls.Add(this.lookupButton);
            this.buttonPanel.Controls.Add(this.clearButton);
            //
            // editButton
            // 
			this.editButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.editButton.Text = "Edit";
            this.editButton.Location = new Point(4,0);
			this.editButton.Size = new System.Drawing.Size(50,20);
            this.editButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.editButton.Click += new EventHandler(OnEditClicked);
            // 
            // lookupButton
            // 
			this.lookupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lookupButton.Text = "Find";
			this.lookupButton.Location = new Point(editButton.Location.X + editButton.Width + 4,
				0);
			this.lookupButton.Size = new System.Drawing.Size(50,20);
            this.lookupButton.MinimumSize = new System.Drawing.Size(50, 20);
            // 
            // clearButton
            // 
			this.clearButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.clearButton.Text = "Clear";
			this.clearButton.Location = new System.Drawing.Point(lookupButton.Location.X + lookupButton.Width + 4,
				0);
			this.clearButton.Size = new System.Drawing.Size(50,20);
            this.clearButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.clearButton.Enabled = false;
            this.clearButton.Click += new EventHandler(OnClearClicked);
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.textPanel);
            this.controlPanel.Controls.Add(this.buttonPanel);
            this.controlPanel.Location = new Point(93,4);
            this.controlPanel.Size = new Size(414, 20);
            this.controlPanel.MaximumSize = new System.Drawing.Size(2000, 20);
            // 
            // OneToManyStringTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlPanel);            
            this.Controls.Add(this.ddLabel);
            this.Name = "OneToManyStringTypeRenderer";
            this.Size = new System.Drawing.Size(516, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
		#endregion
	}
}
