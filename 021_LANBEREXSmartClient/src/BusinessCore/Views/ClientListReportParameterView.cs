/*
 * Report parameter panel that turns its two check boxes into a ClientListReportCriteria when
 * asked.
 */
using System;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class ClientListReportParameterView : ReportParameterView
    {

        private ClientListReportParameterViewPresenter _presenter; 

        
        public ClientListReportParameterView()
        {
            InitializeComponent();
        }

        

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #region Properties

        /// <summary>
        /// Both services are injected by CompositeUI when the smart part is added to a work item.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        

        #endregion

        #region Methods
        /// <summary>
        /// Reads the check boxes at call time and returns a new criteria object on each call: the
        /// matters box sets ShowMatters and the non-active box sets ShowInactive. No check is made
        /// on the values.
        /// </summary>
        public ClientListReportCriteria GetCriteria()
        {
            return new ClientListReportCriteria
                {
                    ShowMatters = showMattersCheckBox.Checked,
                    ShowInactive = includeNonActiveCheckBox.Checked,
                };

        }
 
        #endregion
    }
}
