using System;
using System.Collections.Generic;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.DataDriven;


namespace CMS.Business.Tag
{
	/// <summary>
	/// Contains the methods for interacting with TextReplacement info objects.
	/// </summary>
	public interface ITextReplacementManager
	{
        /// <summary>
        /// Returns a TextReplacementObject (which Is a IDictionary) containing all TextReplacements for the given info. Won't return null, but may return an empty
        /// object on errors.
        /// </summary>
        /// <param name="info">The current Delegate object (primaryentity) that is the parent for this textreplacement service</param>
        /// <param name="childInfo">
        /// Any child object of the above delegate info (e.g. primaryentity.individual('Bob Smith')
        /// </param>
        /// <param name="userInfo">The user information to validate access to the underlying delegate</param>
        /// <param name="documentTags">Any tags the document may use</param>
        /// <returns>A list of all TextReplacements based on the given info object and any related content</returns>
        TextReplacementObject GetTextReplacements(IDataDrivenInfo info, IDataDrivenInfo childInfo, IUserInfo userInfo, byte[] documentTags, Dictionary<string, string> answers);
	}
}
