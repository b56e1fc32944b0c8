using System.ComponentModel;

namespace CMS.Business.InternalEmail
{
	/// <summary>
	/// Used for indentifying mail folders.
	/// </summary>
    public enum InternalMailFolder
    {
		/// <summary>Inbox folder.</summary>
        [Description("Inbox")] Inbox,
		/// <summary>Sent items folder.</summary>
        [Description("Sent Items")] Sent,
		/// <summary>Archived folder.</summary>
        [Description("Archived Items")] Archived,
		/// <summary>Search results folder.</summary>
        All
    }
}
