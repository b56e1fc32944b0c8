/*
 * Numeric priority where High is 0, so an ascending sort puts High first.
 */
namespace CMS.Business.Notification
	{
	public enum Priority { High = 0, Normal = 1, Low = 2 }
	}
