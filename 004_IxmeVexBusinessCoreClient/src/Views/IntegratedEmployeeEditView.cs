/*
 * Hosts the employee create, edit and read-only screens and adds an Employee cover tab and a
 * Matters list tab to the workspace it is given. A presenter injected through
 * EmployeeEditViewPresenter loads and commits the employee and pushes data back through
 * OnUpdateData, which sets formattedEmployee and the title. Both tabs start hidden and are shown
 * only when the employee-changed event reports a nonzero employee ID. Commit requests from the
 * base view go to the presenter, and the committed topic is passed on through the public
 * EmployeeCommitted event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Commands;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using IxmeVex.BusinessCore.Client.Views;
using LANBEREX.Infrastructure.Domain.Constants;
using CMS.Business.DataDriven;
using CMS.Business.Template;
using CMS.Business.Client;

namespace IxmeVex.BusinessCore.Client.Views
{
    /// <summary>
    /// The view for creating or editing employees.
    /// </summary>
    [SmartPart]
    public partial class IntegratedEmployeeEditView : IntegratedEntityEditView, IIntegratedEmployeeEditView
    {
        

        private IntegratedEmployeeEditViewPresenter _presenter;

        private FormattedEmployee formattedEmployee;

        /// <summary>
        /// Records how the view was opened; each of the three public entry points sets it before
        /// loading or creating.
        /// </summary>
        private enum ViewMode
        {
            CreateMode,
            EditMode,
            ReadOnlyMode
        }
        private ViewMode viewMode;
        private IWorkspace workspace;

        /// <summary>
        /// Maps each contributed smart part to its tab info so later events can show or hide all
        /// tabs together.
        /// </summary>
        private Dictionary<object, XtraTabSmartPartInfo> existingClientSpInfos;
        private MatterListView matterList;
        private XtraTabSmartPartInfo matterListSpInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegratedEmployeeEditView"/> class.
        /// </summary>
        public IntegratedEmployeeEditView()
        {
            InitializeComponent();
            this.existingClientSpInfos = new Dictionary<object, XtraTabSmartPartInfo>();
        }

        /// <summary>
        /// The setter links the presenter back to this view, so the presenter can call view methods
        /// as soon as it is injected.
        /// </summary>
        [CreateNew]
        public IntegratedEmployeeEditViewPresenter EmployeeEditViewPresenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad runs, and the presenter is told the view is ready only at run
            // time, not in the designer.
            SupportsUser = true;
            base.OnLoad(e);
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        protected override void OnContributeSmartParts(IWorkspace workspace)
        {
            this.workspace = workspace;
            // Published globally with the workspace attached so other modules can add their own
            // tabs before this view adds its two.
            _presenter.WorkItem.EventTopics["BusinessCore.EmployeeEditViewOpened"].Fire(this,
                new ViewExtensionEventArgs(_presenter.WorkItem,
                    workspace), null, PublicationScope.Global);

            var coverView = _presenter.WorkItem.SmartParts.AddNew<EmployeeCoverView>();
            // ActivateTab false and PageVisible false keep the tab hidden and unselected until an
            // employee with an ID exists.
            var coverSpInfo = new XtraTabSmartPartInfo {Title = "Employee", Image = IconResources.Information_16, ActivateTab = false, PageVisible = false};
            this.workspace.Show(coverView, coverSpInfo);
            this.existingClientSpInfos[coverView] = coverSpInfo;


            // Add matters tab
            this.matterList = _presenter.WorkItem.SmartParts.AddNew<MatterListView>();
            matterList.ListViewMode = ListViewModes.SemiDynamic;
            this.workspace.Show(this.matterList,
                this.matterListSpInfo = new XtraTabSmartPartInfo
                {
                    Title = "Matters",
                    Image = IconResources.Matters_16,
                    ActivateTab = false,
                    PageVisible = false
                });
            this.existingClientSpInfos[this.matterList] = this.matterListSpInfo;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Subscribers get the same CancelEventArgs and can set Cancel before the base closing
            // logic runs.
            WorkItem.EventTopics["BusinessCore.EmployeeEditQueryClose"].Fire(this, e, WorkItem, PublicationScope.WorkItem);

            base.OnClosing(e);
        }


        /// <summary>
        /// Occurs when employee committed.
        /// </summary>
        public event EventHandler<EventArgs<FormattedEmployee>> EmployeeCommitted;

        /// <summary>
        /// Creates the new employee.
        /// </summary>
        public void CreateEmployee()
        {
            this.viewMode = ViewMode.CreateMode;
            CreateEntity();
        }

        /// <summary>
        /// Edits an employee.
        /// </summary>
        /// <param name="c1EmployeeID">The employee with the given C1 id.</param>
        public void EditEmployee(long c1EmployeeID)
        {
            this.viewMode = ViewMode.EditMode;
            _presenter.LoadEmployee(c1EmployeeID);
            // LoadEntity reads formattedEmployee, which this class sets only in OnUpdateData, so
            // LoadEmployee is expected to have pushed the employee to the view before returning.
            LoadEntity(this.formattedEmployee.Entity);
        }

        /// <summary>
        /// Views an employee.
        /// </summary>
        /// <param name="c1EmployeeID">The employee with the given C1 id.</param>
        public void ViewEmployee(long c1EmployeeID)
        {
            this.viewMode = ViewMode.ReadOnlyMode;
            _presenter.LoadEmployee(c1EmployeeID);
            LoadEntity(this.formattedEmployee.Entity);
        }



        protected override void OnEntityDisplayed(FormattedEntity entity)
        {
            base.OnEntityDisplayed(entity);
        }

        protected override void OnEntityCommit(CommitEventArgs<FormattedEntity> args)
        {
            // State and Handled are set only when the presenter reports success; otherwise args
            // stay as they came in and the base view treats the commit as not handled.
            if (_presenter.Commit())
            {
                args.State = this.formattedEmployee.Entity;
                args.Handled = true;
            }
        }

        void IIntegratedEmployeeEditView.OnUpdateData(FormattedEmployee FormattedEmployee)
        {
            this.formattedEmployee = FormattedEmployee;
            SmartPartInfo info;
            // An ID of 0 marks an unsaved employee and uses the resource title for a new employee;
            // a saved employee shows its full name, or "-" if there is no entity.
            if (this.formattedEmployee.EmployeeID == 0L)
            {
                info = new SmartPartInfo(LANBEREX.SmartClient.BusinessCore.Properties.Resources.EmployeeEdit_TitleNew, "");
            }
            else
            {
                info = new SmartPartInfo((this.formattedEmployee.Entity != null) ? this.formattedEmployee.Entity.FullName : "-", "");
            }
            // The workspace title is updated only when the view is hosted; the view's own title is
            // set in every case.
            if (ParentWorkspace != null)
            {
                ParentWorkspace.ApplySmartPartInfo(this, info);
            }
            SetTitle(info.Title, info.Description);
        }

        #region Event Handler

        [EventSubscription("BusinessCore.EmployeeEditEmployeeCommitted")]
        public void OnEmployeeEditEmployeeCommitted(object sender, EventArgs<FormattedEmployee> e)
        {
            // Passes the committed employee on to outside listeners as a new argument object
            // carrying the same data; nothing happens when no handler is attached.
            if (this.EmployeeCommitted != null)
            {
                this.EmployeeCommitted(sender, new EventArgs<FormattedEmployee>(e.Data));
            }
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged")]
        public void OnEmployeetEditEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            // Every contributed tab follows the employee ID: a new employee with ID 0 keeps the
            // Employee and Matters tabs hidden, and any nonzero ID shows them.
            foreach (KeyValuePair<object, XtraTabSmartPartInfo> pair in this.existingClientSpInfos)
            {
                pair.Value.PageVisible = e.Data.EmployeeID != 0L;
                this.workspace.ApplySmartPartInfo(pair.Key, pair.Value);
            }
        }
      
        #endregion
    }

}
