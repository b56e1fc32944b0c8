using System;

namespace CMS.Hotdocs.Shared.DataType
{
	[Serializable]
	public class RefreshAnswerFilesMessage
	{
		/* This tells clients whether answer files are actively being
		 * refreshed in the background, or have just finished someplace else.
		 * This prevents the following scenario: 
		 * 
		 * Client A requests answer files to be refreshed. This triggers Web Services to
		 * refresh all reports on a separate thread and return a message that the answer files
		 * are being refreshed.
		 * 
		 * Client B asks about the status of answer files--are they refreshed right now?
		 * So Web Services go read the file on disk and returns the time it was refreshed.
		 * 
		 * Since Client A is also waiting on the answer file to be refreshed, it thinks
		 * everything is fine even though Client B had not seen the most up-to-date file.
		 */
		public bool Started { get; set; }
		/// <summary>
		/// Text shown to the client. Started says whether a refresh is still running or has already
		/// finished.
		/// </summary>
		public string Message { get; set; }
	}
}
