/*
 * Shows application message boxes captioned with the current domain name. Errors are logged first
 * and shown with a stop icon, and information messages are shown with an information icon.
 */
using System;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public static class OEMessageBox
    {
        /// <summary>
        /// Logs the text and the exception before showing the dialog. It returns the dialog result,
        /// which for a single OK button is normally OK.
        /// </summary>
        public static DialogResult ShowError( string errorText, Exception e )
        {
            CMSLogger.Logger.Error( errorText, e );
            return System.Windows.Forms.MessageBox.Show( errorText, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop );
        }

        public static void ShowInformation( string infoText )
        {
            MessageBox.Show( infoText, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information );
        }

    }
}
