/*
 * Renders a boolean attribute as two DevExpress check boxes labelled Yes and No that act as a
 * pair, so that exactly one is checked after any change. Initialise reads the read-only flag and
 * the order key, labels aCheck and bCheck, and only then hooks their EditValueChanged events.
 * TrueCheck and FalseCheck map the two boxes to true and false whatever the order. A user change
 * flows through OnValueChanged into SetValue, which stores currentValue and sets both boxes, while
 * the changing flag keeps the resulting box events from re-entering.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Component = System.ComponentModel.Component;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// 	Input Renderer showing a pair of Yes/No DevExpress check boxes.
	/// </summary>
	public class YesNoCheckBoxTypeRenderer : ADefaultRenderer
	{
		/// <summary>
		/// A config value containing the letter Y in either case puts No in the first box.
		/// </summary>
		protected static readonly string YESNO_ORDER = "order";
		protected Panel panel;

		private CheckEdit aCheck;
		private CheckEdit bCheck;

		protected bool changed = false;
		protected bool currentValue = false;
		protected Timer timer = new Timer();
		protected bool readOnly = false;
		protected bool yesFirst = true;
		/// <summary>
		/// True while the boxes are being changed from code, so that their EditValueChanged events
		/// are ignored.
		/// </summary>
		private bool changing = false;
		private System.ComponentModel.IContainer components = null;

		#region Init

		public YesNoCheckBoxTypeRenderer()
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
				aCheck.Properties.ReadOnly = bCheck.Properties.ReadOnly = true;
				aCheck.Enabled = bCheck.Enabled = false;
				readOnly = true;
			}
			if (configAttributes.ContainsKey(YESNO_ORDER) &&
			    configAttributes[YESNO_ORDER].ToString().IndexOf("Y", StringComparison.InvariantCultureIgnoreCase) != -1)
			{
				yesFirst = false;
			}

			aCheck.Text = yesFirst ? "Yes" : "No";
			bCheck.Text = yesFirst ? "No" : "Yes";

			aCheck.EditValueChanged += OnValueChanged;
			bCheck.EditValueChanged += OnValueChanged;

			return true;
		}

		private CheckEdit TrueCheck
		{
			// aCheck when Yes comes first, bCheck otherwise; FalseCheck is always the other box.
			get { return yesFirst ? aCheck : bCheck; }
		}

		private CheckEdit FalseCheck
		{
			get { return yesFirst ? bCheck : aCheck; }
		}

		#endregion

		#region IRenderAttribute Members

		public override bool DisplayOnly
		{
			get { return displayOnly; }
			set
			{
				displayOnly = value;
				aCheck.Properties.ReadOnly = bCheck.Properties.ReadOnly = value;
				aCheck.Enabled = bCheck.Enabled = !value;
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
				// With notification off, changing makes OnValueChanged ignore the box events
				// raised below, so no ValueChanged is raised.
				changing = true;
			}

			currentValue = (bool) value;
			TrueCheck.Checked = currentValue;
			FalseCheck.Checked = !currentValue;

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
			// Any value that is not a bool becomes null, which SetValue ignores.
			set { Value = value is bool ? value : null; }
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
		/// SetValue changes the paired box, which raises this event again; the changing flag stops
		/// that re-entry. Unchecking a box selects the other: unchecking Yes gives false and checks
		/// No. ValueChanged is raised unless SetValue was called with notification off.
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
			if (sender == TrueCheck)
			{
				// Checking Yes gives true and unchecking it gives false.
				newval = TrueCheck.Checked;
			}
			else
			{
				// Unchecking No gives true and checking it gives false.
				newval = !FalseCheck.Checked;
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
			this.aCheck = new DevExpress.XtraEditors.CheckEdit();
			this.bCheck = new DevExpress.XtraEditors.CheckEdit();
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
			// aCheck
			// 
			this.aCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.aCheck.Location = new System.Drawing.Point(0, 0);
			this.aCheck.Name = "aCheck";
			this.aCheck.Size = new System.Drawing.Size(50, 17);
			this.aCheck.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.aCheck.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.aCheck.TabIndex = 1;
			this.aCheck.Text = "Text";
			this.aCheck.Checked = false;
			// 
			// bCheck
			// 
			this.bCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.bCheck.Location = new System.Drawing.Point(aCheck.Width + 4, 0);
			this.bCheck.Name = "bCheck";
			this.bCheck.Size = new System.Drawing.Size(50, 17);
			this.bCheck.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.bCheck.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.bCheck.TabIndex = 2;
			this.bCheck.Text = "Text";
			this.bCheck.Checked = false;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel.Location = new System.Drawing.Point(93, 4);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(414, 20);
			this.panel.Controls.Add(this.aCheck);
			this.panel.Controls.Add(this.bCheck);
			// 
			// YesNoCheckBoxTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.ddLabel);
			this.Name = "YesNoCheckBoxTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
