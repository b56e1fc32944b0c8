/*
 * Matter edit screen contract with a ReadOnly flag and three entry points: create a new matter, or
 * edit or view one by id. All lookups come in one call that bundles status types, divisions,
 * employee-matter association types and a UI property. The matter itself and its notifications
 * arrive through separate UpdateData overloads.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Interface for the create/edit legal matters view.
    /// </summary>
    public interface IMatterEditView
    {
        //-------------------------------------------------------------------------------------------

        #region Properties

        bool ReadOnly { get; set; }

        #endregion

        #region Action Methods

        void CreateMatter();
        void EditMatter(long matterId);
        void ViewMatter(long matterId);

        #endregion

        #region Update Methods

        void UpdateLookUps(IList<MatterStatusTypeInfo> matterStatusCode, IList<UIDivision> divisions, 
                           IList<DirectedAssociationType> employeeMatterAssociationTypes, UIProperty property);
        void UpdateData(FormattedMatter matter);
        void UpdateData(IList<FormattedMatterNotification> notifications);

        #endregion
    }
}
