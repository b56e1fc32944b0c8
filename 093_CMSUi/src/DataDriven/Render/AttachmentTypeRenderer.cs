/*
 * Shows a list of attachment descriptors as one read-only line of text, and lets the user replace
 * the list or open its items. SetValue stores the list and mirrors it in the text box's Tag. It
 * then rebuilds the text, validates and may raise ValueChanged. The "..." button replaces the
 * whole list from an attachment dialog through the Value setter. Double-clicking the text opens a
 * chooser seeded with the current list, then opens each item the chooser returns. SetLocations
 * sizes the text box around the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Diary.Util;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for AttachmentTypeRenderer.
	/// </summary>
	public class AttachmentTypeRenderer : ADefaultRenderer
	{
		/// <summary>
		/// The list that Value returns; SetValue and Button_Click replace it as a whole.
		/// </summary>
		private List<IDDInfoDescriptor> _attachments = new List<IDDInfoDescriptor>();
		private bool displayOnly = false;
		private bool mandatory = false;
		private Hashtable configAttributes = null;

		private Label label;
		private Button button;
		private TextBox textBox;
		private System.ComponentModel.IContainer components = null;

		public AttachmentTypeRenderer() : base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		protected override Control getValueControl()
		{
			return textBox;
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes))
			{
				return false;
			}
			this.configAttributes = configAttributes;

			return true;
		}

		public override ContentAlignment Alignment
		{
			get{return label.TextAlign;}
			set{label.TextAlign = value;}
		}

		public override int LabelWidth
		{
			get{return label.Size.Width;}
			set{label.Size = new Size(value, label.Size.Height);}
		}

		public override string Label
		{
			get{return label.Text;}
			set{label.Text = value;}
		}

		public override string Description
		{
			get{return string.Empty;}
			set{}
		}

		public override bool DisplayOnly
		{
			get { return displayOnly; }
			set
			{
				displayOnly = value;
				// Display-only mode hides the button, so the list cannot be replaced from the
				// dialog, though double-click still opens items.
				button.Visible = !value;
			}
		}

		public override bool Mandatory
		{
			get { return mandatory; }
			set { mandatory = value; }
		}

		public override void SetValue(object value, bool notifyChanges)
		{
			List<IDDInfoDescriptor> newAttachments = value as List<IDDInfoDescriptor>;
			// Anything other than a List<IDDInfoDescriptor>, null included, is ignored and leaves
			// the current list and text as they are.
			if(newAttachments == null) return;
			_attachments = newAttachments;

			// The double-click handler reads the list back from Tag, so double-clicking does
			// nothing until a list has been set here.
			textBox.Tag = value;
			SetAttachmentText();
			RunValidation();

			if(notifyChanges && !DisplayOnly)
			{
				if(ValueChanged != null)
				{
					ValueChanged(this, new EventArgs());
				}
			}
		}

		public override object Value
		{
			get{return _attachments;}
			set{SetValue(value, true);}
		}

		public override object CopyValue{set{Value=value;}}
		public override object MaxValue{set{}}
		public override object MinValue{set{}}

		private void TextBox_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				List<IDDInfoDescriptor> list = textBox.Tag as List<IDDInfoDescriptor>;
				if(list == null) return;

				// allow users to add/remove attachments
				AttachmentChoiceOidForm acs = new AttachmentChoiceOidForm();
				acs.StartPosition = FormStartPosition.CenterParent;

				acs.Attachments = _attachments;

				// On Cancel nothing is opened; otherwise every item the chooser returns is opened
				// in turn.
				if(acs.ShowDialog() == DialogResult.Cancel) return;

				// open all selected attachments
				foreach(IDDInfoDescriptor dddesc in acs.Attachments)
				{
					// Documents are fetched by ID from the master document session and opened; any
					// other descriptor is handed to the data-driven controller.
					if(dddesc is IDocumentInfoDescriptor)
					{
						DocumentOpenHelper.OpenDocument(DocumentMgmtSessionSingleton.MasterSession.GetDocument(dddesc.ID));
					}
					else
					{
						DataDrivenInfoController.Instance.OnOpenItem(dddesc);
					}
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void CustomInitializeComponent()
		{
			// init events...
			textBox.DoubleClick += new EventHandler(TextBox_DoubleClick);

			// make sure height cannot increase
			if(Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				this.MaximumSize = new Size(MAX_WIDTH, this.Height);
			}
		}

		/// <summary>
		/// Set the location of the controls relative to the width of the control.
		/// This can be used for alignment.
		/// </summary>
		public override void SetLocations(int width)
		{
			label.AutoSize = false;
			label.Location = new Point(8, 4);
			label.Size = new Size(LabelWidth, label.Size.Height);
			// Example with width 516 and a 31-pixel button: the button sits at 516 - 62 + 4 = 458,
			// and with LabelWidth 81 the text box starts at 93.
			button.Location = new Point(width - button.Width * 2 + 4, 4);
			textBox.Location = new Point(LabelWidth + 12, 4);
			// Continuing that example on a 28-high control, a display-only box is 516 - 121 = 395
			// wide and otherwise 458 + 31 - 8 - 121 = 360 wide, both 20 high.
			textBox.Size = DisplayOnly ?
				new Size(width - (textBox.Location.X + 28), this.Size.Height - 8) :
				new Size(button.Location.X + button.Size.Width - 8 - (textBox.Location.X + 28), this.Size.Height - 8);
		}

		/// <summary>
		/// set the attachment label values in the textbox
		/// </summary>
		private void SetAttachmentText()
		{
			try
			{
				StringBuilder attachments = new StringBuilder();
				foreach(IDDInfoDescriptor attach in _attachments)
				{
					if(attach == null) continue;
					// The separator is added only after a name has been written, so names A, null,
					// B give "A; B", with null entries skipped.
					if(attachments.Length != 0)
						attachments.Append("; ");
					attachments.Append(attach.Name);
				}
				textBox.Text = attachments.ToString();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}

		}

		private void Button_Click(object sender, EventArgs e)
		{
			try
			{
				DiaryEntryAttachmentDialog dlg = new DiaryEntryAttachmentDialog();

				dlg.StartPosition = FormStartPosition.CenterParent;
				if(dlg.ShowDialog() == DialogResult.Cancel) return;

				_attachments = dlg.Attachments;
				// Going through Value makes the new list raise ValueChanged, unless the renderer
				// is display-only.
				Value = _attachments;
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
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

		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.button = new System.Windows.Forms.Button();
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(8, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(81, 13);
			this.label.TabIndex = 0;
			this.label.Text = "Label is a horse";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// button
			// 
			this.button.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.button.Location = new System.Drawing.Point(473, 4);
			this.button.Name = "button";
			this.button.Size = new System.Drawing.Size(31, 21);
			this.button.TabIndex = 1;
			this.button.Text = "...";
			this.button.UseVisualStyleBackColor = true;
			this.button.Click += new System.EventHandler(this.Button_Click);
			// 
			// textBox
			// 
			this.textBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)
            );
			this.textBox.BackColor = System.Drawing.SystemColors.Window;
			this.textBox.Location = new System.Drawing.Point(228, 13);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(100, 20);
			this.textBox.TabIndex = 2;
			// 
			// ContactTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.button);
			this.Controls.Add(this.label);
			this.Name = "ContactTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
