namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	/// A word of a parsed HTML text: the word itself, the markup and blanks before it (prefix)
	/// and the punctuation after it (suffix).
	/// </summary>
	class Word
	{
		public Word(string word, string prefix, string suffix)
		{
			Text = word;
			Prefix = prefix;
			Suffix = suffix;
		}

		public string Text { get; private set; }

		public string Prefix { get; private set; }

		public string Suffix { get; private set; }

		public override string ToString()
		{
			return Prefix + Text + Suffix;
		}
	}
}
