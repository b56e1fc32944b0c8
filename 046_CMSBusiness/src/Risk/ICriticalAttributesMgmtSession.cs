using System;
using System.Collections.Generic;
using System.ComponentModel;
using CMS.Business.DataDriven;

namespace CMS.Business.Risk
{
		
		/// <summary>
		/// Enum for determining what case filter should be for critical attributes
		/// </summary>
		public enum CriticalObjectCaseFilter
		{
				/// <summary>
				/// The Description text is the label shown for each filter choice.
				/// </summary>
				[Description("All")]
				ALL,
				[Description("Open")]
				OPEN,
				[Description("Closed")]
				CLOSED,
				// The choices of the matters' and the wills and deeds registers
				[Description("Registered and Unregistered")]
				Registered_And_Unregistered,
				[Description("Only Registered")]
				Only_Registered,
				[Description("Only Unregistered")]
				Only_Unregistered,
				[Description("Review Upcoming")]
				ReviewUpcoming,
				[Description("All NE Open Cases")]
				AllNEOpenCases,
				[Description("All")]
				All = ALL
		};


	/// <summary>
	/// The Deeds and Wills models supply the "Parties" columns read by
	/// CriticalAttributesController.GetAdditionalPartiesColumns.
	/// </summary>
	public interface ICriticalAttributesMgmtSession
	{
		IDataDrivenModel DeedsModel { get; }
		IDataDrivenModel WillsModel { get; }


		/// <summary>
		/// Finds all criticalObjects that have critical attributes with the specified filter
		/// </summary>
		/// <param name="caseFilter">filter on the state of the case</param>
		/// <returns>List of critical objects </returns>
		List<CriticalObject> FindAll(CriticalObjectCaseFilter caseFilter);

		/// <summary>
		/// Finds all critical objects that have critical attributes of the specified category.
		/// <para>e.g. (Will, Lease, Deed)</para>
		/// </summary>
		/// <param name="category">category to filter on</param>
		/// <param name="caseFilter">filter on the state of the case</param>
		/// <returns>List of critical objects or empty list</returns>
		List<CriticalObject> FindAllByCategory(String category, CriticalObjectCaseFilter caseFilter);

        /// <summary>
        /// Finds critical objects based on the additional criteria provided
        /// </summary>
        /// <param name="selectedModelId">id of the model to search</param>
        /// <param name="caseFilter">filter on the state of the case</param>
        /// <param name="additionalCriteria">additional filters to apply</param>
        /// <returns>List of critical objects</returns>
        List<CriticalObject> FindAll(string selectedModelId, CriticalObjectCaseFilter caseFilter, CriticalObjectAdditionalCriteria additionalCriteria);

	}
}
