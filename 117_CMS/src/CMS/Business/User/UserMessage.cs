using System;

namespace CMS.Business.User
{
	/// <summary>
	/// Represents a user message returned from the services layer validateSessionId method
	/// </summary>
	[Serializable]
	public class UserMessage
	{
		/// <summary>
		/// Defaults to Normal so a message built with the parameterless constructor reports no
		/// special state.
		/// </summary>
		private UserStatusMessage _message = UserStatusMessage.Normal;
		private string _additionalText;
		private object _additionalObj;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public UserMessage()
        {
           
        }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Indicates a state that may effect the user</param>
		/// <param name="additionalText">Additional information related to the status message if required</param>
		/// <param name="additionalObj">Additional object with information related to the status message if required</param>
		public UserMessage(UserStatusMessage message, string additionalText, object additionalObj)
		{
			// All three values are kept as given; text and object may be null when the status
			// needs no extra detail.
			_message = message;
			_additionalText = additionalText;
			_additionalObj = additionalObj;
		}

		/// <summary>
		/// Indicates the state a user was potentially left in
		/// </summary>
		public UserStatusMessage Message
		{
			get { return _message; }
		}

		/// <summary>
		/// Additional text
		/// </summary>
		public string AdditionalText
		{
			get { return _additionalText; }
		}

		/// <summary>
		/// Any related object
		/// </summary>
		public object AdditionalObject
		{
			get { return _additionalObj; }
		}
	}
}
