using System;

using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Tag
{
	/// <summary>
	/// Defines aptitude to convert text replacement.
	/// </summary>
	public interface ITextReplacementController
	{
		/// <summary>
		/// Converts text replacement.
		/// </summary>
		/// <param name="state">Conversion state for one to many replacements.</param>
		/// <param name="info">Info itendified by TextReplacement.DocumentID.</param>
		/// <param name="context">Context id where current conversion is occurring.</param>
		/// <param name="alignment">The alignment for external text replacements.</param>
		/// <param name="textReplacementObject">The text replacement.</param>
		/// <returns>True if the TR to be converted has been found, otherwise false.</returns>
		bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject);
	}
}
