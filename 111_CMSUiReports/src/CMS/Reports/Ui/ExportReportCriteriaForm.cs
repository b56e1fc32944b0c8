/*
 * Collects a start and end date for a report export, and on OK asks for a text file whose
 * characters are each shifted back by ten code points to recover the report XML kept in ReportXML.
 * An extra button, shown only when the logged-on user's name is "Admin", does the reverse: it
 * reads an XML file, shifts every character forward by ten and saves the result as text. Both
 * directions go through Caesar, so a file written by one path is read back by the other. The
 * caller reads ReportXML, Start and End after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms.Doc;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using log4net;

namespace CMS.Reports.Ui
{
	public class ExportReportCriteriaForm : CMSTitleForm
	{
		private System.Windows.Forms.Label _lblStart;
		private System.Windows.Forms.Label _lblEnd;
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Button _btnObfuscate;
		/// <summary>
		/// The two shifts are equal and opposite, so applying one and then the other gives back the
		/// original character; for example 'A' (65) becomes 'K' (75) and then 'A' again.
		/// </summary>
		private const int obfuscateKey = 10;
		private const int deObfuscateKey = -10;

		#region Properties

		public string ReportName
		{
			get;
			private set;
		}

		/// <summary>
		/// Stays null when OK is pressed but no file is picked, yet the dialog still closes with
		/// OK, so callers must check it for empty before use.
		/// </summary>
		public string ReportXML
		{
			get;
			private set;
		}

		public DateTime Start
		{
			get
			{
				return dateTimePicker1.Value;
			}
		}

		public DateTime End
		{
			get
			{
				return dateTimePicker2.Value;
			}
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		#region Constructor

		public ExportReportCriteriaForm()
		{
			InitializeComponent();

			CustomInitialiseComponent();
		}

		private string GetReportXMLFile()
		{
			var dlg = new OpenFileDialog();
			dlg.Multiselect = false;
			dlg.Title = "Select Report File";
			dlg.Filter = "Text|*.txt|All|*.*";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				return dlg.FileName;
			}
			return String.Empty;
		}

		private void OnOKClick(object sender, EventArgs e)
		{
			var reportXmlObfuscatedFile = (string)Invoke(new Func<string>(GetReportXMLFile));

			if (!String.IsNullOrEmpty(reportXmlObfuscatedFile))
			{
				this.ReportXML = DeObfuscate(reportXmlObfuscatedFile);
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void CustomInitialiseComponent()
		{
			var okButton = buttonControl.GetButton2();
			okButton.Text = "OK";
			okButton.Visible = true;
			okButton.Click += new System.EventHandler(OnOKClick);

			var cancelButton = buttonControl.GetButton3();
			cancelButton.Text = "Cancel";
			cancelButton.Visible = true;
			cancelButton.Click += new System.EventHandler(OnCancelClick);

			// End defaults to one month from now, while Start keeps the picker's default of the
			// current time.
			this.dateTimePicker2.Value = DateTime.Now.AddMonths(1);

			this.TitleControl.Title = this.Text = "Export Report";
			this.TitleControl.Description = string.Empty;

			this._btnObfuscate.Visible = Authentication.Instance.LoggedOnUser.Name == "Admin";
			this._btnObfuscate.Click += OnObfuscateClick;
		}

		private string Obfuscate(string xmlFileName)
		{
			using (TextReader text = new StreamReader(xmlFileName))
			{
				string xml = text.ReadToEnd();

				return Caesar(xml, obfuscateKey);
			}
		}

		/// <summary>
		/// Adds shift to every UTF-16 code unit and wraps results that leave the char range by
		/// adding or subtracting Char.MaxValue; for example 65530 + 10 = 65540 wraps to 5, and 5 -
		/// 10 = -5 wraps back to 65530.
		/// </summary>
		private string Caesar(string source, Int16 shift)
		{
			var max = Convert.ToInt32(Char.MaxValue);
			var min = Convert.ToInt32(Char.MinValue);

			char[] buffer = source.ToCharArray();
			for (int i = 0; i < buffer.Length; i++)
			{
				int letter = Convert.ToInt32(buffer[i]);
				letter = letter + shift;
				if (letter > max)
				{
					letter = letter - max;
				}
				else if (letter < min)
				{
					letter = letter + max;
				}
				buffer[i] = Convert.ToChar(letter);
			}

			return new string(buffer);
		}

		private string DeObfuscate(string obfuscatedXmlFile)
		{
			// read in xml
			using (TextReader text = new StreamReader(obfuscatedXmlFile))
			{
				string xml = text.ReadToEnd();

				return Caesar(xml, deObfuscateKey);
			}
		}

		private void OnObfuscateClick(object sender, EventArgs e)
		{
			var dlgFile = new OpenFileDialog();
			dlgFile.Multiselect = false;
			dlgFile.Title = "Select Report";
			dlgFile.Filter = "XML Files|*.xml";
			// Nothing is written unless both a source file and a save location are chosen;
			// cancelling either dialog leaves the disk untouched.
			if (dlgFile.ShowDialog() == DialogResult.OK)
			{
				var fileName = dlgFile.FileName;
				string obfuscated = Obfuscate(fileName);

				var dlgSave = new SaveFileDialog();
				dlgSave.Title = "Save obfuscated report";
				dlgSave.Filter = "Text|*.txt|All|*.*";
				if (dlgSave.ShowDialog() == DialogResult.OK)
				{
					using (var file = new StreamWriter(dlgSave.FileName))
					{
						file.Write(obfuscated);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblStart = new System.Windows.Forms.Label();
			this._lblEnd = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this._btnObfuscate = new System.Windows.Forms.Button();
			this.dialogPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.Size = new System.Drawing.Size(339, 72);
			// 
			// buttonControl
			// 
			this.buttonControl.Location = new System.Drawing.Point(0, 184);
			this.buttonControl.Size = new System.Drawing.Size(339, 55);
			// 
			// dialogPanel
			// 
			this.dialogPanel.Controls.Add(this._btnObfuscate);
			this.dialogPanel.Controls.Add(this.dateTimePicker2);
			this.dialogPanel.Controls.Add(this.dateTimePicker1);
			this.dialogPanel.Controls.Add(this._lblEnd);
			this.dialogPanel.Controls.Add(this._lblStart);
			this.dialogPanel.Size = new System.Drawing.Size(339, 112);
			// 
			// _lblStart
			// 
			this._lblStart.AutoSize = true;
			this._lblStart.Location = new System.Drawing.Point(8, 12);
			this._lblStart.Name = "_lblStart";
			this._lblStart.Size = new System.Drawing.Size(29, 13);
			this._lblStart.TabIndex = 0;
			this._lblStart.Text = "Start";
			// 
			// _lblEnd
			// 
			this._lblEnd.AutoSize = true;
			this._lblEnd.Location = new System.Drawing.Point(8, 41);
			this._lblEnd.Name = "_lblEnd";
			this._lblEnd.Size = new System.Drawing.Size(26, 13);
			this._lblEnd.TabIndex = 1;
			this._lblEnd.Text = "End";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(58, 6);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicker1.TabIndex = 2;
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Location = new System.Drawing.Point(58, 35);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicker2.TabIndex = 3;
			// 
			// _btnObfuscate
			// 
			this._btnObfuscate.Location = new System.Drawing.Point(11, 75);
			this._btnObfuscate.Name = "_btnObfuscate";
			this._btnObfuscate.Size = new System.Drawing.Size(107, 23);
			this._btnObfuscate.TabIndex = 4;
			this._btnObfuscate.Text = "Obfuscate Report";
			this._btnObfuscate.UseVisualStyleBackColor = true;
			// 
			// ExportReportCriteriaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(339, 239);
			this.Name = "ExportReportCriteriaForm";
			this.Text = "ExportReportCriteriaForm";
			this.dialogPanel.ResumeLayout(false);
			this.dialogPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
