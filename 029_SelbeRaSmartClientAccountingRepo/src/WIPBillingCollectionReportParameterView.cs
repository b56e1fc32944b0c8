/*
 * Collects the parameters for a WIP, billing and collection report: an assessment period, optional
 * employee filters for fee earner, acting person and responsible person, a grouping choice and a
 * show-details flag. The constructor ties each filter check box to its button edit and seeds
 * default dates, captions and grouping items. OnLoad attaches an employee selector to each button
 * edit through the WorkItem. ValidateChildren flags filters that are switched on but empty, and
 * GetCriteria turns the current control state into a FeeEarnerWIPBillingCollectionReportCriteria.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Microsoft.Practices.CompositeUI.SmartParts;                                                
using Microsoft.Practices.CompositeUI;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;

using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.BusinessCore.Services;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class WIPBillingCollectionReportParameterView : ReportParameterView
    {
        #region Ctor
        //===============================================================================================================================
        public WIPBillingCollectionReportParameterView( ) 
            : base( )
        {
            // Must run before anything below, because the bindings and default values that follow
            // use the controls it creates.
            InitializeComponent( );


            //Data Binding
            feeEarnerCheckEdit.DataBindings.Add( "Checked"
                                                    , this.feeEarnerButtonEdit
                                                    , "Enabled"
                                                    , false
                                                    , DataSourceUpdateMode.OnPropertyChanged );

            // As with the fee earner pair above, the check box's Checked is bound to the button
            // edit's Enabled with OnPropertyChanged, so ticking the box enables the editor at once
            // and unticking disables it. The designer starts each button edit disabled, so each
            // filter starts off.
            actingPersonCheckEdit.DataBindings.Add( "Checked"
                                                    , this.actingPersonButtonEdit
                                                    , "Enabled"
                                                    , false
                                                    , DataSourceUpdateMode.OnPropertyChanged );
            //
            respPersonCheckEdit.DataBindings.Add( "Checked"
                                                    , this.respPersonButtonEdit
                                                    , "Enabled"
                                                    , false
                                                    , DataSourceUpdateMode.OnPropertyChanged );
            //
            this.activityMinDateEdit.DateTime = new DateTime( DateTime.Now.Year , DateTime.Now.Month , 1 , 0 , 0 , 0 , DateTimeKind.Local );
            // With the line above, the default period runs from midnight on the first day of the
            // current month to today; run on the 17th, it covers days 1 through 17.
            this.activityMaxDateEdit.DateTime = DateTime.Today;
            //
            this.groupingComboBoxEdit.EditValue = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;

            // The captions come from the UI resources plus a colon, replacing the fixed texts set
            // in the designer.
            this.actingPersonCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";
            this.respPersonCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ":";
            //
            this.groupingComboBoxEdit.Properties.Items.AddRange( new object[] { "Fee Earner" , SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson ?? "" , SelbeRa.Accounting.Resources.UIResources.ActingPerson ?? "" } );
        }
        //===============================================================================================================================
        #endregion

        #region Properties & Methods
        //===============================================================================================================================
        protected override void OnLoad( EventArgs e )
        {
            // The base load handling runs first, then the employee selectors are created.
            base.OnLoad( e );

            // Each EmployeeSelector is given one button edit, and adding it to WorkItem.Items lets
            // the CompositeUI container build it up with its dependencies. The three selectors
            // follow the same pattern.
            LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector feeEearnerSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector( feeEarnerButtonEdit );
            this.WorkItem.Items.Add( feeEearnerSelector );
            
            LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector actingPersonSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector( actingPersonButtonEdit );
            this.WorkItem.Items.Add( actingPersonSelector );
            
            LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector respPersonSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector( respPersonButtonEdit );
            this.WorkItem.Items.Add( respPersonSelector );
        }
        //-------------------------------------------------------------------------------------------------------------------------------
        public override bool ValidateChildren()
        {
            // Errors from an earlier run are cleared first, so a field that is now valid does not
            // keep its old marker.
            ErrorProvider.ClearErrors( );

            // The base result is only ever turned to false by the checks below, never back to
            // true.
            bool ok = base.ValidateChildren( );


            // A filter counts as missing only when its box is ticked and no employee is selected;
            // unticked filters are ignored. Each check sets its own error, so all three fields can
            // be flagged at once.
            if ( feeEarnerCheckEdit.Checked && this.feeEarnerButtonEdit.EditValue == null )
            {
            	ErrorProvider.SetError (this.feeEarnerButtonEdit, "Please specify a valid fee earner");
            	ok = false;
            }
        	
            if ( actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue == null )
            {
            	ErrorProvider.SetError (this.actingPersonButtonEdit, "Please specify a valid acting person");
            	ok = false;
            }
        	
            if ( respPersonCheckEdit.Checked && this.respPersonButtonEdit.EditValue == null )
            {
            	ErrorProvider.SetError (this.respPersonButtonEdit, "Please specify a valid responsible person");
            	ok = false;
            }
                        
            return ok;
        }
        //-------------------------------------------------------------------------------------------------------------------------------
        public FeeEarnerWIPBillingCollectionReportCriteria GetCriteria()
        {
            FeeEarnerWIPBillingCollectionReportCriteria criteria = new FeeEarnerWIPBillingCollectionReportCriteria();
            // The period is taken from the DateTime values of both date edits.
            criteria.Period = new Range<DateTime>(this.activityMinDateEdit.DateTime, this.activityMaxDateEdit.DateTime);
            // The ID is null when the filter is unticked or has no selection. Otherwise EditValue
            // is cast to FormattedEmployee, which throws if it holds any other type. The two
            // filters below follow the same rule.
            criteria.FeeEarnerID = this.feeEarnerCheckEdit.Checked && this.feeEarnerButtonEdit.EditValue != null ?
                ((FormattedEmployee)this.feeEarnerButtonEdit.EditValue).EmployeeID : null;
            criteria.ActingPersonID = this.actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null ?
                ((FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID : null;
            criteria.ResponsiblePersonID = this.respPersonCheckEdit.Checked && this.respPersonButtonEdit.EditValue != null ?
                ((FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID : null;
            // The time resolution is always set to Day; no control sets it.
            criteria.TimeResolution = TimeResolution.Day;
            // The selected index is cast straight to the enum, so the order of the items added in
            // the constructor matters. Fee Earner is index 0, responsible person 1 and acting
            // person 2, so the default responsible-person choice yields enum value 1.
            criteria.Grouping = (WIPBillingCollectionGrouping)this.groupingComboBoxEdit.SelectedIndex;
            criteria.ShowDetails = this.showDetailsCheckEdit.Checked;
            return criteria;
        }
        //-------------------------------------------------------------------------------------------------------------------------------
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            // This property and the two below are filled by the CompositeUI container through
            // ServiceDependency when the view is built up.
            get;
            set;
        }
        //-------------------------------------------------------------------------------------------------------------------------------
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }
        //-------------------------------------------------------------------------------------------------------------------------------
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            get;
            set;
        }
        //===============================================================================================================================
        #endregion
    }
}
