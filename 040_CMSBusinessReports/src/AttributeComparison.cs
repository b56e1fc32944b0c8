/*
 * Comparisons a report criterion can use; ReportsUtil maps each to operator text.
 */
namespace CMS.Business.Reports
{
	public enum AttributeComparison
	{
		EqualTo					= 0,
		NotEqualTo				= 1,
		LessThan				= 2,
		LessThanOrEqualTo		= 3,
		GreaterThan				= 4,
		GreaterThanOrEqualTo	= 5,
		Like					= 6,
		NotLike					= 7
	}
}
