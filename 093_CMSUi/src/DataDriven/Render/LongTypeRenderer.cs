/*
 * A user control edits a 64-bit integer in a text box and shows a read-only text box in the same
 * place when DisplayOnly is set. Initialise applies the "readonly" and "maxlength" attributes and
 * then attaches the TextChanged handler. That handler parses the typed text into current and
 * raises ValueChanged only when the number changes. SetValue writes current and the text of both
 * boxes under a temporary notification flag, and shows -1 as empty text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.Render
{
	public class LongTypeRenderer : ADefaultRenderer
	{
		private static string READ_ONLY_ATTR = "readonly";
		private static string LENGTH_ATTR = "maxlength";
		private TextBox textBox;
		private ReadOnlyTextBox textLabel=null;
		/// <summary>
		/// Last parsed or set value; -1 is shown as empty text, and the TextChanged handler accepts
		/// empty text only while this is -1.
		/// </summary>
		private long current = 0;
		private System.ComponentModel.IContainer components = null;

		public LongTypeRenderer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			CustomInitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise (configAttributes))
			{
				return false;
			}

			if (configAttributes == null)
			{
				return true;
			}
			string readOnly = configAttributes[READ_ONLY_ATTR] as string;
			if (!String.IsNullOrEmpty(readOnly))
			{
				// Only "True", in any case, makes the box read-only; any other value leaves it as
				// it was.
				if (String.Compare(Boolean.TrueString, readOnly, true) == 0)
				{
					textBox.ReadOnly = true;
				}
			}

			string length = configAttributes[LENGTH_ATTR] as string;
			if (!String.IsNullOrEmpty(length))
			{
				try
				{
					// A value that cannot be parsed is logged, and the previous maximum length is
					// kept.
					textBox.MaxLength = Int32.Parse(length);
				}
				catch (Exception)
				{
					CMSLogger.Logger.Error("Failed to set maxlength attr=" + length + " on IntTypeRenderer.");
				}
			}
			textBox.TextChanged += new EventHandler(textBox_TextChanged);

			return true;
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			// Example: current 5 and the user types "12", so 12 is parsed, current becomes 12 and
			// ValueChanged may fire. "1a", or empty text while current is not -1, makes the parse
			// throw.
			long oldCurrent = current;
			if (current == -1 && textBox.Text.Length == 0)
			{
				return;
			}
			try
			{
				oldCurrent = Int64.Parse(textBox.Text);
			}
			catch (Exception)
			{
				// Setting "0" raises TextChanged again; that nested call parses 0 and updates
				// current. Selecting all the text lets the next keystroke replace it.
				textBox.Text = "0";
				textBox.SelectionStart = 0;
				textBox.SelectionLength = textBox.Text.Length;
				return;
			}

			if (oldCurrent == current)
			{
				return;
			}

			current = oldCurrent;
			
			if (notifyingChanges && !DisplayOnly)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			}
		}

		public override bool DisplayOnly
		{
			get
			{
				return displayOnly;
			}
			set
			{
				displayOnly = value;
				textBox.Visible = !value;
				textLabel.Visible = value;
			}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			if (value == null)
			{
				return;
			}
			bool oldNotifyingChanges = notifyingChanges;
			try
			{
				notifyingChanges = notifyChanges;

				// current is assigned before the text, so the TextChanged handler this triggers
				// parses the same number and returns without raising ValueChanged. A value Convert
				// cannot handle leaves current unchanged.
				current = Convert.ToInt64(value);
				string s;
				if (current == -1)
				{
					textLabel.Text = textBox.Text = s = String.Empty;
				}
				else
				{
					textLabel.Text = textBox.Text = s = current.ToString();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Restored in finally so a failed conversion cannot leave the caller's
				// notification setting changed.
				notifyingChanges = oldNotifyingChanges;
			}
		}

		public override object Value
		{
			get
			{
				return current;
			}
			set
			{
				this.SetValue(value, true);
			}
		}

		public override object CopyValue
		{
			set
			{
				// Anything other than a boxed long, even a boxed int, becomes 0.
				Value = value is long ? value : 0;
			}
		}

		public override object MaxValue
		{
			set
			{
				if (value == null)
				{
					return;
				}
				try
				{
					textBox.MaxLength = 100;
				}
				catch (Exception)
				{
					textBox.MaxLength = 99;
				}
			}
		}

		public override object MinValue
		{
			set
			{
			}
		}

		protected override System.Windows.Forms.Control getValueControl()
		{
			return textBox;
		}

		public override void SetLocations(int width)
		{
			base.SetLocations(width);
			// The label takes the text box's final bounds so DisplayOnly only has to swap
			// visibility.
			textLabel.Location = textBox.Location;
			textLabel.Size = textBox.Size;
		}

		/// <summary>
		/// Must run after InitializeComponent, because it copies the text box's anchor, location,
		/// size and tab index.
		/// </summary>
		private void CustomInitializeComponent()
		{
			textLabel = new ReadOnlyTextBox();	// because this is custom code it could be refactored into ADefaultRenderer
			this.textLabel.Anchor = this.textBox.Anchor;
			this.textLabel.Location = this.textBox.Location;
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = this.textBox.Size;
			textLabel.ReadOnly = false;
			textLabel.TabIndex = this.textBox.TabIndex;
			this.Controls.Add(textLabel);

			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBox.Location = new System.Drawing.Point(93, 4);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(414, 20);
			this.textBox.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.ddLabel);
			this.Name = "StringTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
