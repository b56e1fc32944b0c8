/*
 * Renders a boolean attribute as a pair of Yes and No radio buttons inside a panel. Initialise
 * reads the read-only flag and the order key, labels aRadio and bRadio, and then hooks both
 * CheckedChanged events. TrueRadio and FalseRadio map the buttons to true and false whatever their
 * order. A user click reaches OnValueChanged, which works out the new value from the sender and
 * passes it to SetValue. SetValue sets both buttons and currentValue, and the changing flag drops
 * the CheckedChanged events that follow.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business;
using Component = System.ComponentModel.Component;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// 	Input Renderer showing a pair of Yes/No radio buttons.
	/// </summary>
	public class YesNoRadioTypeRenderer : ADefaultRenderer
	{
		/// <summary>
		/// A config value containing the letter Y in either case, such as "y", puts No in the first
		/// button.
		/// </summary>
		protected static readonly string YESNO_ORDER = "order";
		protected Panel panel;

		private RadioButton aRadio;
		private RadioButton bRadio;

		protected bool changed = false;
		protected bool currentValue = false;
		protected Timer timer = new Timer();
		protected bool readOnly = false;
		protected bool yesFirst = true;
		/// <summary>
		/// True while the buttons are being changed from code, so that their CheckedChanged events
		/// are ignored.
		/// </summary>
		private bool changing = false;
		private System.ComponentModel.IContainer components = null;

		#region Init

		public YesNoRadioTypeRenderer()
		{
			InitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if (base.Initialise(configAttributes) == false)
			{
				return false;
			}

			// Returns before the labels are set and the change handlers are hooked.
			if (configAttributes == null)
			{
				return true;
			}

			// Matches "true" in any letter case; a value that is not a string reads as null and
			// does not match.
			if (configAttributes.ContainsKey(READONLY) && String.Compare(configAttributes[READONLY] as string,
			                                                             Boolean.TrueString,
			                                                             true) == 0)
			{
				aRadio.Enabled = bRadio.Enabled = false;
				readOnly = true;
			}
			if (configAttributes.ContainsKey(YESNO_ORDER) &&
			    configAttributes[YESNO_ORDER].ToString().IndexOf("Y", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				yesFirst = false;
			}

			aRadio.Text = yesFirst ? "Yes" : "No";
			bRadio.Text = yesFirst ? "No" : "Yes";

			aRadio.CheckedChanged += OnValueChanged;
			bRadio.CheckedChanged += OnValueChanged;

			return true;
		}

		private RadioButton TrueRadio
		{
			// aRadio when Yes comes first, bRadio otherwise; FalseRadio is always the other
			// button.
			get { return yesFirst ? aRadio : bRadio; }
		}

		private RadioButton FalseRadio
		{
			get { return yesFirst ? bRadio : aRadio; }
		}

		#endregion

		#region IRenderAttribute Members

		public override bool DisplayOnly
		{
			get { return displayOnly; }
			set
			{
				displayOnly = value;
				aRadio.Enabled = bRadio.Enabled = !value;
				readOnly = true;
			}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			// Null is ignored; any other value that is not a bool makes the cast below throw.
			if (value == null)
			{
				return;
			}

			bool wasChanging = notifyingChanges;
			notifyingChanges = notifyChanges;
			bool wasHandling = changing;
			if (!notifyChanges)
			{
				// With notification off, changing makes OnValueChanged ignore the button events
				// raised below, so no ValueChanged is raised.
				changing = true;
			}

			currentValue = (bool) value;
			TrueRadio.Checked = currentValue;
			FalseRadio.Checked = !currentValue;

			changing = wasHandling;
			notifyingChanges = wasChanging;
			changed = false;
		}

		public override object Value
		{
			get
			{
				return currentValue;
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
				bool parsed;
				// Accepts a bool, or a string that Boolean.TryParse accepts, such as "True" or
				// "false"; anything else becomes null, which SetValue ignores.
				Value = value is bool
				        	? value
				        	: (value is string && Boolean.TryParse((string) value, out parsed) ? parsed : null);
			}
		}

		public override object MinValue
		{
			set { }
		}

		#endregion

		protected override Control getValueControl()
		{
			return panel;
		}

		/// <summary>
		/// A click raises CheckedChanged on both buttons, one unchecking and one checking. Both
		/// yield the same value, so the first event decides and the changing flag drops the
		/// re-entrant ones. ValueChanged is raised unless SetValue was called with notification off.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			if (changing)
			{
				return;
			}
			//we have a situation where setting one effects the other
			
			changing = true;
			bool newval = false;
			if (sender == TrueRadio)
			{
				// The Yes button's own state is the value.
				newval = TrueRadio.Checked;
			}
			else
			{
				// The No button checked means false; the No button unchecked means true.
				newval = !FalseRadio.Checked;
			}
			SetValue(newval, true);

			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}

			changing = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// 	Required method for Designer support - do not modify
		/// 	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.aRadio = new System.Windows.Forms.RadioButton();
			this.bRadio = new System.Windows.Forms.RadioButton();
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
			// aRadio
			// 
			this.aRadio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.aRadio.Location = new System.Drawing.Point(0, 0);
			this.aRadio.Name = "aRadio";
			this.aRadio.Size = new System.Drawing.Size(50, 17);
			this.aRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.aRadio.TabIndex = 1;
			this.aRadio.Text = "Text";
			this.aRadio.Checked = false;
			// 
			// bRadio
			// 
			this.bRadio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.bRadio.Location = new System.Drawing.Point(aRadio.Width + 4, 0);
			this.bRadio.Name = "bRadio";
			this.bRadio.Size = new System.Drawing.Size(50, 17);
			this.bRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bRadio.TabIndex = 2;
			this.bRadio.Text = "Text";
			this.bRadio.Checked = false;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel.Location = new System.Drawing.Point(93, 4);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(414, 20);
			this.panel.Controls.Add(this.aRadio);
			this.panel.Controls.Add(this.bRadio);
			// 
			// YesNoRadioTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.ddLabel);
			this.Name = "YesNoRadioTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
