/*
 * A list row bound to one ActivityInfo: setting Activity writes the icon index, description,
 * source name, local date and owner name into the five cells, and, when the activity wraps a
 * follow-up, colours every cell from the follow-up type through FollowUpDisplayManager.
 */
namespace CMS.Ui.Case.Digest
{
    using System.Windows.Forms;
    using System.Drawing;

    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Ui.Util;

    using CMS.Business.FollowUp;
    using CMS.Ui.Case.Digest;

	public class ActivityListViewItem : ListViewItem
    {
        #region Fields

        private ActivityInfo activityInfo = null;

        #endregion Fields

        #region Properties

        public ActivityInfo Activity
        {
            get { return activityInfo; }
            // Assigning null throws at the first member access; the follow-up cell is always
            // cleared here.
            set
            {               
                activityInfo = value;

                // Set image using icon index 
                ImageIndex = value.Icon;
                SubItems[0].Text = activityInfo.Description;

                // Category
                SubItems[1].Text = value.Source.Name;

                // Date
                SubItems[2].Text = activityInfo.Timestamp.ToLocalDt().ToString(DateTimeUtil.DATE_FORMAT);

                // Due Date
                SubItems[3].Text = string.Empty;

                // User
                string userName = string.Empty;
                // The user cell stays blank when no user is found for the owner ID.
                IUserInfo userInfo = BusinessAdapter.Instance.User.GetUserByID(activityInfo.OwnerId);
                if (userInfo != null)
                {
                    userName = userInfo.FriendlyName;
                }
                SubItems[4].Text = userName;

                IFollowUpInfo followUp = activityInfo.Info as IFollowUpInfo;
                // Activities that do not wrap a follow-up keep their cell colours unchanged.
                if (followUp == null)
                {
                    return;
                }

                // These defaults survive for Complete follow-ups, because GetDetails then returns
                // without touching the colours.
                Color backColor = Color.White;
                Color foreColor = Color.Black;
                string backColorText = string.Empty;
                FollowUpDisplayManager.Instance.GetDetails(followUp, ref backColorText, ref backColor, ref foreColor);
                // Per-cell colours only show because UseItemStyleForSubItems is false.
                foreach (ListViewSubItem subItem in this.SubItems)
                {
                    subItem.BackColor = backColor;
                    subItem.ForeColor = foreColor;
                }

            }
        }

        #endregion Properties

        #region Constructor

        public ActivityListViewItem()
        {
            // Need to do this so that the subitems assume the color
            // given to the list view item
            UseItemStyleForSubItems = false;

            // Together with the cell every ListViewItem starts with, these four give five cells,
            // one per ActivityListView column.
            SubItems.Add(string.Empty);
            SubItems.Add(string.Empty);
            SubItems.Add(string.Empty);
            SubItems.Add(string.Empty);
        }


        #endregion    
   }
}
