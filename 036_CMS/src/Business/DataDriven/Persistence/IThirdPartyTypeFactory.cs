using System.Collections;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Defines aptitude to find and/or create value of third parties.
	/// </summary>
	public interface IThirdPartyTypeFactory
	{
		/// <summary>
		/// Validates third party value.
		/// </summary>
		void Validate();

		/// <summary>
		/// Creates new third party value.
		/// </summary>
		/// <param name="replacement">Replacement string.</param>
		/// <param name="alias">Third party alias.</param>
		/// <returns>Created value.</returns>
		object CreateValue(string replacement, string alias);
		
		/// <summary>
		/// Creates a third party value.
		/// </summary>
		/// <param name="value">Third party value.</param>
		/// <param name="replacement">Replacement.</param>
		/// <param name="alias">Third party alias.</param>
		/// <returns>True if create succeds, otherwise false.</returns>
		bool Create(ref object value, string replacement, string alias);

		/// <summary>
		/// Deletes third party value.
		/// </summary>
		/// <param name="id">Database id for value to delete.</param>
		/// <returns>True if delete succeed, otherwise false.</returns>
		bool Delete(int id);
		
		/// <summary>
		/// Finds third party value.
		/// </summary>
		/// <param name="id">Database id for wanted third party value.</param>
		/// <param name="replacement">To overwrite original third party replacement value.</param>
		/// <param name="alias">To overwrite original third party alias value.</param>
		/// <returns>Third party model asociated to given data.</returns>
		object Find(int id, string replacement, string alias);
		
		/// <summary>
		/// Finds third parties value by value properties.
		/// </summary>
		/// <param name="replacement">Third parties replacement.</param>
		/// <param name="alias">Third parties alias.</param>
		/// <returns>Array of third parties whose values match up.</returns>
		ArrayList Find(string replacement, string alias);
	}
}
