/*
 * Keeps a vertical stack of criterion rows plus an add row, and gathers the rows' query parameters
 * on demand. Each row's field list is built from the PostRecords data-driven model. InitialLoad
 * must run once before rows are added, since it creates the add row that AddCriteria brings to
 * front. Rows report removal and search requests through events; this control removes the row or
 * re-raises Search. Field names come from recursively collected searchable attributes, labelled by
 * "label.title" when present.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;


namespace CMS.Legal.Ireland.Post
{
    public class SearchTermPostCriteriaControl : UserControl
    {
        [field: NonSerialized()]
        public event EventHandler Search;

        public List<DDQueryParameter> Terms
        {
            get
            {
                // A row that is empty, or whose Term is null, contributes nothing. One row may
                // contribute several parameters, and their order follows the Controls collection.
                List<DDQueryParameter> type = null;
                List<DDQueryParameter> terms = new List<DDQueryParameter>();
                foreach (Control next in Controls)
                {
                    if (next is SearchTermPostCriterialItemControl)
                    {
                        SearchTermPostCriterialItemControl criteria = next as SearchTermPostCriterialItemControl;

                        type = null;
                        if (!criteria.IsEmpty)
                        {
                            type = criteria.Term;
                        }

                        if (type != null)
                        {
                            foreach (DDQueryParameter t in type)
                            {
                                terms.Add(t);
                            }
                        }
                    }
                }
                return terms;
            }
        }

        /// <summary>
        /// Created in InitialLoad; null until then.
        /// </summary>
        private CMS.Ui.Forms.Search.AddNewSearchTermCriterialItemControl addItem = null;

        private System.ComponentModel.IContainer components = null;

        public SearchTermPostCriteriaControl()
        {
            InitializeComponent();
        }

        //Creation of control must be done in this way
        // since designer cannot log on!
        public void InitialLoad()
        {
            addItem = new CMS.Ui.Forms.Search.AddNewSearchTermCriterialItemControl();
            addItem.Dock = DockStyle.Top;
            addItem.AddClicked += new EventHandler(OnAddCriteriaClicked);
            Controls.Add(addItem);



            //Now Add a standard criterial
            SearchTermPostCriterialItemControl criterial = new SearchTermPostCriterialItemControl(GetAllFieldNames());
            criterial.Dock = DockStyle.Top;
            criterial.RemovedClicked += new EventHandler(OnRemoveCriteriaClicked);
            criterial.Search += new EventHandler(OnSearch);
            Controls.Add(criterial);
            // Docked controls are laid out in reverse z-order, so bringing the add row to the
            // front last keeps it beneath every criterion row.
            criterial.BringToFront();
            addItem.BringToFront();

            criterial.SetField("Date Sent");
        }


        /// <summary>
        /// Walks a model's attributes depth-first and collects those that declare "searchable". It
        /// follows one-to-one or one-to-many links to the model named by the attribute's SqlClass
        /// "model" entry. The shared parsed list records each visited model ID, so a model
        /// reachable by several paths, or through a cycle, is walked only once. An exception stops
        /// the walk of that model and is logged, and whatever was gathered so far is returned.
        /// </summary>
        protected List<IDataDrivenAttributeModel> GetSearchableAttributes(IDataDrivenModel ddModel, List<string> parsed)
        {
            parsed.Add(ddModel.ID);
            List<IDataDrivenAttributeModel> results = new List<IDataDrivenAttributeModel>();
            try
            {
                foreach (IDataDrivenAttributeModel attrModel in ddModel.AttributeModels)
                {
                    if (attrModel.Attributes.ContainsKey("searchable"))
                    {
                        results.Add(attrModel);
                    }

                    // An attribute can be both searchable and a link. It is then added itself, and
                    // its linked model's attributes follow it.
                    if ((attrModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) || attrModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY, false))
                        && attrModel.SqlClass != null && attrModel.SqlClass.Attributes.ContainsKey("model")
                        && !string.IsNullOrEmpty((string)attrModel.SqlClass.Attributes["model"]))
                    {
                        string id = (string)attrModel.SqlClass.Attributes["model"];
                        if (parsed.Contains(id))
                        {
                            continue;
                        }

                        IDataDrivenModel model = DDMdlCache.Instance.GetModel(id);
                        // Unknown model IDs are skipped silently.
                        if (model != null)
                        {
                            results.AddRange(GetSearchableAttributes(model, parsed));
                        }
                    }
                }

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get searchable attributes for data driven model", e);
            }

            return results;
        }

        private List<string> GetAllFieldNames()
        {
            // Uses the same source and sort as PostSearchTermType.SearchTerms, so these labels
            // line up with its keys. Unlike in the dictionary, a repeated label appears twice
            // here.
            List<IDataDrivenAttributeModel> modelAttributes = GetSearchableAttributes(DDMdlCache.Instance.GetModel("PostRecords"), new List<string>());
            modelAttributes.Sort(new ModelComparer());

            List<string> allowedFieldNames = new List<string>();
            foreach (IDataDrivenAttributeModel modelAttribute in modelAttributes)
            {
                string fieldName = modelAttribute.Name;
                if (modelAttribute.UiControl != null && modelAttribute.UiControl.Attributes.ContainsKey("label.title"))
                {
                    fieldName = Convert.ToString(modelAttribute.UiControl.Attributes["label.title"]);
                }
                allowedFieldNames.Add(fieldName);
            }

            // These two names must match the fixed keys in PostSearchTermType, which map them to
            // the "User" and "Outgoing" editors.
            allowedFieldNames.Add("Created By");
            allowedFieldNames.Add("Out Going Post");
            return allowedFieldNames;
        }

        private List<string> GetAllowedFieldNames()
        {
            List<string> allFieldNames = GetAllFieldNames();
            List<string> allowedFieldNames = new List<string>();

            //Build up the criteria thats already there!
            List<string> currentFields = new List<string>();
            // Only the fields shown by existing rows count. A row still on its placeholder adds
            // the placeholder text.
            foreach (Control control in Controls)
            {
                if (!(control is SearchTermPostCriterialItemControl))
                {
                    continue;
                }
                SearchTermPostCriterialItemControl criteria = control as SearchTermPostCriterialItemControl;
                currentFields.Add(criteria.SelectedField);
            }

            // Example: if a row shows "Date Sent", the new row's list omits "Date Received". The
            // field names compare case-insensitively, but currentFields.Contains matches exact
            // case. Rows already on screen keep their lists.
            foreach (string field in allFieldNames)
            {
                //Dont allow sent and received on the same cell
                if (string.Compare(field, "Date Sent", true) == 0 && currentFields.Contains("Date Received"))
                {
                    continue;
                }

                if (string.Compare(field, "Date Received", true) == 0 && currentFields.Contains("Date Sent"))
                {
                    continue;
                }

                allowedFieldNames.Add(field);
            }
            return allowedFieldNames;
        }


        /// <summary>
        /// Each new row gets a list filtered against the rows present at this moment.
        /// </summary>
        private void AddCriteria()
        {
            List<string> fieldNames = GetAllowedFieldNames();

            SearchTermPostCriterialItemControl criterial = new SearchTermPostCriterialItemControl(fieldNames);
            criterial.Dock = DockStyle.Top;
            criterial.RemovedClicked += new EventHandler(OnRemoveCriteriaClicked);
            Controls.Add(criterial);
            criterial.BringToFront();
            addItem.BringToFront();
        }


        private void OnRemoveCriteriaClicked(object sender, EventArgs e)
        {
            Control control = sender as Control;

            if (control == null)
            {
                return;
            }

            // The sender is the row itself, since rows raise RemovedClicked with this. Refresh
            // repaints after the stack closes up.
            Controls.Remove(control);
            Refresh();
        }

        private void OnAddCriteriaClicked(object sender, EventArgs e)
        {
            AddCriteria();
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Re-raised with this control as sender, so listeners cannot tell which row asked.
            if (Search != null)
            {
                Search(this, EventArgs.Empty);
            }
        }

        protected new void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SearchTermPostCriteriaControl
            // 
            this.Name = "SearchTermPostCriteriaControl";
            this.Size = new System.Drawing.Size(819, 40);
            this.ResumeLayout(false);
        }
    }
}
