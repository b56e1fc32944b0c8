using CMS.Ui.Forms.OldListView;
using CMS.Business.User;
using CMS.Business.Dictation;
using CMS.Ui.Images;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.TreeListView
{
	/// <summary>
	/// User treenode
	/// </summary>
	public class UserTreeListNode : BaseTreeListNode
	{
		/// <summary>
		/// User
		/// </summary>
		public IUserInfo User
		{
			get { return this.userInfo; }
			set
			{
				this.userInfo = value;
				this.Text = value.FriendlyName;

				// The five value columns stay blank on a user row, so only the dictation rows
				// below it show priority, length, creator, date and status.
				this.SubItems[0].Text = string.Empty;
				this.SubItems[1].Text = string.Empty;
				this.SubItems[2].Text = string.Empty;
				this.SubItems[3].Text = string.Empty;
				this.SubItems[4].Text = string.Empty;
			}
		}

		/// <summary>
		/// user Info
		/// </summary>
		IUserInfo userInfo = null;

		/// <summary>
		/// construct a UserTreeListNode
		/// </summary>
		/// <param name="userInfo">user information</param>
		public UserTreeListNode(IUserInfo userInfo)
		{
			this.User = userInfo;
			this.ImageIndex = CMSImageList.Instance.User;
		}

		/// <summary>
		/// Check this user contains dictation information.
		/// </summary>
		/// <param name="dictationInfo">dictationInfo</param>
		/// <returns>true can be contain;false can not be contain</returns>
		public bool Contains(DictationInfo dictationInfo)
		{
            // Matching is by ID, not by reference, so a freshly fetched copy of a dictation
            // already shown is still found. Every child is cast to DictationTreeListNode, so
            // another node type here throws.
            foreach (DictationTreeListNode dc in Nodes)
            {
                if (dc.Dictation.ID == dictationInfo.ID)
                {
                    return true;
                }
            }//end of for

			return false;
		}
	}
}
