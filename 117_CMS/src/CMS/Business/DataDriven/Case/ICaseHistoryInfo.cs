/*
 * Describes one case history entry: the case it belongs to by id, the acting user, an action with
 * notes, and a timestamp.
 */
using System;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Case
{
	/// <summary>
	/// Summary description for ICaseHistoryInfo.
	/// </summary>
	public interface ICaseHistoryInfo : IInfo
	{
		int	CaseId { get; set; }
		IUserInfo User { get; set; }

		string Action { get; set; }
		string Notes { get; set; }

		DateTime Timestamp 
			{
			get;
			set;
			}

		// Display properties
		string TimestampDisplay { get; }

		/// <summary>
		/// Read-only here, so implementers decide which entries count as audit entries.
		/// </summary>
		bool IsAudit { get; }
		}
	}
