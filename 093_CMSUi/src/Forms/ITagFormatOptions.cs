/*
 * Exposes a read-only tag format string together with a settable tag list.
 */
using System.Collections.Generic;

namespace CMS.Ui.Forms
{
	public interface ITagFormatOptions
	{
		string Format { get; }

		TagList List { get; set; }
	}
}
