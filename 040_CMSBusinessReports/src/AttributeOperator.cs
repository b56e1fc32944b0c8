/*
 * Joins between report criteria; ReportsUtil renders them as AND or OR.
 */
namespace CMS.Business.Reports
{
	public enum AttributeOperator
	{
		And		= 0,
		Or		= 1
	}
}
