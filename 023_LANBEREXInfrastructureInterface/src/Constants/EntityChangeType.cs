/*
 * Flag values for entity changes; Updates is 3, Added plus Updated.
 */
using System;

namespace LANBEREX.Infrastructure.Interface.Constants
{
	[Flags]
	public enum EntityChangeType
	{
		Added = 1,
		Updated = 2,
		Deleted = 4,
		Updates = Added | Updated,
		Deletes = Deleted
	}
}
