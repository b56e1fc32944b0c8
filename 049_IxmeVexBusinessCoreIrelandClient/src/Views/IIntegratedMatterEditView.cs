/*
 * Declares the view contract for editing a matter: entering create, edit or view modes, receiving
 * the matter, client summary and alerts, and filling lookup lists.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Jalravel.Interface.Services;
using System.Collections.Generic;

namespace IxmeVex.BusinessCore.Ireland.Client.Views
{
	/// <summary>
	/// Interface provides a contract from the Matter Presenter to the low level Matter View
	/// </summary>
	public interface IIntegratedMatterEditView
	{
		void CreateMatter(long? c1ClientId);
		void EditMatter(MatterEditWorkItemArgs args);
		void ViewMatter(MatterEditWorkItemArgs args);
		void OnUpdateData(FormattedMatter matter);
		/// <summary>
		/// The text may be null, because the presenter passes the summary attribute with an "as
		/// string" cast.
		/// </summary>
		void OnUpdateData(string clientSummaryText);
		void UpdateLookUps(IList<MatterStatusTypeInfo> matterStatusCodes, IList<UIDivision> divisions, IList<DirectedAssociationType> employeeMatterAssociationTypes, UIProperty matterCategoryProperty);

		/// <summary>
		/// The presenter passes an empty warning here after loading alerts on a background task.
		/// </summary>
		void OnUpdateData(AlertResult alerts, string warning);
	}
}
