/*
 * Maps follow-up types to display colours and builds the short follow-up summary for list rows. A
 * single instance, created in a static initializer, is reached through Instance. GetColor holds
 * the type-to-colour table; GetBackColor and GetForeColor are shortcuts over it, and GetDetails
 * combines them with the assigned user's name and due date. Colors and FollowUpTypes hand out
 * matching lists for pickers.
 */
namespace CMS.Ui.Case.Digest
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Text;
    using System.Drawing;

    using CMS.Business.FollowUp;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Ui.Util;

    public class FollowUpDisplayManager
    {
        #region Public Properties

        public static FollowUpDisplayManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Parallel to FollowUpTypes by index, e.g. index 0 pairs Salmon with Red, the same back
        /// colour GetColor uses; each read builds a new list.
        /// </summary>
        public List<Color> Colors
        {
            get
            {
                return new List<Color>()
                {
                    Color.Salmon,
                    Color.LightBlue,
                    Color.Gold,
                    Color.LightGreen,
                    Color.Orange,
                    Color.Violet,
                    Color.White
                };
            }
        }

        public List<FollowUpType> FollowUpTypes
        {
            get
            {
                return new List<FollowUpType>()
                {
                    FollowUpType.Red,
                    FollowUpType.Blue,
                    FollowUpType.Yellow,
                    FollowUpType.Green,
                    FollowUpType.Orange,
                    FollowUpType.Purple,
                    FollowUpType.Complete
                };
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        private FollowUpDisplayManager() { }

        #endregion

        #region Public Methods

        public Color GetBackColor(FollowUpType type)
        {
            return GetColor(type, true);
        }

        public Color GetForeColor(FollowUpType type)
        {
            return GetColor(type, false);
        }

        /// <summary>
        /// Every coloured type uses white text, e.g. Red with back true gives Salmon and with back
        /// false gives White.
        /// </summary>
        public Color GetColor(FollowUpType type, bool back)
        {
            switch (type)
            {
                case FollowUpType.Red:

                    return (back) ? Color.Salmon : Color.White;

                case FollowUpType.Blue:

                    return (back) ? Color.LightBlue : Color.White;

                case FollowUpType.Yellow:

                    return (back) ? Color.Gold : Color.White;

                case FollowUpType.Green:

                    return (back) ? Color.LightGreen : Color.White;

                case FollowUpType.Orange:

                    return (back) ? Color.Orange : Color.White;

                case FollowUpType.Purple:

                    return (back) ? Color.Violet : Color.White;

                case FollowUpType.Complete:
                // Complete and any unlisted type fall back to a white background with black text.
                default:

                    return (back) ? Color.White : Color.Black;
            }
        }

        public void GetDetails(IFollowUpInfo followUpInfo, ref string text, ref Color backColor, ref Color foreColor)
        {
            // No need to return anything
            if (followUpInfo.FollowUp == FollowUpType.Complete)
            {
                // For Complete the colour arguments keep whatever values the caller passed in.
                text = string.Empty;
                return;
            }

            backColor = GetBackColor(followUpInfo.FollowUp);
            foreColor = GetForeColor(followUpInfo.FollowUp);

            // Need a colleague to do the follow up
            IUserInfo userInfo = BusinessAdapter.Instance.User.GetUserByID(followUpInfo.FollowUpUserID);
            // When the assigned user is not found, the colours are already set but the text keeps
            // its incoming value.
            if (userInfo == null)
            {
                return;
            }

            StringBuilder details = new StringBuilder();
            details.Append(userInfo.FriendlyName);
            // A due date is appended only when later than DateTimeUtil.MIN_VALUE's date, giving
            // the friendly name followed by the local short date.
            if (followUpInfo.FollowUpDueDate.Date > DateTimeUtil.MIN_VALUE.Date)
            {
                details.Append(string.Format(" {0}", followUpInfo.FollowUpDueDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern))));
            }

            text = details.ToString().Trim();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Created once in a static initializer; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static FollowUpDisplayManager instance = new FollowUpDisplayManager();

        #endregion
    }
}
