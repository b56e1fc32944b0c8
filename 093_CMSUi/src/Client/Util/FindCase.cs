/*
 * Defines which client field a search matches on, and four search steps, first, next, previous and
 * last, each taking case and whole-word flags and returning a bool.
 */
namespace CMS.Ui.Client.Util
{
	public enum FindClientOn
	{
		Name,
		Address,
		Reference,
		PPS,
		Phone,
		DOB
	}

	public interface IClientFind
	{
		bool FindFirst(string what, FindClientOn findOn, bool matchCase, bool matchWholeWord);
		bool FindNext(string what, FindClientOn findOn, bool matchCase, bool matchWholeWord);
		bool FindPrev(string what, FindClientOn findOn, bool matchCase, bool matchWholeWord);
		bool FindLast(string what, FindClientOn findOn, bool matchCase, bool matchWholeWord);
	}
}
