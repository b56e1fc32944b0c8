using System.ComponentModel;

namespace CMS.Business.Search
	{
	/// <summary>
	/// How the words in a search field combine; each Description holds the text shown for that
	/// option.
	/// </summary>
	public enum SearchFieldsAppendType
		{
		[Description("All of these words")]
		ALL_WORDS,
		[Description("Any of these words")]
		ANY_WORDS,
		[Description("This exact phrase")]
		EXACT_PHRASE,
		[Description("None of these words")]
		NO_WORDS
		}

	}
