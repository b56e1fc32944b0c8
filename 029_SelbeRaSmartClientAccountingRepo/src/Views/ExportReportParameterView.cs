/*
 * Collects parameters for an export report whose definition is an XML file stored with every
 * character shifted by a fixed amount. When the user picks a file in the path editor, validation
 * decodes it with Caesar and SetParameters builds a list of CustomReportParameter from @start/@end
 * markers and parameter elements, and the grid binds to that list. Each row's value editor is
 * chosen by its parameter type, and the matter, client, entity and employee selectors write their
 * pick into the focused row. GetCriteria decodes the file again and pairs the XML with the entered
 * values, so it relies on the path having been validated first. Users named admin also get tools
 * to encode or decode a definition file and to open a blank template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Common.Logging;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Xml;

namespace SelbeRa.SmartClient.Accounting.Report.Views {
    [SmartPart]
    public partial class ExportReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView {

        /// <summary>
        /// Encoding and decoding shifts must stay exact opposites: changing one without the other,
        /// or changing both, makes existing definition files unreadable.
        /// </summary>
        private const int obfuscateKey = 10;
        private const int deObfuscateKey = -10;

        /// <summary>
        /// Last path chosen in the file dialog, or null when the dialog was cancelled.
        /// </summary>
        string _reportXmlFile;
        /// <summary>
        /// Stays null until a path has been validated and parsed; GetCriteria reads it without a
        /// check.
        /// </summary>
        private List<CustomReportParameter> _parameters;

        MatterSelector matterSelector = null;
        ClientSelector clientSelector = null;
        EntitySelector entitySelector = null;
        EmployeeSelector employeeSelector = null;
        /// <summary>
        /// Holds the last path that was parsed, not XML text, so re-validating the same path keeps
        /// the values already typed into the grid.
        /// </summary>
        private string currentReportXml;

        public ExportReportParameterView() {
            InitializeComponent();

            buttonUploadXMLReport.Click += OnUploadXMLClick;
            buttonDeobfuscateReport.Click += OnDeObfuscateReport;

            string userName = string.Empty;
            if (BDIdentity.GetCurrent() != null && BDIdentity.GetCurrent().User != null)
                userName = BDIdentity.GetCurrent().User.UserName;

            // The comparison ignores case, so "Admin" or "ADMIN" also shows the three tools; a
            // missing identity leaves the name empty and hides them.
            buttonUploadXMLReport.Visible =
                buttonDeobfuscateReport.Visible =
                generateTemplateButton.Visible = string.Compare(userName, "admin", true) == 0;
        }

        private void OnDeObfuscateReport(object sender, EventArgs e) {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Title = "Select Obfuscated Report";
            fd.Filter = "Text|*.txt|All|*.*";

            if (fd.ShowDialog() == DialogResult.OK) {
                string xmlFile = fd.FileName;
                string original = DeObfuscate(xmlFile);

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save de-obfuscated report";
                sfd.Filter = "XML Files|*.xml";

                if (sfd.ShowDialog() == DialogResult.OK) {
                    // Loading through XmlDocument makes a decoded file that is not well-formed XML
                    // throw here instead of being saved, and Save writes it back out as XML.
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(original);
                    doc.Save(sfd.FileName);
                }
            }
        }

        private void OnUploadXMLClick(object sender, System.EventArgs e) {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Title = "Select Report";
            fd.Filter = "XML Files|*.xml";
            if (fd.ShowDialog() == DialogResult.OK) {
                string xmlFile = fd.FileName;
                // Each character code is raised by 10, so "<" (60) becomes "F" (70); the result is
                // written as plain text.
                string obfuscatedString = Obfuscate(xmlFile);

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save obfuscated report";
                sfd.Filter = "Text|*.txt|All|*.*";

                if (sfd.ShowDialog() == DialogResult.OK) {
                    using (System.IO.StreamWriter outputFile = new System.IO.StreamWriter(sfd.FileName)) {
                        outputFile.Write(obfuscatedString);
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            #region Matter Selector
            matterSelector = new MatterSelector(this.matterButtonEdit);
            this.matterSelector.ItemSelectionCommitted += new System.EventHandler<LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs>(this.matterSelector_ItemSelectionCommitted);
            this.WorkItem.Items.Add(matterSelector);
            #endregion

            #region Client Selector
            clientSelector = new ClientSelector(this.clientButtonEdit);
            this.clientSelector.ItemSelectionCommitted += new System.EventHandler<LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs>(this.clientSelector_ItemSelectionCommitted);
            this.WorkItem.Items.Add(clientSelector);
            #endregion

            #region Entity Selector
            entitySelector = new EntitySelector(entityButtonEdit);
            entitySelector.ItemSelectionCommitted +=
               new EventHandler<SelectEventArgs>(entitySelector_ItemSelectionCommitted);
            WorkItem.Items.Add(entitySelector);
            #endregion

            #region Employee Selector
            employeeSelector = new EmployeeSelector(employeeButtonEdit);
            employeeSelector.ItemSelectionCommitted +=
               new EventHandler<SelectEventArgs>(employeeSelector_ItemSelectionCommitted);
            WorkItem.Items.Add(employeeSelector);
            #endregion

            #region Divisions

            var vDivisions = BusinessCoreService.FindDivisions(null).ToList();
            // A leading null entry gives the division lookup an empty choice ahead of the real
            // divisions.
            IList<Division> divisions = new Division[] { null }.Concat(vDivisions).ToList();
            divisionsBindingSource.DataSource = divisions;

            #endregion
        }

        /// <summary>
        /// Puts the picked item into the Value cell of the focused grid row, then reopens the
        /// editor so the cell shows it; the other three selector handlers do the same.
        /// </summary>
        void employeeSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            parameterGridView.SetFocusedRowCellValue(colValueColumn, e.SelectedItem);
            parameterGridView.ShowEditor();
        }

        void entitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            parameterGridView.SetFocusedRowCellValue(colValueColumn, e.SelectedItem);
            parameterGridView.ShowEditor();
        }

        void clientSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            parameterGridView.SetFocusedRowCellValue(colValueColumn, e.SelectedItem);
            parameterGridView.ShowEditor();
        }

        void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            parameterGridView.SetFocusedRowCellValue(colValueColumn, e.SelectedItem);
            parameterGridView.ShowEditor();
        }

        public override bool ValidateChildren() {
            this.ErrorProvider.ClearErrors();
            // The base validation runs first so every child is validated and marked even when the
            // file check then fails.
            bool childrenValid = base.ValidateChildren();
            return CheckFilePath() && childrenValid;
        }

        private bool CheckFilePath() {
            // An empty path fails quietly; only a path to a missing file shows a message.
            if (string.IsNullOrWhiteSpace(this.reportPathButtonEdit.Text))
                return false;

            if (!File.Exists(this.reportPathButtonEdit.Text)) {
                MessageBox.Show("Cannot find selected file.", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void PromptReportXMLFile() {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Title = "Select Report File";
            fd.Filter = "Text|*.txt|All|*.*";

            if (fd.ShowDialog() == DialogResult.OK) {
                _reportXmlFile = fd.FileName;
            }
            else {
                // Cancelling clears the path, and DoValidate then runs the Validated handler,
                // which rejects the empty path and keeps the previous parameters.
                _reportXmlFile = null;
            }
            this.reportPathButtonEdit.EditValue = _reportXmlFile;
            this.reportPathButtonEdit.DoValidate();
        }

        public ExportReportCriteria GetCriteria() {
            // The file is read and decoded again rather than reused from validation, so edits to
            // the file since then are picked up.
            string reportXml = DeObfuscate(reportPathButtonEdit.Text);

            return new ExportReportCriteria
            {
                ReportXML = reportXml,
                CustomParameters = _parameters.Select(cp => new ExportReportParameter() {
                    Name = cp.Name,
                    DisplayName = cp.DisplayName,
                    Value = cp.Value,
                    DisplayValue = cp.DisplayValue
                }).ToList()
            };
        }

        private void reportPathButtonEdit_Validated(object sender, EventArgs e) {
            if (CheckFilePath()) {
                // Reparsing only when the path changed stops a second validation from wiping
                // values already entered.
                if (currentReportXml != this.reportPathButtonEdit.Text) {
                    this.currentReportXml = this.reportPathButtonEdit.Text;

                    string reportXml = DeObfuscate(this.currentReportXml);
                    SetParameters(reportXml);
                }
            }
        }

        private void SetParameters(string reportXml) {
            XDocument document = XDocument.Parse(reportXml);

            _parameters = new List<CustomReportParameter>();
            // A report element whose text uses @start or @end gets a built-in date parameter,
            // added once even if several elements use it.
            foreach (var item in document.Descendants("report")) {
                if (item.Value.Contains("@start")) {
                    if (_parameters.Where(pa => pa.Name == "start").Count() == 0) {
                        AddCustomParameter("start", "Period Start", CustomParameterType.Date, null);
                    }
                }

                if (item.Value.Contains("@end")) {
                    if (_parameters.Where(pa => pa.Name == "end").Count() == 0) {
                        AddCustomParameter("end", "Period End", CustomParameterType.Date, null);
                    }
                }
                // Only start and end can be added in this loop, so a count of two means both exist
                // and further report elements need no scan.
                if (_parameters.Count >= 2)
                    break;

            } // end of foreach "report" element

            // Each parameter element must carry name, displayName and type attributes; type is
            // parsed case-sensitively against CustomParameterType, and a name that does not match
            // makes Enum.Parse throw.
            foreach (var item in document.Descendants("parameter")) {
                List<string> elements = null;
                if (item.Attribute("elements") != null) {
                    // An optional elements attribute lists lookup choices separated by semicolons,
                    // so "Open;Closed" gives two choices.
                    elements = item.Attribute("elements").Value.Split(';').ToList();
                }

                AddCustomParameter(item.Attribute("name").Value,
                    item.Attribute("displayName").Value,
                    (CustomParameterType)Enum.Parse(typeof(CustomParameterType), item.Attribute("type").Value),
                    elements);
            }

            this.parametersBindingSource.DataSource = _parameters;
        }

        private void AddCustomParameter(string name, string displayName, CustomParameterType customParameterType, List<string> elements) {
            CustomReportParameter crp = new CustomReportParameter { Name = name, DisplayName = displayName, Type = customParameterType };
            if (elements != null) {
                // Without elements the parameter keeps whatever default Elements the type gives
                // it.
                crp.Elements = elements;
            }
            _parameters.Add(crp);
        }

        private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            PromptReportXMLFile();
        }

        private string Obfuscate(string xmlFileName) {
            using (TextReader tr = new StreamReader(xmlFileName)) {
                string xmlString = tr.ReadToEnd();
                string processedString = Caesar(xmlString, obfuscateKey);
                return processedString;
            }
        }

        private string DeObfuscate(string obfuscatedXmlFile) {
            using (TextReader tr = new StreamReader(obfuscatedXmlFile)) {
                string xmlString = tr.ReadToEnd();
                string processedString = Caesar(xmlString, deObfuscateKey);
                return processedString;
            }
        }

        /// <summary>
        /// Adds shift to each UTF-16 code and wraps by 65535 at either end; decoding with the
        /// negated shift undoes it, since 65530 + 10 wraps to 5 and 5 - 10 wraps back to 65530.
        /// </summary>
        private string Caesar(string source, short shift) {
            int maxShift = Convert.ToInt32(Char.MaxValue);
            int minShift = Convert.ToInt32(Char.MinValue);

            char[] buffer = source.ToCharArray();

            for (int i = 0; i < buffer.Length; i++) {
                // The int sum cannot overflow, and with a shift of 10 a single wrap always brings
                // it back into char range before Convert.ToChar.
                int s = Convert.ToInt32(buffer[i]) + shift;

                if (s > maxShift) {
                    s -= maxShift;
                }
                else if (s < minShift) {
                    s += maxShift;
                }
                buffer[i] = Convert.ToChar(s);
            }

            return new string(buffer);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        private void ExportReportParameterView_Load(object sender, EventArgs e) {

        }

        private void generateTemplateButton_Click(object sender, EventArgs e) {
            // GetTempFileName creates an empty .tmp file; appending .xml names a second file,
            // which is the one written and opened.
            string templateTempFile = Path.GetTempFileName() + ".xml";
            using (TextWriter tw = new StreamWriter(templateTempFile)) {
                tw.Write(Properties.Resources.ExportReportDefinition_Template);
            }

            // Notepad is started on the copy so the template can be edited and saved elsewhere;
            // this method does not wait for it to close.
            System.Diagnostics.Process.Start("notepad.exe", templateTempFile);
        }

        private void gridView1_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e) {
            // Only the Value column gets a per-row editor; the other columns use their default
            // editors.
            if (e.Column == colValueColumn) {
                CustomReportParameter crp = parameterGridView.GetRow(e.RowHandle) as CustomReportParameter;
                switch (crp.Type) {
                    case CustomParameterType.CheckedLookup:
                        // The checked combo and the plain combo are shared by every row, so their
                        // items are rebuilt from the row's Elements each time an editor opens.
                        this.checkedCustomComboBoxEdit.Items.Clear();
                        crp.Elements.ForEach(ce => this.checkedCustomComboBoxEdit.Items.Add(ce));
                        e.RepositoryItem = this.checkedCustomComboBoxEdit;
                        break;
                    case CustomParameterType.Client:
                        e.RepositoryItem = clientButtonEdit;
                        break;

                    case CustomParameterType.Date:
                        e.RepositoryItem = dateDateEdit;
                        break;

                    case CustomParameterType.Decimal:
                        e.RepositoryItem = decimalTextEdit;
                        break;

                    case CustomParameterType.Division:
                        e.RepositoryItem = divisionLookUpEdit;
                        break;

                    case CustomParameterType.Employee:
                        e.RepositoryItem = employeeButtonEdit;
                        break;

                    case CustomParameterType.Entity:
                        e.RepositoryItem = entityButtonEdit;
                        break;

                    case CustomParameterType.Lookup:
                        this.customComboBox.Items.Clear();
                        this.customComboBox.Items.AddRange(crp.Elements);
                        e.RepositoryItem = customComboBox;
                        break;

                    case CustomParameterType.Matter:
                        e.RepositoryItem = matterButtonEdit;
                        break;

                    case CustomParameterType.String:
                    // String and any type without its own case fall back to a plain text editor.
                    default:
                        e.RepositoryItem = stringTextEdit;
                        break;
                }
            }
        }
    }
}
