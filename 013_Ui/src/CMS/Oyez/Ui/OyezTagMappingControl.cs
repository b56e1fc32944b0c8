/*
 * Shows and edits, for one matter type at a time, a two-column mapping between form tag names and
 * PE tag names. The constructor builds a DevExpress grid inside panel1 and fills the matter type
 * list; selecting an item loads that type's mappings from the session into a BindingList, which
 * becomes the grid's data source. Save and the Extract Tags handler both read that same
 * BindingList back from the grid, so it must have been set by a selection first. Extracting tags
 * opens each chosen form through COM automation, collects its labels page by page, and appends any
 * that are not yet mapped as rows with an empty PE tag.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Oyez.Shared;
using CMS.Shared;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using OyezFrms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Aspose.Cells;

namespace CMS.Oyez.Ui
{
    public partial class OyezTagMappingControl : UserControl
    {
        [field: NonSerialized]
        public event EventHandler Dirty;

        /// <summary>
        /// The grid and its view are built in code rather than in the designer and are added to
        /// panel1, which the designer only sizes.
        /// </summary>
        GridControl control = null;
        GridView view = null;

        IOyezFormsMgmtSession oyezFormsSession = null;

        public OyezTagMappingControl(IOyezFormsMgmtSession oyezFormsMgmtSession)
        {
            InitializeComponent();

            oyezFormsSession = oyezFormsMgmtSession;

            // Create the grid control
            control = new GridControl();
            view = new GridView();
            control.Dock = DockStyle.Fill;
            control.MainView = view;
            control.Name = "control";
            control.Size = new Size(575, 377);
            control.TabIndex = 0;

            control.ViewCollection.AddRange(new BaseView[] { view });
            view.GridControl = control;
            view.OptionsView.ShowGroupPanel = false;
            view.Name = "view";

            // Create Oyez Forms Tag column
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit oyezFormsTagEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            oyezFormsTagEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            control.RepositoryItems.Add(oyezFormsTagEdit);
            // The field names passed to AddField must match the TagMapDetail property names so
            // that the grid binds its cells to them.
            GridColumn colOyezFormsTag = view.Columns.AddField("OyezFormsTag");
            colOyezFormsTag.Visible = true;
            colOyezFormsTag.ColumnEdit = oyezFormsTagEdit;
            colOyezFormsTag.UnboundType = UnboundColumnType.String;

            panel1.Controls.Add(control);

            // Create PE Tag Column
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit peTagEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            peTagEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            control.RepositoryItems.Add(peTagEdit);
            GridColumn colPeTag = view.Columns.AddField("PETagName");
            colPeTag.Visible = true;
            colPeTag.ColumnEdit = peTagEdit;
            colPeTag.UnboundType = UnboundColumnType.String;

            // The new item row, backed by AllowNew on the BindingList, is how users add mappings
            // by hand.
            view.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;

            // Because the list is sorted, index 0 is the first model alphabetically by the
            // "Category/Instance" text from MatterTypeComboItem.ToString.
            comboMatterType.Sorted = true;
            foreach (IDataDrivenCaseModel caseModel in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
            {
                comboMatterType.Items.Add(new MatterTypeComboItem(caseModel));
            }

            comboMatterType.SelectedIndexChanged += new EventHandler(OnMatterTypeChanged);
            // The handler is attached before this assignment so that choosing index 0 immediately
            // loads a data source for the grid. If the cache returns no models, setting index 0
            // throws.
            comboMatterType.SelectedIndex = 0;

        }

        /// <summary>
        /// Each grid row, including any added through the new item row, becomes one OyezTagMap
        /// stamped with the selected model's Category and Instance. The values are passed on
        /// exactly as they are in the grid.
        /// </summary>
        public void Save()
        {
            MatterTypeComboItem comboSel = comboMatterType.SelectedItem as MatterTypeComboItem;
            BindingList<TagMapDetail> detail = control.DataSource as BindingList<TagMapDetail>;

            List<OyezTagMap> maps = new List<OyezTagMap>();
            foreach (TagMapDetail row in detail)
            {
                maps.Add(new OyezTagMap()
                {
                    Category = comboSel.Model.Category,
                    Instance = comboSel.Model.Instance,
                    OyezFormsTagName = row.OyezFormsTag,
                    PETagName = row.PETagName
                });
            }

            oyezFormsSession.SaveTagMapping(maps);
        }

        private void OnEditValueChanged(object sender, EventArgs e)
        {
            // Only value changes in the two text editors raise Dirty. Rows appended by tag
            // extraction do not.
            Dirty?.Invoke(this, new EventArgs());
        }

        private void OnMatterTypeChanged(object sender, EventArgs e)
        {
            MatterTypeComboItem comboSel = comboMatterType.SelectedItem as MatterTypeComboItem;

            // A fresh BindingList replaces the previous one, so any unsaved grid edits for the
            // previously selected matter type are dropped.
            List<OyezTagMap> maps = oyezFormsSession.GetTagMapping(comboSel.Model.Category, comboSel.Model.Instance);
            BindingList<TagMapDetail> binding = new BindingList<TagMapDetail>();
            binding.AllowEdit = true;
            binding.AllowNew = true;
            binding.AllowRemove = true;

            foreach (OyezTagMap map in maps)
            {
                binding.Add(new TagMapDetail(map.OyezFormsTagName, map.PETagName));
            }

            control.DataSource = binding;
            control.RefreshDataSource();
        }

        private List<OyezFormsPrecedent> LoadPrecedents()
        {
            List<OyezFormsPrecedent> precedents = new List<OyezFormsPrecedent>();

            // Licences are set and the database refreshed before the spreadsheet under the user's
            // AppData folder is opened.
            AsposeLicenceHelper.SetLicences();
            OyezDatabaseRefreshUtil.Refresh();

            string oyezClient = Path.Combine(Environment.GetEnvironmentVariable("AppData"), "Jalravel\\TalneVia\\Client");
            Workbook book = new Workbook(Path.Combine(oyezClient, "OyezPrecedents.xlsx"));

            // the first worksheet id the precedent list
            Worksheet sheet = book.Worksheets[0];

            // spec says row 0 has a header row, so start at 1


            for (int y = 1; y < sheet.Cells.Rows.Count; y++)
            {
                // Columns 0 to 4 hold form name, publisher, jurisdiction, status and date. Reading
                // stops at the first row whose form name is blank, even if later rows have data.
                string formName = sheet.Cells[y, 0].StringValue;
                if (string.IsNullOrEmpty(formName))
                    break;

                string publisher = sheet.Cells[y, 1].StringValue;
                string jurisdiction = sheet.Cells[y, 2].StringValue;
                string status = sheet.Cells[y, 3].StringValue;
                string date = sheet.Cells[y, 4].StringValue;

                precedents.Add(new OyezFormsPrecedent(publisher, publisher, jurisdiction, formName, string.Empty));
            }

            return precedents;
        }

        private void OnExtractTagsClick(object sender, EventArgs e)
        {
            // we use oyezformssession. not one very form has an oyez session but they should!
            IOyezFormsMgmtSession session = SessionResolver.Resolve<IOyezFormsMgmtSession>("OyezFormsMgmtSession");

            // The dialog lists the precedents read from the spreadsheet, and its SelectedForms
            // drive the extraction below.
            OyezFormsSelectionForm form = new OyezFormsSelectionForm(LoadPrecedents());
            form.StartPosition = FormStartPosition.CenterScreen;

            if (form.ShowDialog() == DialogResult.OK)
            {
                List<string> oyezFormsTags = new List<string>();
                // then I want to extract all the tags from the selected forms

                foreach (OyezFormsPrecedent prec in form.SelectedForms)
                {
                    // A separate automation instance is created for each selected form. The
                    // finally block discards the form, exits the instance and releases the COM
                    // object even if NewForm or a page read throws.
                    Type t = Type.GetTypeFromProgID("OyezLegalForms.Application");
                    OyezAutomation oyez = (OyezAutomation)Activator.CreateInstance(t);
                    try
                    {

                    oyez.NewForm(prec.FormName);
                    string test = oyez.GetFieldList();

                    // Pages are numbered from 1 up to and including Pages.
                    for (int pageId = 1; pageId <= oyez.Pages; pageId++)
                    {
                        oyez.selectpage(pageId);
                        // labellist returns a comma-separated string, so "Name,Date" yields two
                        // tags. The same tag can appear more than once across pages and forms.
                        oyezFormsTags.AddRange(oyez.labellist().Split(new char[] { ',' }));
                    }
                    }
                    finally
                    {
                        oyez.discard();
                        oyez.exit();
                        // FinalReleaseComObject drops the runtime callable wrapper at once instead
                        // of waiting for finalisation.
                        Marshal.FinalReleaseComObject(oyez);
                    }
                }

                // ok, so now I have the tags in the forms
                // I need to remove any the user have already mapped and add the rest to the grid
                BindingList<TagMapDetail> detail = control.DataSource as BindingList<TagMapDetail>;

                foreach (string tag in oyezFormsTags)
                {
                    bool found = false;
                    foreach (TagMapDetail item in detail)
                    {
                        // The match ignores case, and detail grows as tags are added. For example,
                        // with an existing row "NAME" and collected tags "Name", "name", "Date",
                        // only "Date" is appended, and only once.
                        if (string.Compare(item.OyezFormsTag, tag, true) == 0)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        detail.Add(new TagMapDetail(tag, string.Empty));
                    }
                }

                // then refresh the grid

                control.DataSource = detail;
                control.RefreshDataSource();
            }
        }

        /// <summary>
        /// A row holder for the grid. The parameterless constructor lets the BindingList create new
        /// rows when AllowNew is set.
        /// </summary>
        class TagMapDetail
        {
            public TagMapDetail() { }

            public TagMapDetail(string oyezFormsTagName, string peTagName)
            {
                OyezFormsTag = oyezFormsTagName;
                PETagName = peTagName;
            }

            public string OyezFormsTag { get; set; }

            public string PETagName { get; set; }
        }

        /// <summary>
        /// A combo item that wraps a case model. Save and OnMatterTypeChanged read its Category and
        /// Instance.
        /// </summary>
        class MatterTypeComboItem
        {
            public IDataDrivenCaseModel Model { get; private set; }

            public MatterTypeComboItem(IDataDrivenCaseModel model)
            {
                Model = model;
            }

            public override string ToString()
            {
                // This text is what the combo displays and also what it sorts on.
                return Model.Category + "/" + Model.Instance;
            }
        }

    }
}
