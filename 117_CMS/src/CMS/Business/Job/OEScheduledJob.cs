/*
 * Holds one scheduled job's id, type string, extra information text and start time as a
 * serializable value object behind IOEScheduledJob. The constructor passes every argument through
 * the public setters, and all four properties can still be reassigned afterwards.
 */
using System;

namespace CMS.Business.Job
{
	/// <summary>
	/// Scheduled Job for CMS
	/// </summary>
	[Serializable]
	public class OEScheduledJob : IOEScheduledJob
	{
		/// <summary>
		/// The constructor assigns every field, so these initial values are replaced as soon as an
		/// instance is built.
		/// </summary>
		int _id = -1;           
		string _type = String.Empty;
		string _additionalInformation = String.Empty;
        DateTime _startTime = DateTime.MinValue;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="additionalInformation"></param>
		/// <param name="startTime"></param>
		public OEScheduledJob( int id, 
                                string type, 
                                string additionalInformation, 
                                DateTime startTime )
		{
			ID = id;
			Type = type;
			AdditionalInformation = additionalInformation;
            // The startTime value is stored unchanged with no DateTimeKind check or conversion, so
            // callers must already pass UTC for StartTimeUtc to hold UTC.
            StartTimeUtc = startTime;
		}

		#region Properties
		public int ID
		{
			set { _id = value; }
			get { return _id; }
		}

        public string Type
		{
			set { _type = value; }
			get { return _type; }
		}

        public string AdditionalInformation
		{
			set { _additionalInformation = value; }
			get { return _additionalInformation; }
		}

        public DateTime StartTimeUtc
		{
			set { _startTime = value; }
			get { return _startTime; }
		}
		#endregion
	}
}
