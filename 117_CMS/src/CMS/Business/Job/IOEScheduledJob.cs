/*
 * A scheduled job with an id, a type, extra text and a UTC start time.
 */
using System;

namespace CMS.Business.Job
{
	public interface IOEScheduledJob
	{
		int ID { get; set; }
		string Type { get; set; }
		string AdditionalInformation { get; set; }
		DateTime StartTimeUtc { get; set; }
	}
}
