using System.Runtime.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
  /// <summary>
  /// Data contract for getting entity data. An entity can be a person, a group of people (like a firm) or a technical entity (like a default employee).
  /// </summary>
  [DataContract] public class EntitySearchCriteria {
    /// <summary>
    /// Gets or sets the EntityID when querying by ID.
    /// </summary>
    /// <value>The EntityID to search on.</value>
    [DataMember] public long? EntityID { get; set; }
		/// <summary>
		/// Gets or sets the EntityType if searching for entities of a particular type.
		/// </summary>
		/// <value>The EntityType to search on.</value>
	  [DataMember] public EntityType? EntityType { get; set; }

		/// <summary>
		/// Gets or sets the quick search text.
		/// </summary>
		/// <value>The quick search text.</value>
    [DataMember] public string QuickSearchText { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether entities should be searched that are clients.
		/// </summary>
		/// <value><c>true</c> if client entities should be shown; otherwise, <c>false</c>.</value>
    [DataMember] public bool? IsClient { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether entities should be searched that are suppliers.
		/// </summary>
		/// <value><c>true</c> if supplier entities should be shown; otherwise, <c>false</c>.</value>
    [DataMember] public bool? IsSupplier { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether entities should be searched that are employees.
		/// </summary>
		/// <value><c>true</c> if employee entities should be shown; otherwise, <c>false</c>.</value>
    [DataMember] public bool? IsEmployee { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether entities should be shown that are flagged as deleted.
		/// </summary>
		/// <value><c>true</c> if deleted entities should be shown; otherwise, <c>false</c>.</value>
    [DataMember] public bool ShowDeleted { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether entities should be shown that are flagged as inactive.
		/// </summary>
		/// <value><c>true</c> if inactive entities should be shown; otherwise, <c>false</c>.</value>
    [DataMember] public bool ShowInactive { get; set; }
    /// <summary>
    /// Gets or sets the first name for individuals/people.
    /// </summary>
    [DataMember] public string FirstName { get; set; }
    /// <summary>
    /// Gets or sets the middlename for individuals/people.
    /// </summary>
    [DataMember] public string MiddleName { get; set; }
    /// <summary>
    /// Gets or sets lastname for individuals/people.
    /// </summary>
    [DataMember] public string LastName { get; set; }
    /// <summary>
    /// Gets or sets orgnisation name for firms
    /// </summary>
    [DataMember] public string OrganisationName { get; set; }
    /// <summary>
    /// Gets or sets orgnisation number for firms
    /// </summary>
    [DataMember] public string OrganisationNumber { get; set; }
    /// <summary>
    /// Address keywords used within the search.
    /// </summary>
    /// <value>The address keywords filter for the query.</value>
    [DataMember] public string AddressKeywords { get; set; }
    /// <summary>
    /// Gets or sets the contact keywords.
    /// </summary>
    /// <value>The contact keywords.</value>
    [DataMember] public string ContactKeywords { get; set; }

    /// <summary>
    /// Free-text field name used for ordering. It is not limited to the members above, so both ends
    /// must agree on valid names. OrderByDirection is a non-nullable SortOrder, so it always
    /// carries its enum default when not set. This shape mixes three-state bool? flags (IsClient,
    /// IsSupplier, IsEmployee, where null leaves the filter out) with two-state ShowDeleted and
    /// ShowInactive, which default to false.
    /// </summary>
    [DataMember] public string OrderByField { get; set; }
    [DataMember] public SortOrder OrderByDirection { get; set; }
  }
}
