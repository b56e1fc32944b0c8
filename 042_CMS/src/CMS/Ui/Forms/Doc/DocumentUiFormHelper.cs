/*
 * Reports a ValidationException by logging it first and then showing its message in an error box
 * captioned with DomainManager.Instance.Domain.
 */
using System.Windows.Forms;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.Doc
{
    public class DocumentUiFormHelper
    {
        public static void HandleValidationException(ValidationException ve, Form parent)
        {
            CMSLogger.Logger.Error(ve);
            // With a parent form the box is owned by that form; without one it is shown with no
            // owner.
            if (parent != null)
            {
                MessageBox.Show(parent, ve.Message, DomainManager.Instance.Domain,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(ve.Message, DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
