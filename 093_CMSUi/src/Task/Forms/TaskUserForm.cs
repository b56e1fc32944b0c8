using CMS.Business.User;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Picks the user a task is assigned to, from the active users.
    /// </summary>
    public class TaskUserForm : UserSelectionForm
    {
        public TaskUserForm()
        {
            Role = string.Empty;
        }

        public IUserInfo User
        {
            get { return Value; }
            set { Value = value; }
        }
    }
}
