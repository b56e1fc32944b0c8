/*
 * Shows a fixed-size, centred About dialog. It displays the domain name, the licensee from
 * configuration, the newest .NET Framework folder found under the Windows directory and the
 * product version read from Version.xml, above a block of localised legal text. The constructor
 * builds the layout, then fills in values, then applies localised captions. The version lookups
 * catch their own errors and fall back to an empty string, so the dialog still opens when one
 * fails.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.About
{
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel topFillPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label patchLevel;
        private System.Windows.Forms.Label LegalEvolve;
		private System.Windows.Forms.Label licence;
		private System.Windows.Forms.Label Legal;
		private System.Windows.Forms.TextBox patchnumber;
        private System.Windows.Forms.TextBox framworkVersion;
		private System.Windows.Forms.TextBox licensedto;
		private System.Windows.Forms.LinkLabel infoLinkLabel;
		private System.Windows.Forms.Label Contact;
		private System.Windows.Forms.Panel legalPanel;
		private System.Windows.Forms.Label legalLabel;
		private System.Windows.Forms.Panel fillPanel;

		public AboutBox()
		{
			InitializeComponent();
			// This needs the controls that InitializeComponent creates. InitializeText runs last
			// so that its localised captions, including the window title, replace the ones set
			// earlier.
			CustomInitializeComponent();
			InitializeText();
		}

		private void InitializeComponent()
		{
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.legalPanel = new System.Windows.Forms.Panel();
			this.legalLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.Legal = new System.Windows.Forms.Label();
			this.topPanel = new System.Windows.Forms.Panel();
			this.topFillPanel = new System.Windows.Forms.Panel();
			this.licence = new System.Windows.Forms.Label();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.Contact = new System.Windows.Forms.Label();
			this.infoLinkLabel = new System.Windows.Forms.LinkLabel();
			this.licensedto = new System.Windows.Forms.TextBox();
			this.patchnumber = new System.Windows.Forms.TextBox();
			this.framworkVersion = new System.Windows.Forms.TextBox();
			this.LegalEvolve = new System.Windows.Forms.Label();
			this.patchLevel = new System.Windows.Forms.Label();
			this.bottomPanel.SuspendLayout();
			this.legalPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.legalPanel);
			this.bottomPanel.Controls.Add(this.okButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 232);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(392, 103);
			this.bottomPanel.TabIndex = 0;
			// 
			// legalPanel
			// 
			this.legalPanel.Controls.Add(this.legalLabel);
			this.legalPanel.Location = new System.Drawing.Point(12, 6);
			this.legalPanel.Name = "legalPanel";
			this.legalPanel.Size = new System.Drawing.Size(368, 58);
			this.legalPanel.TabIndex = 4;
			// 
			// legalLabel
			// 
			this.legalLabel.AutoSize = true;
			this.legalLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.legalLabel.Location = new System.Drawing.Point(0, 0);
			this.legalLabel.Name = "legalLabel";
			this.legalLabel.Size = new System.Drawing.Size(7, 17);
			this.legalLabel.TabIndex = 3;
			this.legalLabel.Text = " ";
			this.legalLabel.UseCompatibleTextRendering = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.okButton.Location = new System.Drawing.Point(305, 70);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// Legal
			// 
			this.Legal.Location = new System.Drawing.Point(0, 0);
			this.Legal.Name = "Legal";
			this.Legal.Size = new System.Drawing.Size(100, 23);
			this.Legal.TabIndex = 0;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.topFillPanel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(392, 70);
			this.topPanel.TabIndex = 1;
			// 
			// topFillPanel
			// 
			this.topFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.topFillPanel.Location = new System.Drawing.Point(0, 0);
			this.topFillPanel.Name = "topFillPanel";
			this.topFillPanel.Size = new System.Drawing.Size(392, 70);
			this.topFillPanel.TabIndex = 1;
			// 
			// licence
			// 
			this.licence.AutoSize = true;
			this.licence.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.licence.Location = new System.Drawing.Point(33, 17);
			this.licence.Name = "licence";
			this.licence.Size = new System.Drawing.Size(89, 16);
			this.licence.TabIndex = 1;
			this.licence.Text = "Licensed To :";
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.Contact);
			this.fillPanel.Controls.Add(this.infoLinkLabel);
			this.fillPanel.Controls.Add(this.licensedto);
			this.fillPanel.Controls.Add(this.patchnumber);
			this.fillPanel.Controls.Add(this.framworkVersion);
			this.fillPanel.Controls.Add(this.licence);
			this.fillPanel.Controls.Add(this.LegalEvolve);
			this.fillPanel.Controls.Add(this.patchLevel);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 70);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(392, 162);
			this.fillPanel.TabIndex = 2;
			// 
			// Contact
			// 
			this.Contact.AutoSize = true;
			this.Contact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.Contact.Location = new System.Drawing.Point(33, 133);
			this.Contact.Name = "Contact";
			this.Contact.Size = new System.Drawing.Size(59, 16);
			this.Contact.TabIndex = 7;
			this.Contact.Text = "Contact :";
			// 
			// infoLinkLabel
			// 
			this.infoLinkLabel.AutoSize = true;
			this.infoLinkLabel.Location = new System.Drawing.Point(277, 133);
			this.infoLinkLabel.Name = "infoLinkLabel";
			this.infoLinkLabel.Size = new System.Drawing.Size(112, 13);
			this.infoLinkLabel.TabIndex = 6;
			this.infoLinkLabel.TabStop = true;
			this.infoLinkLabel.Text = CMS.Business.Localisation.Local.Instance.GetText(200198);
			// 
			// licensedto
			// 
			this.licensedto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.licensedto.Location = new System.Drawing.Point(190, 17);
			this.licensedto.Name = "licensedto";
			this.licensedto.ReadOnly = true;
			this.licensedto.Size = new System.Drawing.Size(190, 22);
			this.licensedto.TabIndex = 5;
			this.licensedto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// patchnumber
			// 
			this.patchnumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.patchnumber.Location = new System.Drawing.Point(190, 93);
			this.patchnumber.Name = "patchnumber";
			this.patchnumber.ReadOnly = true;
			this.patchnumber.Size = new System.Drawing.Size(190, 22);
			this.patchnumber.TabIndex = 4;
			this.patchnumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// framworkVersion
			// 
			this.framworkVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.framworkVersion.Location = new System.Drawing.Point(190, 55);
			this.framworkVersion.Name = "framworkVersion";
			this.framworkVersion.ReadOnly = true;
			this.framworkVersion.Size = new System.Drawing.Size(190, 22);
			this.framworkVersion.TabIndex = 3;
			this.framworkVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LegalEvolve
			// 
			this.LegalEvolve.AutoSize = true;
			this.LegalEvolve.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LegalEvolve.Location = new System.Drawing.Point(33, 55);
			this.LegalEvolve.Name = "LegalEvolve";
			this.LegalEvolve.Size = new System.Drawing.Size(138, 16);
			this.LegalEvolve.TabIndex = 1;
			this.LegalEvolve.Text = "Microsoft Framework :";
			// 
			// patchLevel
			// 
			this.patchLevel.AutoSize = true;
			this.patchLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.patchLevel.Location = new System.Drawing.Point(33, 93);
			this.patchLevel.Name = "patchLevel";
			this.patchLevel.Size = new System.Drawing.Size(84, 16);
			this.patchLevel.TabIndex = 0;
			this.patchLevel.Text = "Patch Level :";
			// 
			// AboutBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(392, 335);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.bottomPanel.ResumeLayout(false);
			this.legalPanel.ResumeLayout(false);
			this.legalPanel.PerformLayout();
			this.topPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			this.fillPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Puts a title control into the top panel and fills the three read-only boxes. Setting
		/// AcceptButton makes Enter act as OK.
		/// </summary>
		private void CustomInitializeComponent()
		{
			CMS.Ui.Controls.Dialog.CMSTitleControl title = 
				new CMS.Ui.Controls.Dialog.CMSTitleControl();
			title.Title = CMS.Business.Domain.DomainManager.Instance.Domain;
			title.Description = "About";
			title.Dock = DockStyle.Fill;
			topFillPanel.Controls.Add(title);

			infoLinkLabel.BorderStyle = BorderStyle.None;
			Text = CMS.Business.Domain.DomainManager.Instance.Domain;
			framworkVersion.Text = this.GetFrameworkVersion();
			licensedto.Text = GetLicence() ;
			patchnumber.Text = GetPatchNumber();
			AcceptButton = okButton;
		}

		private void InitializeText()
		{
			okButton.Text = CMS.Business.Localisation.Local.Instance.GetText(200011);
			// This replaces the domain-only title set in CustomInitializeComponent with the domain
			// followed by a localised suffix.
			this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + CMS.Business.Localisation.Local.Instance.GetText(200060);
			LegalEvolve.Text = CMS.Business.Localisation.Local.Instance.GetText(200061);
			patchLevel.Text = CMS.Business.Localisation.Local.Instance.GetText(200062);
			licence.Text = CMS.Business.Localisation.Local.Instance.GetText(200064);
			Contact.Text = CMS.Business.Localisation.Local.Instance.GetText(200065);
			legalLabel.Text = CMS.Business.Localisation.Local.Instance.GetText(200066) + "\n" +
							  CMS.Business.Localisation.Local.Instance.GetText(200067) + "\n" +
							  CMS.Business.Localisation.Local.Instance.GetText(200068) + "\n" +
							  CMS.Business.Localisation.Local.Instance.GetText(200069);
		}

		/// <summary>
		/// Returns the version attribute of the first product element in Version.xml, from the
		/// Client folder under the configured install path. It returns empty if that folder is
		/// absent, and if the load or lookup throws, the error is logged and it also returns empty.
		/// </summary>
		private string GetPatchNumber()
		{
			string returns = string.Empty;

			try
			{
				string workingDirectory = Config.CMSConfigurationSettings.GetConfigString("cms.install.path", string.Empty) + "\\Client"; ;
				if (Business.Doc.FileSystemLayer.DirectoryExists(workingDirectory))
				{
					System.Xml.XmlDocument currentVersion = new System.Xml.XmlDocument();
					// A null resolver stops the loader from fetching any external DTD or entity
					// the file references.
					currentVersion.XmlResolver = null;
					currentVersion.Load(workingDirectory + "\\Version.xml");
					string vpath = "//product";
					System.Xml.XmlNodeList versionNodes = currentVersion.SelectNodes(vpath);
					return versionNodes [0].Attributes["version"].Value;				
				}
			}
			catch (Exception ex)
			{
                Business.Util.CMSLogger.Logger.Error("Failed to load version num", ex);
			}
			return returns;
		}

        /// <summary>
        /// Lists the subfolders of Microsoft.NET\Framework beside the system directory. It returns
        /// the full name of the "v" folder whose first four characters, with "v" and dots removed,
        /// give the largest number, or empty if none qualifies or listing fails.
        /// </summary>
        private string GetFrameworkVersion()
        {
            try
            {
                string directory = "\\Microsoft.NET\\Framework\\";

                System.Text.StringBuilder dotnet = new System.Text.StringBuilder();
                dotnet.Append(System.IO.Path.GetDirectoryName(System.Environment.SystemDirectory));
                dotnet.Append(directory);
                string dotNetDirectory = dotnet.ToString(); 
                int highestDir = 0;
                string dir = string.Empty;
                foreach (string x in System.IO.Directory.GetDirectories(dotnet.ToString()))
                {
                    string[] directoryTokens = x.Split('\\');
                    if (directoryTokens.Length > 0)
                    {
                        string folderName = directoryTokens.GetValue(directoryTokens.Length - 1) as string;
                        if (folderName.StartsWith("v"))
                        {
                            try
                            {
                                // For example, v4.0.30319 becomes "v4.0", then "40", so 40, and
                                // v2.0.50727 becomes 20. Shorter or non-numeric names throw here
                                // and are skipped. Only a strictly larger number wins, so on a tie
                                // the first folder is kept.
                                int versionNumber = int.Parse(folderName.Substring(0, 4).Replace(".", string.Empty).Replace("v", string.Empty));
                                dir = versionNumber > highestDir ? folderName : dir;
                                highestDir = versionNumber > highestDir ? versionNumber : highestDir;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                return dir;
            }
            catch (Exception)
            { 
                return string.Empty; 
            }
        }

		private string GetLicence()
		{
			return CMS.Config.CMSConfigurationSettings.GetConfigString("cms.startup.info", string.Empty);
		}

		/// <summary>
		/// Returns the quoted text after value=" on the first line that contains key anywhere. It
		/// returns empty for empty arguments, a missing file, no matching line, or a first match
		/// that has no value attribute.
		/// </summary>
		private string ReadConfigParameter(string configFile, string key)
		{
			if (configFile == null || configFile == string.Empty || key == null || key == string.Empty)
			{
				return string.Empty;
			}
			if (!System.IO.File.Exists(configFile))
			{
				return string.Empty;
			}
			System.IO.StreamReader sr = null;
			try
			{
				sr = System.IO.File.OpenText(configFile);
				string line = null;
				while ((line = sr.ReadLine()) != null)
				{
					// check for line
					if (line.IndexOf(key) == -1)
					{
						continue;
					}
					int start = line.IndexOf("value=\"");
					int end = line.IndexOf("\"", start + 7);
					if (start == -1 || end == -1)
					{
						return string.Empty;
					}
					// For value="abc" with start 10, start+7 is 17 and the closing quote at 20
					// gives a length of 3, so the result is abc.
					return line.Substring(start + 7, (end - (start+7)));
				}
				return string.Empty;
			}
			catch (Exception x)
			{
				Console.WriteLine(x.ToString());
				MessageBox.Show("Problem reading " + key + " out of " + configFile);
				return string.Empty;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}

		/// <summary>
		/// The button's designer DialogResult is Cancel, and the button applies that to the form
		/// before raising Click. This handler then replaces it with OK.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
		}
	}
}
