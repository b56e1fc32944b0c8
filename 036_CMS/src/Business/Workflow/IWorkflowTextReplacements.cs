using System.Collections.Generic;
using System.Workflow.Runtime;

using CMS.Business.Tag;
using CMS.Business.Util;

namespace CMS.Business.Workflow
{
	/// <summary>
	/// Defines aptitude to get text replacements.
	/// </summary>
	public interface IWorkflowTextReplacements
	{
		/// <summary>
		/// Retrieves all text replacements to delivery with the info.
		/// </summary>
		/// <returns>List of text replacements to delivery.</returns>
		List<TextReplacement> TextReplacementVariables(InfoLite info);
	}
}
