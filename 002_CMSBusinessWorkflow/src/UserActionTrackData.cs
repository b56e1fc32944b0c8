using CMS.Business.User;

namespace CMS.Business.Workflow
{
    [System.Serializable]
    /// <summary>
    /// A class representing the data to be tracked in the user tracking data table.
    /// </summary>
    public class UserActionTrackData
    {
        private IUserInfo userInfo = null;
        /// <summary>
        /// Gets or sets a user.
        /// </summary>
        /// <value>A user.</value>
        public IUserInfo User
        {
            get { return userInfo; }
            set { userInfo = value; }
        }

        private string action = string.Empty;
        /// <summary>
        /// Gets or sets an action taken by the user.
        /// </summary>
        /// <value>An action taken by the user.</value>
        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        private string activity = string.Empty;
        /// <summary>
        /// Gets or sets the name of the activity.
        /// </summary>
        /// <value>The name of the actitivy.</value>
        public string ActivityName
        {
            get { return activity; }
            set { activity = value; }
        }

        private string displayName = string.Empty;
        /// <summary>
        /// Gets or sets the display name attribute of the activity.
        /// </summary>
        /// <value>The display name attribute of the activity.</value>
        public string DisplayName
        {
            get
            {
                return displayName;
            }

            set
            {
                displayName = value;
            }
        }

        /// <summary>
        /// Parameterless constructor leaves the user null and every string empty.
        /// </summary>
        public UserActionTrackData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserActionTrackData"/> class.
        /// </summary>
        /// <param name="userInfo">A user.</param>
        /// <param name="activity">The name of a workflow activity.</param>
        /// <param name="action">An action taken by the user.</param>
        public UserActionTrackData(IUserInfo userInfo, string activity, string action)
            : this(userInfo, activity, string.Empty, action)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserActionTrackData"/> class.
        /// </summary>
        /// <param name="userInfo">A user.</param>
        /// <param name="activity">The name of a workflow activity.</param>
        /// <param name="action">An action taken by the user.</param>
        public UserActionTrackData(IUserInfo userInfo, string activity, string displayName, string action)
        {
            // Assigns through the properties, so any later setter logic also applies on
            // construction.
            User = userInfo;
            ActivityName = activity;
            DisplayName = displayName;
            Action = action;
        }
    }
}
