using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The base of the client's forms and dialogs: a form scaled by its font, as the forms'
    /// designers lay them out.
    /// </summary>
    public class CMSForm : Form
    {
        public CMSForm()
        {
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
