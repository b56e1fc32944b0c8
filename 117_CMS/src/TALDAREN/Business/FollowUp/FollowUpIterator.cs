using System.Collections;
using System.Xml.XPath;
using TALDAREN.Business.User;
using TALDAREN.Business.Util;
using TALDAREN.Util.EventArguments;
using TALDAREN.Util.Xml;

namespace TALDAREN.Business.FollowUp
{
	/// <summary>
	/// Iterator over an untyped list of follow-up objects. All behaviour comes from IteratorBase.
	/// </summary>
	public class FollowUpIterator : IteratorBase
	{
        public FollowUpIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
