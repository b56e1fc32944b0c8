/*
 * A text field for one address part that can complete itself and fill the related postcode, suburb
 * and state attributes. Initialise applies a length limit and loads a three-column spreadsheet
 * once into a static table shared by every instance. It also resolves the related attributes by
 * their configured names and attaches the key and text handlers. Ctrl+S or Ctrl+K hands the text
 * to the first enabled address lookup plugin; if there is none, it searches the table and writes
 * the chosen row back. Typed text flows through OnTextBoxTextChanged into currentValue and
 * ValueChanged, while SetValue decides for each call whether that event fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Render.Forms;
using Aspose.Cells;
using CMS.Postcode;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for AutoAddressRenderer.
	/// </summary>
	public class AutoAddressTypeRenderer : ADefaultRenderer
	{
		private static string LENGTH_ATTR = "maxlength";
		private static readonly string DATA_FILENAME = "data.filename";
		private static readonly string POSTCODE_ATTRIBUTE = "postcode.attribute";
		private static readonly string SUBURB_ATTRIBUTE = "suburb.attribute";
		private static readonly string STATE_ATTRIBUTE = "state.attribute";

		protected DevExpress.XtraEditors.TextEdit textBox;
		/// <summary>
		/// Rows of three strings read from the first worksheet. The field is static, so the
		/// instance that initialises first reads the file and all later instances reuse the rows.
		/// </summary>
		private static List<List<string>> dataset=null;
		private IDataDrivenAttribute attributePostcode=null;
		private IDataDrivenAttribute attributeSuburb=null;
		private IDataDrivenAttribute attributeState=null;

		// has the user changed the cell
		private bool changed = false;
		protected string currentValue = string.Empty;

		private System.ComponentModel.IContainer components = null;
		public AutoAddressTypeRenderer() : base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if(!base.Initialise(configAttributes))
			{
				return false;
			}
			// With no configuration the method returns before the key and text handlers below are
			// attached, so typing then neither updates currentValue nor raises ValueChanged.
			if(configAttributes == null) return true;

			string length = configAttributes[LENGTH_ATTR] as string;
			if(!string.IsNullOrEmpty(length))
			{
				try
				{
					// A value that does not parse is logged, and the editor keeps its current
					// limit.
					textBox.Properties.MaxLength = int.Parse(length);
				}
				catch(Exception)
				{
					CMSLogger.Logger.Error("Failed to set maxlength attr=" + length + " on AutoAddressTypeRenderer.");
				}
			}

			// load all the possible values in the address file
			if(configAttributes.ContainsKey(DATA_FILENAME))
			{
				// The file name is resolved against the folder holding the executing assembly.
				string path = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configAttributes[DATA_FILENAME]);
				if(FileSystemLayer.FileExists(path))
				{
					try
					{
						if (dataset == null)
						{
							dataset = new List<List<string>>();
							Workbook book = new Workbook(path);
							Worksheet sheet = book.Worksheets[0];
							List<string> cells = new List<string>() { "a{0}", "b{0}", "c{0}" };
							int ii = 2;
							// Reading starts at row 2 and stops at the first row whose column A is
							// empty. Columns A, B and C become indexes 0, 1 and 2 of each row.
							while (!string.IsNullOrEmpty(sheet.Cells[string.Format(cells[0], ii)].StringValue))
							{
								List<string> line = new List<string>();
								foreach (string cell in cells)
								{
									line.Add(sheet.Cells[string.Format(cell, ii)].StringValue);
								}

								dataset.Add(line);
								ii++;
							}
						}
						// These lookups run only when the data file exists, so without the file
						// all three related attributes stay null.
						attributeSuburb = (configAttributes.ContainsKey(SUBURB_ATTRIBUTE) && info != null) ? info[Convert.ToString(configAttributes[SUBURB_ATTRIBUTE])] : null;
						attributeState = (configAttributes.ContainsKey(STATE_ATTRIBUTE) && info != null) ? info[Convert.ToString(configAttributes[STATE_ATTRIBUTE])] : null;
						attributePostcode = (configAttributes.ContainsKey(POSTCODE_ATTRIBUTE) && info != null) ? info[Convert.ToString(configAttributes[POSTCODE_ATTRIBUTE])] : null;
					}
					catch(Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
				}
			}

			// set events
			textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
			textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
			textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
			textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
			return true;
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if(!((e.KeyCode == Keys.S || e.KeyCode == Keys.K) && e.Control)) return;

			List<List<string>> query = new List<List<string>>();

			string address = textBox.Text.Trim();
			int index = 0;
			PluginManager pluginManager = new PluginManager();
			pluginManager.InterfacePlugin = true;
			pluginManager.PluginType = typeof(IAddressLookup);
			ArrayList addressPlugins = pluginManager.GetPlugins();
			IAddressLookup lookup = null;
			foreach (IAddressLookup al in addressPlugins)
			{
				if (al.Enabled())
				{
					lookup = al;
					break;
				}
			}
			if (lookup != null)
			{
				lookup.Lookup(address, info, attributeModel.Name, this);
			}
			else
			{
				if (dataset == null || dataset.Count == 0)
				{
					MessageBox.Show("Address completion is not possible as the Post Codes file is missing.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					Cursor.Current = Cursors.WaitCursor;
					// The searched column follows the configured attributes: no suburb attribute
					// gives 0, a suburb attribute but no state attribute gives 1, and both give 2.
					// The same column is copied back into this text box.
					index = (attributeSuburb == null) ? 0 : (attributeState == null) ? 1 : 2;
					foreach (List<string> entry in dataset)
					{
						// Case-insensitive substring match under the current culture, so a short
						// typed fragment can hit many rows.
						if (entry[index].IndexOf(textBox.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) != -1) query.Add(entry);
					}
					List<string> address2 = null;
					if (query == null || query.Count == 0)
					{
						MessageBox.Show(string.Format("No matches for '{0}'.", textBox.Text.Trim()), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						// A single match is applied at once. Several matches open a picker, and
						// closing it with anything but OK leaves every field unchanged.
						if (query.Count == 1)
						{
							address2 = query[0];
						}
						else
						{
							AutoAddressConfirmationForm form = new AutoAddressConfirmationForm(lookup != null);
							form.Text = String.Format(form.Text, DomainManager.Instance.Domain);

							Cursor.Current = Cursors.WaitCursor;

							form.DataSet = query;
							form.StartPosition = FormStartPosition.CenterParent;
							if (form.ShowDialog() != DialogResult.OK) return;

							address2 = form.Selected;
						}
						Cursor.Current = Cursors.Default;
						if (address2 != null)
						{
							textBox.Text = address2[index];
							// Each configured related attribute gets its own column: 2 for
							// postcode, 0 for suburb, 1 for state.
							if (attributePostcode != null) attributePostcode.Value = address2[2];
							if (attributeSuburb != null) attributeSuburb.Value = address2[0];
							if (attributeState != null) attributeState.Value = address2[1];
						}
					}
				}
			}
		}

		public override bool HasUserFocus
		{
			// changed is set by any text change and by each focus gain or loss of the editor, and
			// it is never cleared here.
			get{return textBox.EditorContainsFocus && changed;}
		}

		public override bool DisplayOnly
		{
			get{return this.displayOnly;}
			set{textBox.Properties.ReadOnly = this.displayOnly = value;}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			// Non-string values, null included, are ignored.
			if(!(value is string)) return;

			// set value in form's controls and send event...
			bool oldValue = this.notifyingChanges;
			// Setting Text below can raise OnTextBoxTextChanged during the assignment, and that
			// handler reads notifyingChanges. Swapping the flag for this call lets the caller
			// decide whether ValueChanged fires, and restoring it leaves later typing unaffected.
			this.notifyingChanges = notifyChanges;
			textBox.Text = this.currentValue = (value as string);
			this.notifyingChanges = oldValue;
		}

		public override object Value
		{
			get{return this.currentValue;}
			set{SetValue(value, true);}
		}

		public override object CopyValue
		{
			// Non-string values, null included, are copied as an empty string.
			set{Value = !(value is string)?string.Empty:value;}
		}

		public override object MaxValue
		{
			set
			{
				if(value == null) return;
				try
				{
					// A string limit is cut at its first '.', so "50.0" gives 50. Anything that
					// fails to convert sets the limit to 99.
					textBox.Properties.MaxLength = Convert.ToInt32((value is string)? (value as string).Split('.')[0] : value);
				}
				catch(Exception)
				{
					textBox.Properties.MaxLength = 99;
				}
			}
		}

		public override object MinValue
		{
			set{}
		}

		protected override Control getValueControl()
		{
			return textBox;
		}

		protected virtual void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			// user has changed this cell
			changed = true;
			// currentValue follows the editor text, so Value reflects typing before validation has
			// run.
			currentValue = textBox.Text;
			// run validation on single attribute...
			RunValidation();
			// notify regardless of valid or not...
			if(notifyingChanges && !DisplayOnly)
			{
				if(ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			}
		}

		private void OnFocusChanged(object sender, EventArgs e)
		{
			changed = true;
		}

		private void CustomInitializeComponent()
		{
			textBox.GotFocus += new System.EventHandler(this.OnFocusChanged);
			textBox.LostFocus += new System.EventHandler(this.OnFocusChanged);

			// make sure height cannot increase
			if(Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				this.MaximumSize = new Size(MAX_WIDTH, this.Height);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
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
            this.textBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(93, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(414, 20);
            this.textBox.TabIndex = 1;
            this.textBox.EditValue = "";
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            // 
            // textBox.LookAndFeel
            // 
            this.textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // AutoAddressTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "AutoAddressTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

	}
}
