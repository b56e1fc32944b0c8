/*
 * Backs a paged list view that shows the cases of one data-driven model, one row per case. The
 * constructor subscribes to the view's column-click and row-selection events and registers with
 * the business notification service for case notifications of every type. Columns are the model
 * attributes tagged for summary display. `GetItems` reads the view's current sort column and
 * order, asks the case session for that range of summaries and turns each one into a row tagged
 * with its descriptor. Column clicks and case notifications for this model reload the first page.
 */
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Case;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.SnapIn;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven
{
    public class CMSDataDrivenCasePagedListViewController : IPagedListViewController, INotificationSink
    {
        protected IPagedListView _view = null;
        protected IDataDrivenModel _model = null;
        /// <summary>
        /// Handle returned by the notification registration in the constructor; -1 until then.
        /// </summary>
        protected int _cookie = -1;

        public CMSDataDrivenCasePagedListViewController(IDataDrivenModel model, IPagedListView view)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            _model = model;

            if (view == null)
                throw new ArgumentNullException("view");
            _view = view;
            _view.ColumnClick += OnColumnClicked;
            _view.RowsSelected+=OnRowsSelected;

            // Registration covers every notification type for the CASE class, so `OnEvent` has to
            // filter out other models itself.
            _cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.ALL);
        }

        #region IPagedListViewController Members
        public virtual int PageSize
        {
            get
            {
                // Fixed page size; every reload asks for rows 0 to 30.
                return 30;
            }
        }

        public virtual Dictionary<string, string> GetColumnHeaders()
        {
            // Only attributes whose "summarydisplay" tag equals "true", compared ignoring case,
            // become columns.
            List<IDataDrivenAttributeModel> modelAttributes = GetTaggedAttributes(_model, "summarydisplay", "true");

            Dictionary<string, string> modelAttributeToDescription = new Dictionary<string, string>();
            foreach (IDataDrivenAttributeModel attributeModel in modelAttributes)
            {
                // Key and value are both the attribute name. `GetItems` sends the values as the
                // list of attributes to fetch, and `Add` throws on a duplicate name.
                modelAttributeToDescription.Add(attributeModel.Name, attributeModel.Name);
            }

            return modelAttributeToDescription;
        }

        public virtual List<ICommand> GetMenuCommands(List<object> selectedItems)
        {
            // Commands are built from the first selected item only. An empty list comes back when
            // nothing is selected or that item is not a case descriptor.
            if (selectedItems.Count == 0)
                return new List<ICommand>(0);
            ICaseInfoDescriptor des = selectedItems[0] as ICaseInfoDescriptor;
            if (des == null)
                return new List<ICommand>(0);
            List<ICommand> commands = new List<ICommand>();
            ArrayList menuCommands = CaseMenuFactory.ConstructMenuCommands(des, string.Empty);
            ArrayList snapInCommands = SnapInManager.Instance.GetSnapInMenuCommands(des);
            // Snap-in commands go after the case menu commands. The next loop drops null entries,
            // and any element that is not a `CMSMenuCommand` throws an InvalidCastException in
            // either loop.
            foreach (CMSMenuCommand command in snapInCommands) 
            {
                menuCommands.Add(command);
            }
            foreach (CMSMenuCommand command in menuCommands)
            {
                if (command != null)
                {
                    commands.Add(command);
                }
            }
            return commands;
        }



        public virtual PagedListViewCollection GetItems(int from, int to)
        {
            List<IPagedListViewItem> items = new List<IPagedListViewItem>(); ;

            IDataDrivenQuerySort sortOrder = null;
            string columnName = _view.SortColumnName;
            PagedListViewSortOrder viewSortOrder = _view.SortOrder;
            // A sort is sent only when the view has a sort column. Any view order other than
            // DESCENDING maps to ascending.
            if (!string.IsNullOrEmpty(columnName))
            {
                DataDrivenQuerySortOrder ddSortOrder = DataDrivenQuerySortOrder.ASCENDING;
                switch (viewSortOrder)
                {
                    case PagedListViewSortOrder.ASCENDING:
                        ddSortOrder = DataDrivenQuerySortOrder.ASCENDING;
                        break;
                    case PagedListViewSortOrder.DESCENDING:
                        ddSortOrder = DataDrivenQuerySortOrder.DESCENDING;
                        break;
                }
                sortOrder = new DataDrivenQuerySort(columnName, ddSortOrder);
            }

            List<string> modelAttributes = new List<string>(GetColumnHeaders().Values);
            // An empty query-element list applies no filter. The returned Total, not the page
            // length, goes to the view for paging.
            IPagedCollection<ICaseSummaryInfoDescriptor> infoDescriptors = DDCaseMgmtSession.Session.GetSummaryCaseInfoDescriptors(_model.ID, modelAttributes, from, to, new List<IDataDrivenQueryElement>(0), sortOrder);

            foreach (ICaseSummaryInfoDescriptor infoDescriptor in infoDescriptors.Items)
            {
                IPagedListViewItem item = new PagedListViewItem();
                item.Tag = infoDescriptor;
                List<string> values = new List<string>();
                // Row values follow the order in which the descriptor returns its attributes.
                foreach (IDataDrivenAttribute attribute in infoDescriptor.Attrbiutes)
                {
                    values.Add(attribute.Value.ToString());
                }
                item.Values = values;
                items.Add(item);
            }
            return new PagedListViewCollection(items, infoDescriptors.Total);
        }

        public virtual void OnColumnClicked(string columnName, string columnText, PagedListViewSortOrder sortOrder)
        {
            // The click arguments are not read here. `GetItems` takes the sort from the view
            // itself and always goes back to the first page.
            _view.LoadListItems(GetItems(0, PageSize));
        }

        public virtual void OnRowsSelected(List<IPagedListViewItem> selectedItems)
        {

        }
        #endregion

        #region INotificationSink Members
        public virtual void OnEvent(ObjectEventArgs eventArgs)
        {
            try
            {
                ICaseInfoDescriptor caseInfoDescriptor = eventArgs.EventObject as ICaseInfoDescriptor;
                // Events for non-case objects or for cases of another model are ignored.
                if (caseInfoDescriptor == null || caseInfoDescriptor.ModelId != _model.ID)
                    return;
                if (eventArgs.EventType == NotificationType.CREATE)
                {
                    _view.LoadListItems(GetItems(0, PageSize));
                }
                else if (eventArgs.EventType == NotificationType.UPDATE)
                {
                    // An update reloads the list only when the updated case, matched by ID, is one
                    // of the rows now shown.
                    int index = -1;

                    List<IPagedListViewItem> currentItems = _view.Items;
                    foreach (IPagedListViewItem item in currentItems)
                    {
                        ICaseInfoDescriptor iCaseInfoDescriptor = item.Tag as ICaseInfoDescriptor;
                        if (iCaseInfoDescriptor != null && iCaseInfoDescriptor.ID == caseInfoDescriptor.ID)
                        {
                            index = currentItems.IndexOf(item);
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        _view.LoadListItems(GetItems(0, PageSize));
                    }
                }
                else if (eventArgs.EventType == NotificationType.DELETE)
                {
                    // A delete always reloads the first page.
                    _view.LoadListItems(GetItems(0,PageSize));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged here and do not propagate to the notification caller.
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Returns the attribute models whose tag dictionary holds the key with a
        /// case-insensitively equal value, in model order. Null models and null tag dictionaries
        /// are skipped.
        /// </summary>
        private List<IDataDrivenAttributeModel> GetTaggedAttributes(IDataDrivenModel model, string key, string value)
        {
            List<IDataDrivenAttributeModel> taggedAttributes = new List<IDataDrivenAttributeModel>();

            foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
            {
                if (attributeModel == null || attributeModel.Attributes == null)
                    continue;
                if (attributeModel.Attributes.ContainsKey(key) && string.Compare(value, attributeModel.Attributes[key], true) == 0)
                {
                    taggedAttributes.Add(attributeModel);
                    continue;
                }

            }
            return taggedAttributes;
        }
    }
}
