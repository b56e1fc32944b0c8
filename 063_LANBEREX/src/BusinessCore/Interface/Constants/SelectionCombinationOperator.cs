/*
 * Tells how selected matter label IDs combine in a search.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	public enum SelectionCombinationOperator
	{
		All,
		Any,
	}
}
