using CMS.Business.Security.Shared;
namespace CMS.Business.Contact
{
  /// <summary>
  /// Represents the contract for Contact information
  /// </summary>
  public interface IContactInfo : System.ICloneable, CMS.Business.Util.IInfoProperties, CMS.Business.Util.IInfo
  {
    /// <summary>
    /// Authorization token
    /// </summary>
    AccessControlList AccessControlList { get; }

    /// <summary>
    /// The folder this contact belongs to
    /// </summary>
    int FolderId { get; set; }

    /// <summary>
    /// Reference That links it to a case
    /// </summary>
    string CaseReference { get; set; }

    /// <summary>
    /// Comment about the case
    /// </summary>
    string CaseComment { get; set; }
        
    /// <summary>
    /// The category this contact belongs to
    /// </summary>
    IContactCategoryInfo Category { get; set; }

    /// <summary>
    /// Last modified date
    /// </summary>
    System.DateTime LastModifiedDate { get; set; }

    /// <summary>
    /// Honourary Title.
    /// </summary>
    string Title { get; set; }

    #region Contact Information
    /// <summary>
    /// First line of contact address.
    /// </summary>
    string Address1 { get; set; }

    /// <summary>
    /// Second line of contact address.
    /// </summary>
    string Address2 { get; set; }

    /// <summary>
    /// Third line of contact address.
    /// </summary>
    string Address3 { get; set; }

    /// <summary>
    /// Fourth line of contact address.
    /// </summary>
    string Address4 { get; set; }

    /// <summary>
    /// Fifth Line of contact address.
    /// </summary>
    string Address5 { get; set; }

    /// <summary>
    /// Contact's Email Address
    /// </summary>
    string Email { get; set; }

    /// <summary>
    /// Contact's fax.
    /// </summary>
    string Fax { get; set; }

    /// <summary>
    /// Contact's mobile.
    /// </summary>
    string Mobile { get; set; }

    /// <summary>
    /// Note attached to this contact.
    /// </summary>
    string Notes { get; set; }

    /// <summary>
    /// Organisation of contact.
    /// </summary>
    string Organisation { get; set; }

    /// <summary>
    /// Phone number.
    /// </summary>
    string Phone { get; set; }

    /// <summary>
    /// Role within the organisation.
    /// </summary>
    string Position { get; set; }

    /// <summary>
    /// WWW address of contact.
    /// </summary>
    string Web { get; set; }

    /// <summary>
    /// Shortened variant of the address field
    /// </summary>
    string ShortAddress { get; }

    /// <summary>
    /// The long address needed by systems looking for a longer variant
    /// </summary>
    string LongAddress { get; }
    #endregion


    /// <summary>
    /// Provide descriptive identification of this instance.
    /// </summary>
    /// <returns>string</returns>
    string ToString();

    /// <summary>
    /// The prefix to a replacement, if any
    /// </summary>
    string EntityPrefix { get; set; }

    /// <summary>
    /// Gets the a specific prefix to one field
    /// </summary>
    /// <param name="alias">The alias</param>
    /// <returns>The prefix</returns>
    string MakePrefix(string alias);

    /// <summary>
    /// The attributes to name this contact
    /// </summary>
    System.Collections.ArrayList NamingAttributes { get; }

    /// <summary>
    /// The replacement prefix
    /// </summary>
    string ReplacementAlias { get; set; }
  }
}
