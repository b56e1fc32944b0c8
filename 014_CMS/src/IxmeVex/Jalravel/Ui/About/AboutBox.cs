/*
 * A fixed-size About dialog showing the domain name, a licence string from configuration, the
 * executing assembly's version and localized legal text. The constructor runs three steps in
 * order: InitializeComponent lays out the controls, CustomInitializeComponent adds the title
 * control and fills in the values, then InitializeText applies localized strings, replacing the
 * window title set in the step before.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Localisation;
using Button = System.Windows.Forms.Button;


namespace IxmeVex.Jalravel.Ui.About
{
    public class AboutBox : Form
    {

       



        #region privates

        #region Ui components

        private Panel bottomPanel;
        private Panel topPanel;
        private Panel topFillPanel;
        private Button okButton;
        private Label patchLevel;
        private Label licence;
        private Label Legal;
        private TextBox patchnumber;
        private TextBox licensedto;
        private LinkLabel infoLinkLabel;
        private Label Contact;
        private Panel legalPanel;
        private Label legalLabel;
        private Panel fillPanel;

        #endregion

        #endregion

        #region Constructor

        public AboutBox()
        {
            InitializeComponent();
            CustomInitializeComponent();
            
            InitializeText();
        }

        #endregion
        #region Ui Methods

        /// <summary>
        /// Top panel (70 px) holds the title, bottom panel (103 px) holds the legal text and OK
        /// button, and the fill panel in between holds the licence and version fields.
        /// </summary>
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
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.licence.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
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
            this.fillPanel.Controls.Add(this.licence);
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
            this.Contact.Location = new System.Drawing.Point(33, 95);
            this.Contact.Name = "Contact";
            this.Contact.Size = new System.Drawing.Size(59, 16);
            this.Contact.TabIndex = 7;
            this.Contact.Text = "Contact :";
            // 
            // infoLinkLabel
            // 
            this.infoLinkLabel.AutoSize = true;
            this.infoLinkLabel.Location = new System.Drawing.Point(203, 97);
            this.infoLinkLabel.Name = "infoLinkLabel";
            this.infoLinkLabel.Size = new System.Drawing.Size(161, 13);
            this.infoLinkLabel.TabIndex = 6;
            this.infoLinkLabel.TabStop = true;
            this.infoLinkLabel.Text = "support@vendor.example";
            this.infoLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.infoLinkLabel_LinkClicked);
            // 
            // licensedto
            // 
            this.licensedto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.licensedto.Location = new System.Drawing.Point(190, 17);
            this.licensedto.Name = "licensedto";
            this.licensedto.ReadOnly = true;
            this.licensedto.Size = new System.Drawing.Size(190, 22);
            this.licensedto.TabIndex = 5;
            this.licensedto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // patchnumber
            // 
            this.patchnumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.patchnumber.Location = new System.Drawing.Point(190, 57);
            this.patchnumber.Name = "patchnumber";
            this.patchnumber.ReadOnly = true;
            this.patchnumber.Size = new System.Drawing.Size(190, 22);
            this.patchnumber.TabIndex = 4;
            this.patchnumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // patchLevel
            // 
            this.patchLevel.AutoSize = true;
            this.patchLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.patchLevel.Location = new System.Drawing.Point(33, 57);
            this.patchLevel.Name = "patchLevel";
            this.patchLevel.Size = new System.Drawing.Size(111, 16);
            this.patchLevel.TabIndex = 0;
            this.patchLevel.Text = "Version Number :";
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
        private void CustomInitializeComponent()
        {
            #region title

            CMSTitleControl title = new CMSTitleControl();

            title.Title = DomainManager.Instance.Domain;
            title.Description = "About";
            title.Dock = DockStyle.Fill;
            this.topFillPanel.Controls.Add(title);

            #endregion


            this.infoLinkLabel.BorderStyle = BorderStyle.None;
            this.Text = DomainManager.Instance.Domain;           
            this.licensedto.Text = this.GetLicence();
            this.patchnumber.Text = this.GetPatchNumber();
            this.AcceptButton = this.okButton;            

        }

        private void InitializeText()
        {
            // The localized text replaces the designer's "&OK" caption.
            this.okButton.Text = Local.Instance.GetText(200011);
            this.Text = DomainManager.Instance.Domain + Local.Instance.GetText(200060);
            this.legalLabel.Text =
                Local.Instance.GetText(200066) + "\n" +
                Local.Instance.GetText(200067) + "\n" +
                Local.Instance.GetText(200068) + "\n" +
                Local.Instance.GetText(200069);
        }

       

        #endregion









        #region Helper Methods

        private string GetPatchNumber()
        {
            string patchnum = string.Empty;

            try
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to load version num", e);
            }

            return patchnum;
        }

        private string GetLicence()
        {
            // Falls back to the fixed default when the key is absent from configuration.
            return CMSConfigurationSettings.GetConfigString("cms.startup.info", "Example Vendor");
        }

        /// <summary>
        /// Empty input or a missing file returns an empty string.
        /// </summary>
        private string ReadConfigParameter(String configFile, string key)
        {
            if (configFile==null || configFile == String.Empty || key==null || key == String.Empty)
            {
                return String.Empty;
            }
            if (!File.Exists(configFile))
            {
                return String.Empty;
            }
            StreamReader reader = null;
            try
            {
                reader = File.OpenText(configFile);
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    // Takes the first line containing the key anywhere in it. For `<add key="x"
                    // value="abc"/>`, start points at `value="`, +7 skips those seven characters,
                    // end is the closing quote, and "abc" is returned.
                    if (line.IndexOf(key) != -1)
                    {
                        int start = line.IndexOf("value=\"");
                        int end = line.IndexOf("\"", start + 7);
                        if (start == -1 || end == -1)
                        {
                            return string.Empty;
                        }
                        return line.Substring(start + 7, end - (start + 7));
                    }
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                // A read error is shown to the user and yields an empty string.
                Console.WriteLine(e.ToString());
                MessageBox.Show("Problem reading "+key+" out of "+configFile);
                return string.Empty;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion

        #region call back methods
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Sets OK explicitly, overriding the Cancel result the designer gave the button.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void infoLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           System.Diagnostics.Process.Start("mailto:support@vendor.example");
        }
		#endregion
    }
}
