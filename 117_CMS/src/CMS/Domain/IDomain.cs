/*
 * Read-only labels a domain supplies: case names in singular and plural, compound document names
 * and prefix, and the case title.
 */
namespace CMS.Domain
{
	public interface IDomain
	{
		string Domain { get; }
		string CaseSingular { get; }
		string CasePlural { get; }
		string CompoundDocumentCategory { get; }
		string CompoundDocumentPrefix { get; }
		string CompoundDocument { get; }
		string CaseTitle { get; }
	}
}
