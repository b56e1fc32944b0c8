/*
 * Builds an info object whose id is INVALID_ID and whose name and ModelId are both empty strings.
 */
using CMS.Business.Util;

namespace CMS.Business.CallLog
{
	[System.Serializable]
	public class AttachmentDummyInfo : InfoBase
	{
		public AttachmentDummyInfo() : base(INVALID_ID, string.Empty)
		{
		}

		public override string ModelId
		{
			get
			{
				return string.Empty;
			}
		}
	}
}
