/*
 * Provides a due-diligence search screen: a filter panel on top, a grid of case AML rows below,
 * and a right-click menu that opens the matter, the client or their risk-assessment documents. On
 * load it creates the employee selector, restores the last filter values from saved preferences
 * and runs a first search. Each search turns the enabled filters into a criteria object and
 * rebinds the grid to the session's result list. The filter state is written back to preferences
 * when the control is disposed, using the same key format the loader parses. Ids are translated
 * between the grid's system and the other system through the integration service before actions or
 * filters use them.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.DueDiligence.Shared;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.Jalravel.Interface.DataTypes;
using CMS.Ui.Util;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using log4net;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;

namespace DueDiligence.Jalravel.Client
{
    /// <summary>
    /// Host-agnostic user control, but the load handler, the grid double-click handler and the
    /// matter and client menu handlers cast Parent to BaseView to reach its WorkItem, so it must be
    /// placed directly inside a BaseView.
    /// </summary>
    public class MatterDueDiligenceView : UserControl
    {
        #region Fields
        /// <summary>
        /// Common prefix of every preference key; the view's Name is appended to it, so views with
        /// different names keep separate filter settings.
        /// </summary>
        protected string P_MATTER_DUEDILIGENCE_VIEW_SEARCH = "cms.duediligence.ui.";
        /// <summary>
        /// Type markers embedded in each key; LoadSearchPreference uses Contains on them to pick
        /// which kind of control and which container to search.
        /// </summary>
        protected string P_CONTROL_CHECKEDIT = ".checkedit.";
        protected string P_CONTROL_COMBOBOXEDIT = ".comboboxedit.";
        protected string P_CONTROL_BUTTONEDIT = ".buttonedit.";
        protected string P_CONTROL_DATEEDIT = ".dateedit.";
        /// <summary>
        /// Property names form the last key segment; a stored entry is applied only when this
        /// segment matches the property expected for that control kind.
        /// </summary>
        protected string P_PROPERTY_CHECKED = "Checked";
        protected string P_PROPERTY_SELECTEDINDEX = "SelectedIndex";
        protected string P_PROPERTY_TEXT = "Text";
        protected string P_PROPERTY_EDITVALUE = "EditValue";
        protected string P_PROPERTY_ID = "ID";
        #endregion

        /// <summary>
        /// Document ids of the row last right-clicked, filled by gridView1_MouseDown and read by
        /// the two View Doc menu items; -1 means no document.
        /// </summary>
        int _MRADocID = -1;
        int _CRADocID = -1;
        /// <summary>
        /// Created in the Load handler, not the constructor, so it is null until the control is
        /// loaded.
        /// </summary>
        private EmployeeSelector personSelector;
        /// <summary>
        /// Filled by the Composite UI container when it builds up this object; used for id
        /// translation and for running the open actions.
        /// </summary>
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }
        #region Constructor
        /// <summary>
        /// The binding ties periodCheckEdit.Checked to the date panel's Enabled property and pushes
        /// changes on every property change, keeping the two in step alongside
        /// PeriodCheckEdit_CheckedChanged.
        /// </summary>
        public MatterDueDiligenceView()
        {
            InitializeComponent();
            periodCheckEdit.DataBindings.Add("Checked", datePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            LoadFilterData();
            // Replaces the designer caption with one built from a shared resource string.
            PersonCheckEdit.Properties.Caption = "Responsible / " + SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";
        }
        #endregion

        #region Preference
        /// <summary>
        /// Load user preference in specific filter
        /// </summary>
        private void LoadSearchPreference()
        {
            // Start time for the debug log line that reports how long loading took.
            long ticksStart = DateTime.Now.Ticks;

            Dictionary<string, object> dictionary = null;

            dictionary = CMS.Ui.Preference.PreferenceController.Instance.ReadPreferences(P_MATTER_DUEDILIGENCE_VIEW_SEARCH + this.Name);

            // set all filter to user's last search item
            try
            {
                foreach (var item in dictionary)
                {
                    // Keys end in "<control>.<property>", so the last two dot-separated segments
                    // are the control name and property, e.g.
                    // "...checkedit.periodCheckEdit.Checked" gives "periodCheckEdit" and
                    // "Checked".
                    string ctrlName = item.Key.Split('.')[item.Key.Split('.').Length - 2];
                    string propertyName = item.Key.Split('.')[item.Key.Split('.').Length - 1];

                    // The date-edit branch searches datePanelControl instead of groupControl1
                    // because the two date editors are children of that panel; the other three
                    // kinds live directly in groupControl1.
                    if (item.Key.Contains(P_CONTROL_CHECKEDIT))
                    {
                        foreach (Control ctrl in groupControl1.Controls)
                        {
                            if (ctrl is DevExpress.XtraEditors.CheckEdit && (ctrl as DevExpress.XtraEditors.CheckEdit).Name == ctrlName && propertyName == P_PROPERTY_CHECKED)
                            {
                                (ctrl as DevExpress.XtraEditors.CheckEdit).Checked = Boolean.Parse(item.Value.ToString());
                                break;
                            }
                        }
                    }
                    else if (item.Key.Contains(P_CONTROL_COMBOBOXEDIT))
                    {
                        foreach (Control ctrl in groupControl1.Controls)
                        {
                            if (ctrl is DevExpress.XtraEditors.ComboBoxEdit && (ctrl as DevExpress.XtraEditors.ComboBoxEdit).Name == ctrlName && propertyName == P_PROPERTY_SELECTEDINDEX)
                            {
                                (ctrl as DevExpress.XtraEditors.ComboBoxEdit).SelectedIndex = int.Parse(item.Value.ToString());
                                break;
                            }
                        }
                    }
                    else if (item.Key.Contains(P_CONTROL_DATEEDIT))
                    {
                        foreach (Control ctrl in datePanelControl.Controls)
                        {
                            if (ctrl is DevExpress.XtraEditors.DateEdit && (ctrl as DevExpress.XtraEditors.DateEdit).Name == ctrlName && propertyName == P_PROPERTY_EDITVALUE)
                            {
                                //Return if Datetime is null
                                if (String.IsNullOrEmpty(item.Value.ToString()))
                                    break;

                                (ctrl as DevExpress.XtraEditors.DateEdit).EditValue = DateTime.Parse(item.Value.ToString());
                                break;
                            }
                        }
                    }
                    else if (item.Key.Contains(P_CONTROL_BUTTONEDIT))
                    {
                        foreach (Control ctrl in groupControl1.Controls)
                        {
                            if (ctrl is DevExpress.XtraEditors.ButtonEdit && (ctrl as DevExpress.XtraEditors.ButtonEdit).Name == ctrlName && propertyName == P_PROPERTY_ID)
                            {
                                // "-1" is the placeholder saved when no employee was selected; any
                                // other value is an employee id to look up and push into the
                                // selector.
                                if (item.Value.ToString() != "-1")
                                {
                                    UpdatePersonByEmployeeID(long.Parse(item.Value.ToString()));
                                    break;
                                }
                                else
                                {
                                    personButtonEdit.Text = "";
                                    personButtonEdit.EditValue = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to load user preferences for " + this.Name, ex);
            }

            CMSLogger.Logger.Debug("Loaded user preferences for " + this.Name + " in " + (new TimeSpan(DateTime.Now.Ticks - ticksStart)).ToString());

            // An empty dictionary means nothing has been saved for this view yet, so the person
            // filter defaults to the logged-on user.
            if (dictionary.Count == 0)
            {
                try
                {
                    // The logged-on user's ID is translated with getC1UserId before the employee
                    // lookup; a missing mapping makes .Value throw, which is caught and logged
                    // below.
                    FormattedEmployee loginEmployee = new FormattedEmployee(personSelector.EntityTranslatorService.Translate<Employee>(personSelector.BusinessCoreService.GetEmployeeByID(getC1UserId(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID))));
                    // Feeding the employee through the selector's commit handler sets the button
                    // edit the same way a user choice would.
                    personSelector.OnEmployeeEditEmployeeCommitted(this, new EventArgs<FormattedEmployee>(loginEmployee));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Warn("Failed to getEmployee from login user" + this.Name, ex);
                }
            }
        }

        /// <summary>
        /// Save user preference in specific filter
        /// </summary>
        private void SaveSearchPreference()
        {
            // Keys compare case-insensitively; every key is built with the same
            // "{prefix}{view}{marker}{control}.{property}" pattern the loader splits.
            Dictionary<string, object> preferenceDictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            long ticksStart = DateTime.Now.Ticks;

            try
            {
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, AMLStatusCheckEdit.Name, P_PROPERTY_CHECKED), AMLStatusCheckEdit.Checked.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_COMBOBOXEDIT, AMLStatusComboBoxEdit.Name, P_PROPERTY_SELECTEDINDEX), AMLStatusComboBoxEdit.SelectedIndex.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, AMLStatusVerCheckEdit.Name, P_PROPERTY_CHECKED), AMLStatusVerCheckEdit.Checked.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_COMBOBOXEDIT, AMLStatusVerComboBoxEdit.Name, P_PROPERTY_SELECTEDINDEX), AMLStatusVerComboBoxEdit.SelectedIndex.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, AMLAssessmentLevelCheckEdit.Name, P_PROPERTY_CHECKED), AMLAssessmentLevelCheckEdit.Checked.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_COMBOBOXEDIT, AMLAssessmentLevelComboBoxEdit.Name, P_PROPERTY_SELECTEDINDEX), AMLAssessmentLevelComboBoxEdit.SelectedIndex.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, AMLAssmtLevelVerCheckEdit.Name, P_PROPERTY_CHECKED), AMLAssmtLevelVerCheckEdit.Checked.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_COMBOBOXEDIT, AMLAssmtLevelVerComboBoxEdit.Name, P_PROPERTY_SELECTEDINDEX), AMLAssmtLevelVerComboBoxEdit.SelectedIndex.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, periodCheckEdit.Name, P_PROPERTY_CHECKED), periodCheckEdit.Checked.ToString());
                // A null date is stored as an empty string, which the loader recognises and skips.
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_DATEEDIT, minDateEdit.Name, P_PROPERTY_EDITVALUE), minDateEdit.EditValue == null ? string.Empty : minDateEdit.EditValue.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_DATEEDIT, maxDateEdit.Name, P_PROPERTY_EDITVALUE), maxDateEdit.EditValue == null ? string.Empty : maxDateEdit.EditValue.ToString());
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_CHECKEDIT, PersonCheckEdit.Name, P_PROPERTY_CHECKED), PersonCheckEdit.Checked.ToString());

                // Stays "-1" when EditValue is not a FormattedEmployee: the member access then
                // throws and the empty catch swallows it.
                String selectedEmployeeID = "-1";
                try
                {
                    selectedEmployeeID = (personButtonEdit.EditValue as FormattedEmployee).EmployeeID.ToString();
                }
                catch { }
                preferenceDictionary.Add(String.Format("{0}{1}{2}{3}.{4}", P_MATTER_DUEDILIGENCE_VIEW_SEARCH, this.Name, P_CONTROL_BUTTONEDIT, personButtonEdit.Name, P_PROPERTY_ID), selectedEmployeeID);

                // save preferences
                CMS.Ui.Preference.PreferenceController.Instance.SavePreferences(preferenceDictionary);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to save Form preferences", ex);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + this.Name + " in " + (new TimeSpan(DateTime.Now.Ticks - ticksStart)).ToString());
        }

        /// <summary>
        /// Resolves an employee id and commits it through the selector; on any failure it unchecks
        /// the person filter, which also disables the button edit through
        /// PersonCheckEdit_CheckedChanged, and clears its value.
        /// </summary>
        private void UpdatePersonByEmployeeID(long employeeID)
        {
            try
            {
                FormattedEmployee employee = new FormattedEmployee(personSelector.EntityTranslatorService.Translate<Employee>(personSelector.BusinessCoreService.GetEmployeeByID(employeeID)));
                personSelector.OnEmployeeEditEmployeeCommitted(this, new EventArgs<FormattedEmployee>(employee));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to load employee for serach field.", ex);

                PersonCheckEdit.Checked = false;
                personButtonEdit.EditValue = null;
            }
        }
        #endregion

        #region grid events
        /// <summary>
        /// Both date-verified columns use custom sort mode; this compares them as dates rather than
        /// as text, so 02/01 sorts after 12/12 of the previous year.
        /// </summary>
        private void GridView1_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName == "StatusVerOn" || e.Column.FieldName == "AssmntLevelVerOn")
            {
                string str1 = Convert.ToString(e.Value1);
                string str2 = Convert.ToString(e.Value2);
                DateTime firstTime;
                DateTime secondTime;
                // If either value is empty or does not parse in the current culture, Handled stays
                // false and the grid falls back to its default ordering for that pair.
                if (!String.IsNullOrEmpty(str1) && !String.IsNullOrEmpty(str2) && DateTime.TryParse(str1, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out firstTime) && DateTime.TryParse(str2, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out secondTime))
                {
                    e.Handled = true;
                    if (firstTime > secondTime)
                    {
                        e.Result = 1;
                    }
                    else if (firstTime < secondTime)
                    {
                        e.Result = -1;
                    }
                    else
                    {
                        // When the cell values are DateTime, their string form drops fractions of
                        // a second, so two times a few milliseconds apart parse as equal; this
                        // compares the original values to break the tie.
                        e.Result = System.Collections.Comparer.Default.Compare(Convert.ToDateTime(e.Value1), Convert.ToDateTime(e.Value2));
                    }
                }
            }
        }
        #endregion

        #region Service
        /// <summary>
        /// Resolved on every access, so each call may reach a session object supplied by the
        /// resolver rather than a cached one.
        /// </summary>
        protected IDueDiligenceMgmtSession DueDiligenceMgmtSession
        {
            get { return SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession; }
        }
        #endregion

        /// <summary>
        /// Fills the outcome and level combos with the Description attribute text of each public
        /// field of the two types; fields without the attribute are skipped. GetCriteria later
        /// sends this text as the filter value.
        /// </summary>
        private void LoadFilterData()
        {
            // Shows the logged-on user's name in the person field before any employee is selected.
            this.personButtonEdit.Text = CMS.Ui.Util.Authentication.Instance.LoggedOnUser.FriendlyName;
            //AMLStatusComboBoxEdit
            AMLStatusComboBoxEdit.Properties.Items.Clear();
            AMLStatusComboBoxEdit.Properties.Items.AddRange(typeof(DueDiligence.Jalravel.Interface.DataTypes.TCDDOutcome).GetFields().Select(f => (DescriptionAttribute)f.GetCustomAttribute(typeof(DescriptionAttribute))).Where(a => a != null).Select(a => a.Description).ToList());
            //AMLAssessmentLevelComboBoxEdit
            AMLAssessmentLevelComboBoxEdit.Properties.Items.Clear();
            AMLAssessmentLevelComboBoxEdit.Properties.Items.AddRange(typeof(DueDiligence.Jalravel.Interface.DataTypes.TCDDLevel).GetFields().Select(f => (DescriptionAttribute)f.GetCustomAttribute(typeof(DescriptionAttribute))).Where(a => a != null).Select(a => a.Description).ToList());
        }

        /// <summary>
        /// Order matters: the selector must exist and be in the parent WorkItem before
        /// LoadSearchPreference uses it, and the first search runs only after the filters are
        /// restored.
        /// </summary>
        private void MatterDueDiligenceView_Load(object sender, EventArgs e)
        {
            personSelector = new EmployeeSelector(personButtonEdit);
            ((BaseView)this.Parent).WorkItem.Items.Add(personSelector);
            LoadSearchPreference();
            Reload();
        }

        private void mainGrid_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The user filter applies only when the person box is checked and an employee is chosen;
        /// otherwise, or when the id translation fails, -1 is passed, the same value used for no
        /// user filter.
        /// </summary>
        private void Reload()
        {
            if (PersonCheckEdit.Checked && personButtonEdit.EditValue != null)
            {
                try
                {
                    var docUserId = getDocUserId((personButtonEdit.EditValue as FormattedEmployee).EmployeeID);
                    listBindingSource.DataSource = DueDiligenceMgmtSession.GetCaseAMLInfoListByUserID(docUserId, GetCriteria());
                }
                catch
                {
                    listBindingSource.DataSource = DueDiligenceMgmtSession.GetCaseAMLInfoListByUserID(-1, GetCriteria());
                }
            }
            else
            {
                listBindingSource.DataSource = DueDiligenceMgmtSession.GetCaseAMLInfoListByUserID(-1, GetCriteria());
            }
        }

        /// <summary>
        /// Translates an employee id into the other system's id; .Value throws when no mapping
        /// exists, which Reload catches.
        /// </summary>
        private int getDocUserId(long c1UserId)
        {
            return IntegrationService.GetJalravelID("Employee", c1UserId).Value;
        }

        private long getC1UserId(int docUserId)
        {
            return IntegrationService.GetEvlaLinID("Employee", docUserId).Value;
        }

        /// <summary>
        /// Each criteria field stays null when its check box is off or its combo has no value.
        /// </summary>
        private MatterDueDiligenceCriteria GetCriteria()
        {
            MatterDueDiligenceCriteria matterDueDiligenceCriteria = new MatterDueDiligenceCriteria();
            // The dates come straight from the editors, so an enabled period with an empty editor
            // still sends null for that bound.
            matterDueDiligenceCriteria.startDate = periodCheckEdit.Checked ? (DateTime?)minDateEdit.EditValue : null;
            matterDueDiligenceCriteria.endDate = periodCheckEdit.Checked ? (DateTime?)maxDateEdit.EditValue : null;

            matterDueDiligenceCriteria.AMLStatus = AMLStatusCheckEdit.Checked ? AMLStatusComboBoxEdit.EditValue == null ? null : AMLStatusComboBoxEdit.EditValue.ToString() : null;
            // The verified combos hold "Verified" at index 0 and "Not Verified" at index 1, so
            // index 0 maps to true and 1 to false.
            matterDueDiligenceCriteria.AMLStatusVerified = AMLStatusVerCheckEdit.Checked ? (AMLStatusVerComboBoxEdit.EditValue == null ? null : AMLStatusVerComboBoxEdit.SelectedIndex == 0 ? true : false) : null;

            matterDueDiligenceCriteria.AMLAssessmentLevel = AMLAssessmentLevelCheckEdit.Checked ? AMLAssessmentLevelComboBoxEdit.EditValue == null ? null : AMLAssessmentLevelComboBoxEdit.EditValue.ToString() : null;
            matterDueDiligenceCriteria.AMLAssmtLevelVer = AMLAssmtLevelVerCheckEdit.Checked ? (AMLAssmtLevelVerComboBoxEdit.EditValue == null ? null : AMLAssmtLevelVerComboBoxEdit.SelectedIndex == 0 ? true : false) : null;
            return matterDueDiligenceCriteria;
        }

        private void searchDropDownButton_Click(object sender, EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Disabling a combo also clears it, so an unchecked filter carries no stale value into
        /// later searches or saved preferences.
        /// </summary>
        private void AMLStatusCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            AMLStatusComboBoxEdit.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!AMLStatusComboBoxEdit.Enabled)
            {
                this.AMLStatusComboBoxEdit.EditValue = null;
            }
        }

        private void AMLStatusVerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            AMLStatusVerComboBoxEdit.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!AMLStatusVerComboBoxEdit.Enabled)
            {
                this.AMLStatusVerComboBoxEdit.EditValue = null;
            }
        }

        private void AMLAssessmentLevelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            AMLAssessmentLevelComboBoxEdit.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!AMLAssessmentLevelComboBoxEdit.Enabled)
            {
                this.AMLAssessmentLevelComboBoxEdit.EditValue = null;
            }
        }

        private void AMLAssmtLevelVerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            AMLAssmtLevelVerComboBoxEdit.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!AMLAssmtLevelVerComboBoxEdit.Enabled)
            {
                this.AMLAssmtLevelVerComboBoxEdit.EditValue = null;
            }
        }

        /// <summary>
        /// Clearing both dates when the period is switched off means the panel reopens empty and
        /// the saved preference stores empty strings.
        /// </summary>
        private void PeriodCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            datePanelControl.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!datePanelControl.Enabled)
            {
                this.minDateEdit.EditValue = null;
                this.maxDateEdit.EditValue = null;
            }
        }

        private void PersonCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            personButtonEdit.Enabled = (sender as DevExpress.XtraEditors.CheckEdit).Checked;
            if (!personButtonEdit.Enabled)
            {
                this.personButtonEdit.EditValue = null;
            }
        }

        /// <summary>
        /// The hit test uses the current mouse position converted to grid coordinates, so only
        /// double-clicks on a data row open anything.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            Point p = this.mainGrid.PointToClient(Control.MousePosition);
            GridHitInfo info = gridView1.CalcHitInfo(p);
            if (info.InRow)
            {
                CaseAMLInfoListItem Case = (CaseAMLInfoListItem)this.gridView1.GetRow(info.RowHandle);
                if (Case != null)
                {
                    // The grid's CaseID is translated to the other system's matter id; when no
                    // mapping exists nothing is opened.
                    long? kid = IntegrationService.GetEvlaLinID("Matter", Case.CaseID);
                    if (kid.HasValue)
                    {
                        ActionCatalog.Execute("O:BusinessCore.EditMatter", ((BaseView)this.Parent).WorkItem, this, kid.Value);
                    }
                }
            }
        }

        private void OpenMatterBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs only when exactly one row is selected and acts on the focused row.
            if (gridView1.SelectedRowsCount == 1)
            {
                CaseAMLInfoListItem Case = (CaseAMLInfoListItem)this.gridView1.GetRow(gridView1.FocusedRowHandle);
                if (Case != null)
                {
                    long? kid = IntegrationService.GetEvlaLinID("Matter", Case.CaseID);
                    if (kid.HasValue)
                    {
                        ActionCatalog.Execute("O:BusinessCore.EditMatter", ((BaseView)this.Parent).WorkItem, this, kid.Value);
                    }
                }
            }
        }

        private void OpenClientBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (gridView1.SelectedRowsCount == 1)
            {
                CaseAMLInfoListItem Case = (CaseAMLInfoListItem)this.gridView1.GetRow(gridView1.FocusedRowHandle);
                if (Case != null)
                {
                    long? kid = IntegrationService.GetEvlaLinID("Client", Case.ClientID);
                    if (kid.HasValue)
                    {
                        ActionCatalog.Execute("O:BusinessCore.EditClient", ((BaseView)this.Parent).WorkItem, this, kid.Value);
                    }
                }
            }
        }

        /// <summary>
        /// On right-click, both document lookups run for the row under the cursor before the menu
        /// appears, so each right-click makes two session calls; off-row clicks yield no row and
        /// show no menu.
        /// </summary>
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point p = this.mainGrid.PointToClient(Control.MousePosition);
                GridHitInfo info = gridView1.CalcHitInfo(p);

                CaseAMLInfoListItem Case = (CaseAMLInfoListItem)this.gridView1.GetRow(info.RowHandle);
                if (Case != null)
                {
                    _MRADocID = GetMRADocID(Case.CaseID);
                    _CRADocID = GetCRADocID(Case.ClientID);

                    // The View Doc items are enabled only for ids above -1, the value the lookups
                    // return when no info record exists.
                    ViewMRADocBarButtonItem.Enabled = _MRADocID > -1 ? true : false;
                    ViewCRADocBarButtonItem.Enabled = _CRADocID > -1 ? true : false;

                    this.mainPopupMenu.ShowPopup(this.mainGrid.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Returns -1 when the session has no AML info for the case, otherwise that record's
        /// MRADocId.
        /// </summary>
        private int GetMRADocID(int caseID)
        {
            var CaseRA = DueDiligenceMgmtSession.GetCaseAMLInfo(caseID);
            if (CaseRA == null)
                return -1;
            else
                return CaseRA.MRADocId;
        }

        private int GetCRADocID(int clientID)
        {
            var CaseRA = DueDiligenceMgmtSession.GetClientAMLInfo(clientID);
            if (CaseRA == null)
                return -1;
            else
                return CaseRA.CRADocId;
        }

        /// <summary>
        /// Passes the progress window and a single-document list in a two-item array; the worker
        /// receives them in that order. The worker thread is set to a single-threaded apartment
        /// before it starts, and ShowDialog blocks this thread until the progress window closes.
        /// </summary>
        private void OpenAttachmentDocument(int docId)
        {
            if (docId == -1) return;
            try
            {
                // Show hourglass & progress window
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CMS.Ui.Dialog.Progress.ProgressWindow progress = new CMS.Ui.Dialog.Progress.ProgressWindow();
                progress.Text = "Opening";

                object[] parameterVariants = new object[2];
                parameterVariants[0] = progress;
                parameterVariants[1] = new List<IDocumentInfo>() { DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId) };

                Thread oThread = new Thread(new ParameterizedThreadStart(CMS.Ui.Archive.ExplorerDocumentAction.Instance.OpenDocuments));
                oThread.SetApartmentState(ApartmentState.STA);
                oThread.Start(parameterVariants);
                progress.ShowDialog();
            }
            catch (Exception ex)
            {
                // This catch covers only fetching the document and starting the thread; exceptions
                // raised inside the worker thread do not reach it.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Failed to open the document(s).", CMS.Business.Domain.DomainManager.Instance.Domain + " - Open Document", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses the id stored by the last right-click, so it opens the document of the row that was
        /// under the cursor when the menu opened.
        /// </summary>
        private void ViewMRADocBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_MRADocID > -1)
                OpenAttachmentDocument(_MRADocID);
        }

        private void ViewCRADocBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_CRADocID > -1)
                OpenAttachmentDocument(_CRADocID);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private BindingSource listBindingSource;
        private DevExpress.XtraGrid.GridControl mainGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colCaseID;
        private DevExpress.XtraGrid.Columns.GridColumn colCaseName;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colAssesementLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colLevel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ComboBoxEdit AMLStatusComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit AMLAssmtLevelVerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit AMLAssessmentLevelCheckEdit;
        private DevExpress.XtraEditors.CheckEdit AMLStatusVerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit AMLStatusCheckEdit;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit personButtonEdit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.DropDownButton searchDropDownButton;
        private DevExpress.XtraEditors.ComboBoxEdit AMLStatusVerComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit AMLAssessmentLevelComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit AMLAssmtLevelVerComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit PersonCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusVer;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusVerBy;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusVerOn;
        private DevExpress.XtraGrid.Columns.GridColumn colAssmntLevelVer;
        private DevExpress.XtraGrid.Columns.GridColumn colAssmntLevelVerBy;
        private DevExpress.XtraGrid.Columns.GridColumn colAssmntLevelVerOn;
        private DevExpress.XtraBars.PopupMenu mainPopupMenu;
        private DevExpress.XtraBars.BarButtonItem OpenMatterBarButtonItem;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem OpenClientBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ViewMRADocBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ViewCRADocBarButtonItem;

        /// <summary>
        /// Writes the current filter state to preferences before releasing components, so the next
        /// load restores it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //---------------------------------------------------
            // Save Search Preference
            //---------------------------------------------------
            SaveSearchPreference();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid binds to listBindingSource typed as CaseAMLInfoListItem, the
        /// two "Verified On" columns use custom sort mode to route through
        /// GridView1_CustomColumnSort, PersonCheckEdit starts checked, and the filter combos and
        /// date panel start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterDueDiligenceView));
            listBindingSource = new BindingSource(components);
            mainGrid = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            colCaseID = new DevExpress.XtraGrid.Columns.GridColumn();
            colCaseName = new DevExpress.XtraGrid.Columns.GridColumn();
            colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            colAssesementLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            colLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusVer = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusVerBy = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatusVerOn = new DevExpress.XtraGrid.Columns.GridColumn();
            colAssmntLevelVer = new DevExpress.XtraGrid.Columns.GridColumn();
            colAssmntLevelVerBy = new DevExpress.XtraGrid.Columns.GridColumn();
            colAssmntLevelVerOn = new DevExpress.XtraGrid.Columns.GridColumn();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            PersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            AMLStatusComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            AMLAssmtLevelVerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            AMLAssessmentLevelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            AMLStatusVerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            AMLStatusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            datePanelControl = new DevExpress.XtraEditors.PanelControl();
            minDateEdit = new DevExpress.XtraEditors.DateEdit();
            maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            personButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            AMLStatusVerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            AMLAssessmentLevelComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            AMLAssmtLevelVerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            tableLayoutPanel1 = new TableLayoutPanel();
            searchDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            mainPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
            OpenMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            OpenClientBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ViewMRADocBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ViewCRADocBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((ISupportInitialize)listBindingSource).BeginInit();
            ((ISupportInitialize)mainGrid).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)PersonCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLStatusComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLAssmtLevelVerCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLAssessmentLevelCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLStatusVerCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLStatusCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)datePanelControl).BeginInit();
            datePanelControl.SuspendLayout();
            ((ISupportInitialize)minDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)minDateEdit.Properties).BeginInit();
            ((ISupportInitialize)maxDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)maxDateEdit.Properties).BeginInit();
            ((ISupportInitialize)periodCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)personButtonEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLStatusVerComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLAssessmentLevelComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)AMLAssmtLevelVerComboBoxEdit.Properties).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)mainPopupMenu).BeginInit();
            ((ISupportInitialize)barManager1).BeginInit();
            SuspendLayout();
            // 
            // listBindingSource
            // 
            listBindingSource.DataSource = typeof(CaseAMLInfoListItem);
            // 
            // mainGrid
            // 
            mainGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainGrid.DataSource = listBindingSource;
            mainGrid.EmbeddedNavigator.Buttons.Append.Enabled = false;
            mainGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            mainGrid.EmbeddedNavigator.Buttons.CancelEdit.Enabled = false;
            mainGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            mainGrid.EmbeddedNavigator.Buttons.Edit.Enabled = false;
            mainGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            mainGrid.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            mainGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            mainGrid.EmbeddedNavigator.Buttons.Remove.Enabled = false;
            mainGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            mainGrid.Location = new Point(0, 150);
            mainGrid.MainView = gridView1;
            mainGrid.Name = "mainGrid";
            mainGrid.Size = new Size(1072, 292);
            mainGrid.TabIndex = 0;
            mainGrid.UseEmbeddedNavigator = true;
            mainGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            mainGrid.Click += mainGrid_Click;
            // 
            // gridView1
            // 
            gridView1.Appearance.GroupPanel.BackColor = Color.Silver;
            gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
            gridView1.Appearance.HeaderPanel.BackColor = Color.FromArgb(224, 224, 224);
            gridView1.Appearance.HeaderPanel.Options.UseBackColor = true;
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colCaseID, colCaseName, colClientName, colStatus, colAssesementLevel, colLevel, colStatusVer, colStatusVerBy, colStatusVerOn, colAssmntLevelVer, colAssmntLevelVerBy, colAssmntLevelVerOn });
            gridView1.GridControl = mainGrid;
            gridView1.Name = "gridView1";
            gridView1.MouseDown += gridView1_MouseDown;
            gridView1.DoubleClick += gridView1_DoubleClick;
            gridView1.CustomColumnSort += GridView1_CustomColumnSort;
            // 
            // colCaseID
            // 
            colCaseID.FieldName = "CaseID";
            colCaseID.Name = "colCaseID";
            // 
            // colCaseName
            // 
            colCaseName.Caption = "Matter";
            colCaseName.FieldName = "CaseName";
            colCaseName.Name = "colCaseName";
            colCaseName.OptionsColumn.AllowEdit = false;
            colCaseName.OptionsColumn.ReadOnly = true;
            colCaseName.Visible = true;
            colCaseName.VisibleIndex = 0;
            // 
            // colClientName
            // 
            colClientName.Caption = "Client";
            colClientName.FieldName = "ClientName";
            colClientName.Name = "colClientName";
            colClientName.OptionsColumn.AllowEdit = false;
            colClientName.OptionsColumn.ReadOnly = true;
            colClientName.Visible = true;
            colClientName.VisibleIndex = 1;
            // 
            // colStatus
            // 
            colStatus.Caption = "CDD Outcome";
            colStatus.FieldName = "Status";
            colStatus.Name = "colStatus";
            colStatus.OptionsColumn.AllowEdit = false;
            colStatus.OptionsColumn.ReadOnly = true;
            colStatus.Visible = true;
            colStatus.VisibleIndex = 2;
            // 
            // colAssesementLevel
            // 
            colAssesementLevel.Caption = "CDD Level";
            colAssesementLevel.FieldName = "AssesementLevel";
            colAssesementLevel.Name = "colAssesementLevel";
            colAssesementLevel.OptionsColumn.AllowEdit = false;
            colAssesementLevel.OptionsColumn.ReadOnly = true;
            colAssesementLevel.Visible = true;
            colAssesementLevel.VisibleIndex = 3;
            // 
            // colLevel
            // 
            colLevel.Caption = "Matter Risk Assessment";
            colLevel.FieldName = "Level";
            colLevel.Name = "colLevel";
            colLevel.OptionsColumn.AllowEdit = false;
            colLevel.OptionsColumn.ReadOnly = true;
            colLevel.Visible = true;
            colLevel.VisibleIndex = 4;
            // 
            // colStatusVer
            // 
            colStatusVer.Caption = "CDD Outcome Verified";
            colStatusVer.FieldName = "StatusVer";
            colStatusVer.Name = "colStatusVer";
            colStatusVer.OptionsColumn.AllowEdit = false;
            colStatusVer.Visible = true;
            colStatusVer.VisibleIndex = 5;
            // 
            // colStatusVerBy
            // 
            colStatusVerBy.Caption = "CDD Outcome Verified By";
            colStatusVerBy.FieldName = "StatusVerBy";
            colStatusVerBy.Name = "colStatusVerBy";
            colStatusVerBy.OptionsColumn.AllowEdit = false;
            colStatusVerBy.OptionsColumn.ReadOnly = true;
            colStatusVerBy.Visible = true;
            colStatusVerBy.VisibleIndex = 6;
            // 
            // colStatusVerOn
            // 
            colStatusVerOn.Caption = "CDD Outcome Verified On";
            colStatusVerOn.FieldName = "StatusVerOn";
            colStatusVerOn.Name = "colStatusVerOn";
            colStatusVerOn.OptionsColumn.AllowEdit = false;
            colStatusVerOn.OptionsColumn.ReadOnly = true;
            colStatusVerOn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colStatusVerOn.Visible = true;
            colStatusVerOn.VisibleIndex = 7;
            // 
            // colAssmntLevelVer
            // 
            colAssmntLevelVer.Caption = "CDD Level Verified";
            colAssmntLevelVer.FieldName = "AssmntLevelVer";
            colAssmntLevelVer.Name = "colAssmntLevelVer";
            colAssmntLevelVer.OptionsColumn.AllowEdit = false;
            colAssmntLevelVer.OptionsColumn.ReadOnly = true;
            colAssmntLevelVer.Visible = true;
            colAssmntLevelVer.VisibleIndex = 8;
            // 
            // colAssmntLevelVerBy
            // 
            colAssmntLevelVerBy.Caption = "CDD Level Verified By";
            colAssmntLevelVerBy.FieldName = "AssmntLevelVerBy";
            colAssmntLevelVerBy.Name = "colAssmntLevelVerBy";
            colAssmntLevelVerBy.OptionsColumn.AllowEdit = false;
            colAssmntLevelVerBy.OptionsColumn.ReadOnly = true;
            colAssmntLevelVerBy.Visible = true;
            colAssmntLevelVerBy.VisibleIndex = 9;
            // 
            // colAssmntLevelVerOn
            // 
            colAssmntLevelVerOn.Caption = "CDD Level Verified On";
            colAssmntLevelVerOn.FieldName = "AssmntLevelVerOn";
            colAssmntLevelVerOn.Name = "colAssmntLevelVerOn";
            colAssmntLevelVerOn.OptionsColumn.AllowEdit = false;
            colAssmntLevelVerOn.OptionsColumn.ReadOnly = true;
            colAssmntLevelVerOn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            colAssmntLevelVerOn.Visible = true;
            colAssmntLevelVerOn.VisibleIndex = 10;
            // 
            // groupControl1
            // 
            groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupControl1.AppearanceCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.Controls.Add(PersonCheckEdit);
            groupControl1.Controls.Add(AMLStatusComboBoxEdit);
            groupControl1.Controls.Add(AMLAssmtLevelVerCheckEdit);
            groupControl1.Controls.Add(AMLAssessmentLevelCheckEdit);
            groupControl1.Controls.Add(AMLStatusVerCheckEdit);
            groupControl1.Controls.Add(AMLStatusCheckEdit);
            groupControl1.Controls.Add(datePanelControl);
            groupControl1.Controls.Add(periodCheckEdit);
            groupControl1.Controls.Add(personButtonEdit);
            groupControl1.Controls.Add(AMLStatusVerComboBoxEdit);
            groupControl1.Controls.Add(AMLAssessmentLevelComboBoxEdit);
            groupControl1.Controls.Add(AMLAssmtLevelVerComboBoxEdit);
            groupControl1.Location = new Point(3, 3);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(1066, 107);
            groupControl1.TabIndex = 57;
            groupControl1.Text = "Filter";
            // 
            // PersonCheckEdit
            // 
            PersonCheckEdit.EditValue = true;
            PersonCheckEdit.Location = new Point(8, 27);
            PersonCheckEdit.Name = "PersonCheckEdit";
            PersonCheckEdit.Properties.Caption = "Responsible / Acting Person:";
            PersonCheckEdit.Size = new Size(158, 19);
            PersonCheckEdit.TabIndex = 69;
            PersonCheckEdit.CheckedChanged += PersonCheckEdit_CheckedChanged;
            // 
            // AMLStatusComboBoxEdit
            // 
            AMLStatusComboBoxEdit.Enabled = false;
            AMLStatusComboBoxEdit.Location = new Point(172, 51);
            AMLStatusComboBoxEdit.Name = "AMLStatusComboBoxEdit";
            AMLStatusComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            AMLStatusComboBoxEdit.Properties.NullText = "[All CDD Outcomes]";
            AMLStatusComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            AMLStatusComboBoxEdit.Size = new Size(180, 20);
            AMLStatusComboBoxEdit.TabIndex = 68;
            // 
            // AMLAssmtLevelVerCheckEdit
            // 
            AMLAssmtLevelVerCheckEdit.Location = new Point(367, 77);
            AMLAssmtLevelVerCheckEdit.Name = "AMLAssmtLevelVerCheckEdit";
            AMLAssmtLevelVerCheckEdit.Properties.Caption = "CDD Level Verified:";
            AMLAssmtLevelVerCheckEdit.Size = new Size(158, 19);
            AMLAssmtLevelVerCheckEdit.TabIndex = 66;
            AMLAssmtLevelVerCheckEdit.CheckedChanged += AMLAssmtLevelVerCheckEdit_CheckedChanged;
            // 
            // AMLAssessmentLevelCheckEdit
            // 
            AMLAssessmentLevelCheckEdit.Location = new Point(367, 51);
            AMLAssessmentLevelCheckEdit.Name = "AMLAssessmentLevelCheckEdit";
            AMLAssessmentLevelCheckEdit.Properties.Caption = "CDD Level:";
            AMLAssessmentLevelCheckEdit.Size = new Size(158, 19);
            AMLAssessmentLevelCheckEdit.TabIndex = 64;
            AMLAssessmentLevelCheckEdit.CheckedChanged += AMLAssessmentLevelCheckEdit_CheckedChanged;
            // 
            // AMLStatusVerCheckEdit
            // 
            AMLStatusVerCheckEdit.Location = new Point(8, 77);
            AMLStatusVerCheckEdit.Name = "AMLStatusVerCheckEdit";
            AMLStatusVerCheckEdit.Properties.Caption = "CDD Outcome Verified:";
            AMLStatusVerCheckEdit.Size = new Size(158, 19);
            AMLStatusVerCheckEdit.TabIndex = 62;
            AMLStatusVerCheckEdit.CheckedChanged += AMLStatusVerCheckEdit_CheckedChanged;
            // 
            // AMLStatusCheckEdit
            // 
            AMLStatusCheckEdit.Location = new Point(8, 51);
            AMLStatusCheckEdit.Name = "AMLStatusCheckEdit";
            AMLStatusCheckEdit.Properties.Caption = "CDD Outcome:";
            AMLStatusCheckEdit.Size = new Size(158, 19);
            AMLStatusCheckEdit.TabIndex = 61;
            AMLStatusCheckEdit.CheckedChanged += AMLStatusCheckEdit_CheckedChanged;
            // 
            // datePanelControl
            // 
            datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            datePanelControl.Controls.Add(minDateEdit);
            datePanelControl.Controls.Add(maxDateEdit);
            datePanelControl.Enabled = false;
            datePanelControl.Location = new Point(546, 26);
            datePanelControl.Name = "datePanelControl";
            datePanelControl.Size = new Size(180, 20);
            datePanelControl.TabIndex = 60;
            // 
            // minDateEdit
            // 
            minDateEdit.EditValue = null;
            minDateEdit.Location = new Point(0, 0);
            minDateEdit.Name = "minDateEdit";
            minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            minDateEdit.Properties.NullText = "[Anytime]";
            minDateEdit.Size = new Size(87, 20);
            minDateEdit.TabIndex = 12;
            // 
            // maxDateEdit
            // 
            maxDateEdit.EditValue = null;
            maxDateEdit.Location = new Point(93, 0);
            maxDateEdit.Name = "maxDateEdit";
            maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            maxDateEdit.Properties.NullText = "[Anytime]";
            maxDateEdit.Size = new Size(87, 20);
            maxDateEdit.TabIndex = 12;
            // 
            // periodCheckEdit
            // 
            periodCheckEdit.Location = new Point(367, 26);
            periodCheckEdit.Name = "periodCheckEdit";
            periodCheckEdit.Properties.Caption = "Opened Between:";
            periodCheckEdit.Size = new Size(158, 19);
            periodCheckEdit.TabIndex = 59;
            periodCheckEdit.CheckedChanged += PeriodCheckEdit_CheckedChanged;
            // 
            // personButtonEdit
            // 
            personButtonEdit.Location = new Point(172, 26);
            personButtonEdit.Name = "personButtonEdit";
            personButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            personButtonEdit.Properties.NullText = "[All]";
            personButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            personButtonEdit.Size = new Size(180, 20);
            personButtonEdit.TabIndex = 57;
            // 
            // AMLStatusVerComboBoxEdit
            // 
            AMLStatusVerComboBoxEdit.Enabled = false;
            AMLStatusVerComboBoxEdit.Location = new Point(172, 77);
            AMLStatusVerComboBoxEdit.Name = "AMLStatusVerComboBoxEdit";
            AMLStatusVerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            AMLStatusVerComboBoxEdit.Properties.Items.AddRange(new object[] { "Verified", "Not Verified" });
            AMLStatusVerComboBoxEdit.Properties.NullText = "[All]";
            AMLStatusVerComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            AMLStatusVerComboBoxEdit.Size = new Size(180, 20);
            AMLStatusVerComboBoxEdit.TabIndex = 63;
            // 
            // AMLAssessmentLevelComboBoxEdit
            // 
            AMLAssessmentLevelComboBoxEdit.Enabled = false;
            AMLAssessmentLevelComboBoxEdit.Location = new Point(546, 50);
            AMLAssessmentLevelComboBoxEdit.Name = "AMLAssessmentLevelComboBoxEdit";
            AMLAssessmentLevelComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            AMLAssessmentLevelComboBoxEdit.Properties.NullText = "[All CDD Level]";
            AMLAssessmentLevelComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            AMLAssessmentLevelComboBoxEdit.Size = new Size(180, 20);
            AMLAssessmentLevelComboBoxEdit.TabIndex = 65;
            // 
            // AMLAssmtLevelVerComboBoxEdit
            // 
            AMLAssmtLevelVerComboBoxEdit.Enabled = false;
            AMLAssmtLevelVerComboBoxEdit.Location = new Point(546, 76);
            AMLAssmtLevelVerComboBoxEdit.Name = "AMLAssmtLevelVerComboBoxEdit";
            AMLAssmtLevelVerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            AMLAssmtLevelVerComboBoxEdit.Properties.Items.AddRange(new object[] { "Verified", "Not Verified" });
            AMLAssmtLevelVerComboBoxEdit.Properties.NullText = "[All]";
            AMLAssmtLevelVerComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            AMLAssmtLevelVerComboBoxEdit.Size = new Size(180, 20);
            AMLAssmtLevelVerComboBoxEdit.TabIndex = 67;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            tableLayoutPanel1.Controls.Add(searchDropDownButton, 1, 0);
            tableLayoutPanel1.Location = new Point(3, 116);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(1066, 28);
            tableLayoutPanel1.TabIndex = 58;
            // 
            // searchDropDownButton
            // 
            searchDropDownButton.ActAsDropDown = false;
            searchDropDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            searchDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            searchDropDownButton.ImageOptions.Image = (Image)resources.GetObject("searchDropDownButton.ImageOptions.Image");
            searchDropDownButton.Location = new Point(979, 3);
            searchDropDownButton.Name = "searchDropDownButton";
            searchDropDownButton.Size = new Size(84, 22);
            searchDropDownButton.TabIndex = 0;
            searchDropDownButton.Text = "Search";
            searchDropDownButton.Click += searchDropDownButton_Click;
            // 
            // mainPopupMenu
            // 
            mainPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(OpenMatterBarButtonItem), new DevExpress.XtraBars.LinkPersistInfo(OpenClientBarButtonItem), new DevExpress.XtraBars.LinkPersistInfo(ViewMRADocBarButtonItem), new DevExpress.XtraBars.LinkPersistInfo(ViewCRADocBarButtonItem) });
            mainPopupMenu.Manager = barManager1;
            mainPopupMenu.Name = "mainPopupMenu";
            // 
            // OpenMatterBarButtonItem
            // 
            OpenMatterBarButtonItem.Caption = "Open Matter";
            OpenMatterBarButtonItem.Id = 0;
            OpenMatterBarButtonItem.ImageOptions.Image = CMS.DueDiligence.Ui.Properties.Resources.matter_24x24;
            OpenMatterBarButtonItem.Name = "OpenMatterBarButtonItem";
            OpenMatterBarButtonItem.ItemClick += OpenMatterBarButtonItem_ItemClick;
            // 
            // OpenClientBarButtonItem
            // 
            OpenClientBarButtonItem.Caption = "Open Client";
            OpenClientBarButtonItem.Id = 1;
            OpenClientBarButtonItem.ImageOptions.Image = CMS.DueDiligence.Ui.Properties.Resources.client_24x24;
            OpenClientBarButtonItem.Name = "OpenClientBarButtonItem";
            OpenClientBarButtonItem.ItemClick += OpenClientBarButtonItem_ItemClick;
            // 
            // ViewMRADocBarButtonItem
            // 
            ViewMRADocBarButtonItem.Caption = "View MRA Doc";
            ViewMRADocBarButtonItem.Id = 2;
            ViewMRADocBarButtonItem.ImageOptions.Image = CMS.DueDiligence.Ui.Properties.Resources.document_24x24;
            ViewMRADocBarButtonItem.Name = "ViewMRADocBarButtonItem";
            ViewMRADocBarButtonItem.ItemClick += ViewMRADocBarButtonItem_ItemClick;
            // 
            // ViewCRADocBarButtonItem
            // 
            ViewCRADocBarButtonItem.Caption = "View CRA Doc";
            ViewCRADocBarButtonItem.Id = 3;
            ViewCRADocBarButtonItem.ImageOptions.Image = CMS.DueDiligence.Ui.Properties.Resources.document_24x24;
            ViewCRADocBarButtonItem.Name = "ViewCRADocBarButtonItem";
            ViewCRADocBarButtonItem.ItemClick += ViewCRADocBarButtonItem_ItemClick;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { OpenMatterBarButtonItem, OpenClientBarButtonItem, ViewMRADocBarButtonItem, ViewCRADocBarButtonItem });
            barManager1.MaxItemId = 4;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new Size(1072, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 442);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new Size(1072, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new Size(0, 442);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(1072, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new Size(0, 442);
            // 
            // MatterDueDiligenceView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Controls.Add(groupControl1);
            Controls.Add(mainGrid);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "MatterDueDiligenceView";
            Size = new Size(1072, 442);
            Load += MatterDueDiligenceView_Load;
            ((ISupportInitialize)listBindingSource).EndInit();
            ((ISupportInitialize)mainGrid).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((ISupportInitialize)PersonCheckEdit.Properties).EndInit();
            ((ISupportInitialize)AMLStatusComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)AMLAssmtLevelVerCheckEdit.Properties).EndInit();
            ((ISupportInitialize)AMLAssessmentLevelCheckEdit.Properties).EndInit();
            ((ISupportInitialize)AMLStatusVerCheckEdit.Properties).EndInit();
            ((ISupportInitialize)AMLStatusCheckEdit.Properties).EndInit();
            ((ISupportInitialize)datePanelControl).EndInit();
            datePanelControl.ResumeLayout(false);
            ((ISupportInitialize)minDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)minDateEdit.Properties).EndInit();
            ((ISupportInitialize)maxDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)maxDateEdit.Properties).EndInit();
            ((ISupportInitialize)periodCheckEdit.Properties).EndInit();
            ((ISupportInitialize)personButtonEdit.Properties).EndInit();
            ((ISupportInitialize)AMLStatusVerComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)AMLAssessmentLevelComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)AMLAssmtLevelVerComboBoxEdit.Properties).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)mainPopupMenu).EndInit();
            ((ISupportInitialize)barManager1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
