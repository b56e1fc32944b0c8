/*
 * Provides a plain mail dialog in which the user fills To, Cc, subject, body and attachments, and
 * Send hands them to a Mapi object. The Mapi session is logged on when the form is built and
 * logged off after a send attempt, after which the form closes. The constructors chain, so each
 * adds values on top of the one it calls. AttachmentItem holds a file path and shows only its file
 * name in the attachment list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Resources;

namespace CMS.Ui.OutlookAPI
{

	public class SendForm : System.Windows.Forms.Form {
		
		private System.Windows.Forms.Button buttonAddrTO;
		private System.Windows.Forms.TextBox textTO;
		private System.Windows.Forms.Button buttonAddrCC;
		private System.Windows.Forms.TextBox textCC;
		private System.Windows.Forms.Label labelSubj;
		private System.Windows.Forms.TextBox textSubject;
		private System.Windows.Forms.TextBox textMail;
		private System.Windows.Forms.Button buttonAttach;
		private System.Windows.Forms.ComboBox comboAttachm;
		private System.Windows.Forms.Button buttonSend;

		private Mapi mapi;

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.Container components = null;

		public SendForm() {
			InitializeComponent();
			textTO.Focus();
			mapi = new Mapi();
			// Reading Handle creates the form's window, so Logon gets a real window handle before
			// the form is shown.
			mapi.Logon(this.Handle);
		}

		public SendForm(string to) : this(){
			if (to != null) {
				textTO.Text = to;
			}
		}

		public SendForm(string to, string subject) : this(to) {
			if (subject != null) {
				textSubject.Text = subject;
			}
		}

		/// <summary>
		/// Only the keys of attachments are used, as file paths; each added item becomes the
		/// selected one, so the last key ends up shown.
		/// </summary>
		public SendForm(string to, Hashtable attachments)
			: this(to) {
				foreach (string key in attachments.Keys) {
					AttachmentItem item = new AttachmentItem();
					item.Location = key;
					comboAttachm.Enabled = true;
					int idx = comboAttachm.Items.Add(item);
					comboAttachm.SelectedIndex = idx;
				}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		 
		/// <summary>
		/// Lays out the controls; the attachment list starts disabled and is enabled when the first
		/// item is added.
		/// </summary>
		private void InitializeComponent() {
			ResourceManager resources = new ResourceManager(typeof(SendForm));
			this.textTO = new System.Windows.Forms.TextBox();
			this.textSubject = new System.Windows.Forms.TextBox();
			this.labelSubj = new System.Windows.Forms.Label();
			this.textMail = new System.Windows.Forms.TextBox();
			this.textCC = new System.Windows.Forms.TextBox();
			this.buttonSend = new System.Windows.Forms.Button();
			this.comboAttachm = new System.Windows.Forms.ComboBox();
			this.buttonAttach = new System.Windows.Forms.Button();
			this.buttonAddrTO = new System.Windows.Forms.Button();
			this.buttonAddrCC = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textTO
			// 
			this.textTO.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.textTO.Location = new System.Drawing.Point(64, 8);
			this.textTO.MaxLength = 5000;
			this.textTO.Name = "textTO";
			this.textTO.Size = new System.Drawing.Size(426, 20);
			this.textTO.TabIndex = 2;
			this.textTO.Text = "";
			// 
			// textSubject
			// 
			this.textSubject.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.textSubject.Location = new System.Drawing.Point(64, 104);
			this.textSubject.MaxLength = 300;
			this.textSubject.Name = "textSubject";
			this.textSubject.Size = new System.Drawing.Size(426, 20);
			this.textSubject.TabIndex = 3;
			this.textSubject.Text = "";
			// 
			// labelSubj
			// 
			this.labelSubj.Location = new System.Drawing.Point(2, 104);
			this.labelSubj.Name = "labelSubj";
			this.labelSubj.Size = new System.Drawing.Size(49, 20);
			this.labelSubj.TabIndex = 1;
			this.labelSubj.Text = "Subject";
			this.labelSubj.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textMail
			// 
			this.textMail.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.textMail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textMail.HideSelection = false;
			this.textMail.Location = new System.Drawing.Point(0, 128);
			this.textMail.Multiline = true;
			this.textMail.Name = "textMail";
			this.textMail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textMail.Size = new System.Drawing.Size(498, 179);
			this.textMail.TabIndex = 4;
			this.textMail.Text = "";
			// 
			// textCC
			// 
			this.textCC.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.textCC.Location = new System.Drawing.Point(64, 40);
			this.textCC.MaxLength = 5000;
			this.textCC.Name = "textCC";
			this.textCC.Size = new System.Drawing.Size(426, 20);
			this.textCC.TabIndex = 7;
			this.textCC.Text = "";
			// 
			// buttonSend
			// 
			this.buttonSend.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.buttonSend.Location = new System.Drawing.Point(410, 72);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(80, 20);
			this.buttonSend.TabIndex = 5;
			this.buttonSend.Text = "Send";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// comboAttachm
			// 
			this.comboAttachm.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.comboAttachm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboAttachm.DropDownWidth = 300;
			this.comboAttachm.Enabled = false;
			this.comboAttachm.Location = new System.Drawing.Point(64, 72);
			this.comboAttachm.Name = "comboAttachm";
			this.comboAttachm.Size = new System.Drawing.Size(340, 21);
			this.comboAttachm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboAttachm_KeyDown);
			this.comboAttachm.TabIndex = 9;
			// 
			// buttonAttach
			// 
			this.buttonAttach.Location = new System.Drawing.Point(2, 72);
			this.buttonAttach.Name = "buttonAttach";
			this.buttonAttach.Size = new System.Drawing.Size(56, 20);
			this.buttonAttach.TabIndex = 8;
			this.buttonAttach.Text = "Attach...";
			this.buttonAttach.Click += new System.EventHandler(this.buttonAttach_Click);
			// 
			// buttonAddrTO
			// 
			this.buttonAddrTO.Location = new System.Drawing.Point(2, 8);
			this.buttonAddrTO.Name = "buttonAddrTO";
			this.buttonAddrTO.Size = new System.Drawing.Size(56, 20);
			this.buttonAddrTO.TabIndex = 1;
			this.buttonAddrTO.Text = "To...";
			this.buttonAddrTO.Click += new System.EventHandler(this.buttonAddrTO_Click);
			// 
			// buttonAddrCC
			// 
			this.buttonAddrCC.Location = new System.Drawing.Point(2, 40);
			this.buttonAddrCC.Name = "buttonAddrCC";
			this.buttonAddrCC.Size = new System.Drawing.Size(56, 20);
			this.buttonAddrCC.TabIndex = 6;
			this.buttonAddrCC.Text = "Cc...";
			this.buttonAddrCC.Click += new System.EventHandler(this.buttonAddrCC_Click);
			// 
			// SendForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(498, 304);
			this.Controls.Add(comboAttachm);
			this.Controls.Add(buttonSend);
			this.Controls.Add(textMail);
			this.Controls.Add(textTO);
			this.Controls.Add(textSubject);
			this.Controls.Add(textCC);
			this.Controls.Add(labelSubj);
			this.Controls.Add(buttonAttach);
			this.Controls.Add(buttonAddrTO);
			this.Controls.Add(buttonAddrCC);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 280);
			this.Name = "SendForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Email";
			this.ResumeLayout(false);

		}

		//send the email!
		private void buttonSend_Click(object sender, System.EventArgs e) {
			// Only To is required; Cc, subject, body and attachments may be empty.
			if (textTO.Text == null || textTO.Text.Length == 0) {
				MessageBox.Show("At least one name must be in the To list", "CMS - Send Mail - Warning",
				                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			}
			else {

				// Spaces are stripped before splitting, so "a@x; b@y" gives "a@x" and "b@y". Empty
				// entries are kept here, unlike for Cc, so a trailing semicolon passes an empty
				// record.
				string[] records = textTO.Text.Replace(" ", "").Split(';');

				foreach (string record in records) {
					mapi.AddRecip(record, record, false);
				}

				records = textCC.Text.Replace(" ", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string record in records) {
					mapi.AddRecip(record, record, true);
				}

				// Paths are checked again at send time, and a file that no longer exists is
				// skipped without notice.
				foreach(AttachmentItem item in comboAttachm.Items) {
					if (File.Exists(item.Location)) {
						mapi.Attach(item.Location);
					}
				}

				if (!mapi.Send(textSubject.Text, textMail.Text)) {
					MessageBox.Show(this, "Failed to send the Mail" + mapi.Error(),"CMS - Mail - Send Mail",
					                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Reset, Logoff and Close run whether or not the send succeeded, so the form
				// allows one attempt.
				mapi.Reset();
				mapi.Logoff();
				Close();
			}
		}

		//attach files
		private void buttonAttach_Click(object sender, System.EventArgs e) {
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.Title = "Attach File";
			openFileDialog.Filter = "Any File (*.*)|*.*";
			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				comboAttachm.Enabled = true;
				AttachmentItem item = new AttachmentItem();
				item.Location = openFileDialog.FileName;
				int idx = comboAttachm.Items.Add(item);
				comboAttachm.SelectedIndex = idx;
			}
		}

		/// <summary>to does the recipit receive email</summary>
		private void buttonAddrTO_Click(object sender, System.EventArgs e) {
			String name, email;

			// The picked address is appended after "; ", e.g. "a@x" then "b@y" gives "a@x; b@y";
			// the returned name is not used.
			if (mapi.SingleAddress(null, out name, out email)) {
				StringBuilder sb = new StringBuilder();
				if (textTO.Text.Length != 0) {
					sb.Append(textTO.Text);
					sb.Append("; ");
					sb.Append(email);
				} else {
					sb.Append(email);
				}
				textTO.Text = sb.ToString();
			}
		}

		//CC, carbon copy?
		private void buttonAddrCC_Click(object sender, System.EventArgs e) {
			String name, email;

			if (mapi.SingleAddress("CC", out name, out email)) {
				StringBuilder sb = new StringBuilder();
				if (textCC.Text.Length != 0) {
					sb.Append(textCC.Text);
					sb.Append("; ");
					sb.Append(email);
				} else {
					sb.Append(email);
				}
				textCC.Text = sb.ToString();
			}
		}

		//deletes attachments
		private void comboAttachm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (comboAttachm.Items.Count == 0) {
				return;
			}
			// Delete removes the selected attachment after a Yes confirmation, and an emptied list
			// is disabled again as it was at start.
			if (e.KeyData == Keys.Delete) {
				AttachmentItem item = comboAttachm.SelectedItem as AttachmentItem;
				if (item == null) {
					return;
				}
				if (MessageBox.Show("Are you sure you want to remove the attachment '" + item.DisplayName + "'?", 
					"CMS - Email - Remove Attachment", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
					return;
				}
				comboAttachm.Items.Remove(comboAttachm.SelectedItem);
				if (comboAttachm.Items.Count == 0) {
					comboAttachm.Enabled = false;
				}
			}
		}

	}


	public class AttachmentItem {

		private string location = "";
		public string DisplayName {
			get { 
				if (location == null) {
					return "";
				} else {
					// The greedy pattern drops everything up to the last backslash, e.g.
					// "C:\docs\a.txt" becomes "a.txt"; a path without backslashes is returned
					// whole.
					return Regex.Replace(location, "^.*\\\\", "");
				}
			}
		}

		public string Location {
			get { return location; }
			set { location = value; }
		}

		/// <summary>
		/// The ComboBox shows items through ToString, so the attachment list displays file names
		/// only.
		/// </summary>
		public override string ToString() {
			return DisplayName;
		}
	}
	
}
