/*
 * A plain holder that pairs a search term's text, empty by default, with its joining operator, AND
 * by default.
 */
namespace CMS.Ui.Search
{
	public class SearchTerm
	{
		private string andor = "AND";
		public string AndOr
		{
			get{return andor;}
			set{andor = value;}
		}
		private string term = string.Empty;
		public string Term
		{
			get{return term;}
			set{term = value;}
		}
		public SearchTerm(string andor, string term)
		{
			this.andor = andor;
			this.term = term;
		}
		public SearchTerm()
		{
		}
	}
}
