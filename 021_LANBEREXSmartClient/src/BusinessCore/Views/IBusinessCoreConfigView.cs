/*
 * Settings page that is also committable. It receives one division's configuration together with
 * the matter number sequence, and gets the division list through a separate lookup call.
 */
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IBusinessCoreConfigView : ISettingsItemView, ICommitableView
    {
        //-----------------------------------------------------------------------------------
        
        #region Action Methods

        void UpdateData(BusinessDivisionConfig divisionConfig, NumberSequence matterNumberSequence);
        void UpdateLookUp(IList<Division> divisions);

        #endregion
    }
}
