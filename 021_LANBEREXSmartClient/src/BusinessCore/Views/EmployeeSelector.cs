/*
 * Lets the user pick an employee from a button edit, search look-up edit or grid column, backed by
 * a business-service search. Typed text is resolved by a quick search: one match becomes the
 * value, and several open the selector list pre-filled with them. A single EmployeeListView is
 * created lazily and held in one field for both the item list and the look-up grid. FindItems and
 * GetTotalCount serve paged look-ups, and every query carries the same IsCreditController flag. A
 * committed employee edit is pushed back in as the selection.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EmployeeSelector : ItemSelector<FormattedEmployee>
    {
        private ColumnView columnView;
        private EmployeeListView selectorView;
        /// <summary>
        /// Sent as IsCreditController in every search this class builds; it starts false.
        /// </summary>
        private bool isCreditController = false;

        public EmployeeSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        public EmployeeSelector(SearchLookUpEdit lookUpEdit)
            : base(lookUpEdit)
        {
        }

        public EmployeeSelector(RepositoryItemSearchLookUpEdit lookUpEdit)
            : base(lookUpEdit)
        {
        }

        public EmployeeSelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        public EmployeeSelector(GridColumn column)
            : base(column)
        {
        }

        protected override IItemListView CreateItemListView()
        {
            // Reuses an existing view if one is held; LoadDefaultData is turned off only when the
            // view is created here, and its rows can be supplied through OnUpdateData.
            if (selectorView == null)
            {
                selectorView = this.WorkItem.SmartParts.AddNew<EmployeeListView>();
                selectorView.LoadDefaultData = false;
            }
            return selectorView;
        }

        protected override string ItemSelectorTitle
        {
            get { return "Select Employee"; }
        }

        #region Event Subscription

        [EventSubscription("BusinessCore.EmployeeEditEmployeeCommitted")]
        public void OnEmployeeEditEmployeeCommitted(object sender, EventArgs<FormattedEmployee> e)
        {
            // Selects the employee whose edit was just committed, as carried in the event data.
            CommitItemSelection(e.Data);
        }

        #endregion Event Subscription

        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            // A null edit value parses to null and stops further parsing.
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }
            // Values other than strings are left unhandled.
            if (e.Value is string)
            {
                if (string.IsNullOrEmpty((string)e.Value))
                {
                    e.Value = null;
                    e.Handled = true;
                }
                else
                {
                    IPagedList<FormattedEmployee> employees;
                    try
                    {
                        // Looks up the typed text as QuickSearchText in the first page of up to
                        // 200 employees; any failure of the call surfaces as a FormatException.
                        employees = PagedListBuilder.Build<EmployeeSimpleAggregate, FormattedEmployee>(
                                BusinessCoreService.FindEmployeesByCriteria(
                                        new EmployeeSearchCriteria
                                        {
                                            QuickSearchText = (string)e.Value,
                                            IsCreditController = isCreditController
                                        },
                                        new PageInfo(0, 200)), ea => new FormattedEmployee(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Employee>(ea)));
                    }
                    catch
                    {
                        throw new FormatException(
                            "Cannot find a employee with the given search criteria.");
                    }
                    // Example: text that matches one employee sets that employee as the value; two
                    // matches open the selector instead.
                    if (employees != null && employees.Count == 1)
                    {
                        e.Value = employees[0];
                        e.Handled = true;
                    }
                    else if (employees.Count > 0)
                    {
                        // The matches found here are shown in the selector with a fresh empty
                        // criteria, and the FormatException then rejects the typed text.
                        Show();
                        selectorView.OnUpdateData(employees, new UIEmployeeSearchCriteria());
                        selectorView.Focus();
                        throw new FormatException(
                            "Found multiple employees matching the given search criteria.");
                    }
                    else
                    {
                        throw new FormatException(
                            "Cannot find a employee with the given search criteria.");
                    }
                }
            }
        }

        protected override GridView CreateSearchLookUpEditView()
        {
            if (selectorView == null)
            {
                selectorView = this.WorkItem.SmartParts.AddNew<EmployeeListView>();
                // Clearing the field on dispose makes the next call build a new view rather than
                // return a disposed one.
                selectorView.Disposed += (s, e) => selectorView = null;
                selectorView.Size = new System.Drawing.Size(250, 250);
            }
            // The look-up edit displays the view's SelectorGridView rather than the view itself.
            return selectorView.SelectorGridView;
        }

        /// <summary>
        /// These services are injected by the CompositeUI container.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService ModuleService { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public ISmartClientService SmartClientService { get; set; }

        protected override FormattedEmployee[] FindItems(string keyword, int pageIndex, int pageSize)
        {
            // A null keyword searches with an empty quick-search text.
            if (keyword == null)
                keyword = "";

            // Page index and size are passed through unchanged, and each result is translated to a
            // domain Employee and wrapped as FormattedEmployee.
            return BusinessCoreService.FindEmployeesByCriteria(
                    new EmployeeSearchCriteria
                    {
                        QuickSearchText = keyword,
                        IsCreditController = isCreditController
                    },
                    new PageInfo(pageIndex, pageSize))
                               .Select(a => new FormattedEmployee(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Employee>(a)))
                               .ToArray();
        }

        public override object GetKey(FormattedEmployee item)
        {
            // Items are identified by EmployeeID.
            return item.EmployeeID;
        }

        protected override int GetTotalCount(string keyword)
        {
            // Requests a one-item page at index 1 and reads only its TotalCount.
            return BusinessCoreService.FindEmployeesByCriteria(
                    new EmployeeSearchCriteria
                    {
                        QuickSearchText = keyword,
                        IsCreditController = isCreditController
                    },
                     new PageInfo(1, 1)).TotalCount;
        }
    }
}
