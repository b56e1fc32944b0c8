/*
 * Drives Outlook through COM interop to open prefilled compose windows, read the default new-mail
 * body into a temp file, and build property names scoped to this machine and the logged-on user.
 * Each Outlook method creates its own Application, logs on to the MAPI namespace and works on one
 * mail item. In its finally block it releases the item, logs off and releases the namespace, then
 * releases the application, ignoring any cleanup errors. The SendMail overloads report failures by
 * logging and showing a warning, while Signature logs and returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.NetworkInformation;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using CMS.Business;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Ui.Office.AddIns;

namespace CMS.Ui.Forms
{
    public class OutlookCOMManager
    {
        /// <summary>
        /// Created once when the type is initialised and shared through Instance.
        /// </summary>
        private static OutlookCOMManager _instance = new OutlookCOMManager(); 

        public static OutlookCOMManager Instance { get { return OutlookCOMManager._instance; } }

        /// <summary>
        /// Joins the addresses with "; " placed only between entries; for example, ["a@x", "b@y"]
        /// gives "a@x; b@y", and an empty list gives "".
        /// </summary>
        public string EmailString( List<string> values )
        {
            StringBuilder sb = new StringBuilder();
            foreach ( string email in values )
            {
                if ( sb.Length != 0 )
                    sb.Append( "; " );
                sb.Append( email );
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens a compose window for the user to finish rather than sending it. Attachment keys
        /// are file paths, and their values become the attachment display names. The body is
        /// changed only when there is a message or a non-empty conversation id.
        /// </summary>
        public void SendMail( Dictionary<string, string> attachments, List<string> to, List<string> cc, List<string> bcc, string subject, string message, Guid conversationId )
        {
            Microsoft.Office.Interop.Outlook.Application outlook = null;
            _NameSpace nameSpace = null;
            _MailItem mailItem = null;
            try
            {
                outlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                nameSpace = outlook.GetNamespace("mapi");

                // Logs on with no profile or password, allowing the profile dialog and a new
                // session.
                nameSpace.Logon(null, null, true, true);

                mailItem = ( _MailItem )outlook.CreateItem( Microsoft.Office.Interop.Outlook.OlItemType.olMailItem );
                // Subjects are single-line, so each newline becomes a space; for example, "Line1"
                // + NewLine + "Line2" gives "Line1 Line2".
                mailItem.Subject = subject.Replace( Environment.NewLine, " " );

                object missing = System.Type.Missing;

                // Null or empty lists leave the corresponding recipient field untouched.
                if ( to != null && to.Count != 0 )
                {
                    mailItem.To = this.EmailString( to );
                }

                if ( cc != null && cc.Count != 0 )
                {
                    mailItem.CC = this.EmailString( cc );
                }

                if ( bcc != null && bcc.Count != 0 )
                {
                    mailItem.BCC = this.EmailString( bcc );
                }

                // The item is displayed before its body is read, so SetConversation receives the
                // body that Outlook has already filled in.
                mailItem.Display( false );

                if ( !string.IsNullOrEmpty( message ) || conversationId != Guid.Empty )
                {
                    if ( mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML || mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText )
                    {
                        // Carriage returns become <br /> so line breaks survive in HTML. Rich-text
                        // items also go through HTMLBody.
                        if ( message != null )
                            message = message.Replace( "\r", "<br />" );
                        mailItem.HTMLBody = MailItemUtil.SetConversation( mailItem.HTMLBody, MailItemUtil.OutlookBodyFormat.HTML, message, MailItemUtil.EVOLVE_PLATFORM, conversationId );
                    }
                    else
                    {
                        mailItem.Body = MailItemUtil.SetConversation( mailItem.Body, MailItemUtil.OutlookBodyFormat.Plain, message, MailItemUtil.EVOLVE_PLATFORM, conversationId );
                    }
                }

                if ( attachments != null )
                {
                    foreach ( string attachmentName in attachments.Keys )
                    {
                        // Passes the key as the source path and the value as the display name,
                        // leaving type and position at their defaults.
                        mailItem.Attachments.Add( attachmentName, missing, missing, attachments[ attachmentName ] );
                    }
                }

            }
            catch ( System.Exception e )
            {
                // This default text is replaced when the exception message contains a known
                // phrase. If both phrases match, the attachment-size text wins because it is
                // checked last.
                string text = "An unexpected error occurred while attempting to send the email. Please make sure that IxmeVex and Outlook are being run with the same permissions. \n\nIf the problem persists contact a member of technical support.";

                if ( e.Message.IndexOf( "A dialog box is open", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    text = "A dialog box is open in Outlook. Please close it and try sending the email again.";

                if ( e.Message.IndexOf( "The file you're attaching is bigger than the server allows", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    text = "This email contains attachments greater than the size allowed by your email provider.";

                // The exception is logged and shown but not rethrown, so the caller cannot tell
                // that sending failed.
                CMSLogger.Logger.Error( e );
                System.Windows.Forms.MessageBox.Show( text, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            finally
            {
                // Releases in reverse order of creation: item, then namespace (after Logoff), then
                // application. Errors here are swallowed so cleanup never hides the earlier
                // outcome.
                try
                {
                    if (mailItem != null)
                        Marshal.ReleaseComObject(mailItem);

                    if (nameSpace != null)
                    {
                        nameSpace.Logoff();
                        Marshal.ReleaseComObject(nameSpace);
                    }

                    if (outlook != null)
                    {
                        Marshal.ReleaseComObject(outlook);
                    }

                }
                catch (System.Exception)
                {
                    // Ignore
                }
            }
        }

        /// <summary>
        /// Opens a compose window from the given template file instead of a blank item. With a
        /// non-empty conversation id it adds only the conversation marker (empty message) and
        /// passes the domain name where the other overload passes MailItemUtil.EVOLVE_PLATFORM.
        /// </summary>
        public void SendMail( string filename, Guid conversationId )
        {
            Microsoft.Office.Interop.Outlook.Application outlook = null;
            _NameSpace nameSpace = null;
            _MailItem mailItem = null;
            try
            {
                outlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                nameSpace = outlook.GetNamespace( "mapi" );

                nameSpace.Logon( null, null, true, true );

                mailItem = ( _MailItem )outlook.CreateItemFromTemplate( filename, System.Type.Missing );

                mailItem.Display( false );

                if ( conversationId != Guid.Empty )
                {
                    if ( mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML || mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText )
                    {
                        mailItem.HTMLBody = MailItemUtil.SetConversation( mailItem.HTMLBody, MailItemUtil.OutlookBodyFormat.HTML, string.Empty, DomainManager.Instance.Domain, conversationId );
                    }
                    else
                    {
                        mailItem.Body = MailItemUtil.SetConversation( mailItem.Body, MailItemUtil.OutlookBodyFormat.Plain, string.Empty, DomainManager.Instance.Domain, conversationId );
                    }
                }
            }
            catch ( System.Exception e )
            {
                CMSLogger.Logger.Error( e );
 
                string text = "An unexpected error occurred while attempting to send the email. \nPlease try again and if the problem persists contact a member of technical support.";
                // The phrase is written in capitals, but the comparison ignores case.
                if ( e.Message.IndexOf( "A DIALOG BOX IS OPEN. CLOSE IT AND TRY AGAIN.", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    text = "A dialog box is open in Outlook. Please close it and try sending the email again.";

                System.Windows.Forms.MessageBox.Show( text, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            finally
            {
                try
                {
                    if (mailItem != null)
                        Marshal.ReleaseComObject(mailItem);

                    if (nameSpace != null)
                    {
                        nameSpace.Logoff();
                        Marshal.ReleaseComObject(nameSpace);
                    }

                    if (outlook != null)
                    {
                        Marshal.ReleaseComObject(outlook);
                    }

                }
                catch (System.Exception)
                {
                    // Ignore
                }
            }
        }

        /// <summary>
        /// Creates and displays a blank mail so Outlook fills its default body, writes that body to
        /// a temp .html or .txt file, discards the item and returns the path. It returns "" if the
        /// body is empty and null on any error.
        /// </summary>
        public string Signature()
        {
            Microsoft.Office.Interop.Outlook.Application outlook = null;
            _NameSpace nameSpace = null;
            _MailItem mailItem = null;
            try
            {
                outlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                nameSpace = outlook.GetNamespace("mapi");

                nameSpace.Logon(null, null, true, true);

                mailItem = ( _MailItem )outlook.CreateItem( Microsoft.Office.Interop.Outlook.OlItemType.olMailItem );
                mailItem.Display( false );

                string fileName = string.Empty;

                if ( mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML || mailItem.BodyFormat == Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText )
                {
                    if ( !string.IsNullOrEmpty( mailItem.HTMLBody ) )
                    {
                        // The temp file is not deleted here and remains after the method returns.
                        fileName = FileSystemLayer.GetTempFileName( ".html" );
                        StreamWriter sw = new StreamWriter( fileName );
                        sw.Write( mailItem.HTMLBody );
                        sw.Flush();
                        sw.Close();
                        CMSLogger.Logger.Debug( MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'" );
                    }
                }
                else
                {
                    if ( !string.IsNullOrEmpty( mailItem.Body ) )
                    {
                        fileName = FileSystemLayer.GetTempFileName( ".txt" );
                        StreamWriter sw = new StreamWriter( fileName );
                        sw.Write( mailItem.Body );
                        sw.Flush();
                        sw.Close();
                        CMSLogger.Logger.Debug( MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'" );
                    }
                }

                // Closing with olDiscard drops the item without saving it, so no draft is left
                // behind.
                mailItem.Close( OlInspectorClose.olDiscard );

                return fileName;
            }
            catch ( System.Exception e )
            {
                CMSLogger.Logger.Error( e );
                return null;

            }
            finally
            {
                try
                {
                    if (mailItem != null)
                        Marshal.ReleaseComObject(mailItem);

                    if (nameSpace != null)
                    {
                        nameSpace.Logoff();
                        Marshal.ReleaseComObject(nameSpace);
                    }

                    if (outlook != null)
                    {
                        Marshal.ReleaseComObject(outlook);
                    }

                }
                catch (System.Exception)
                {
                    // Ignore
                }
            }
        }

        /// <summary>
        /// Cache for PropertyNamespace; an empty value means it has not been computed yet.
        /// </summary>
        static string PROPERTY_NAMESPACE = string.Empty;

        /// <summary>
        /// Built on first use as "&lt;physical address&gt;:&lt;user ID&gt;" and cached for the life
        /// of the process. The address comes from the first interface that gives a non-empty
        /// address string. For example, address 001122334455 and user ID 42 give "001122334455:42".
        /// </summary>
        public static string PropertyNamespace
        {
            get 
            {
                if ( string.IsNullOrEmpty( PROPERTY_NAMESPACE ) )
                {
                    string macAddress = string.Empty;

                    foreach ( NetworkInterface iface in NetworkInterface.GetAllNetworkInterfaces() )
                    {
                        if ( string.IsNullOrEmpty( macAddress ) )
                        {
                            IPInterfaceProperties adapterProperties = iface.GetIPProperties();
                            macAddress = iface.GetPhysicalAddress().ToString();
                        }
                    }

                    // Needs Authentication.Instance.LoggedOnUser to be set on first access.
                    // Whatever user is logged on at that moment stays in the cached value.
                    PROPERTY_NAMESPACE = string.Format( "{0}:{1}", macAddress, Authentication.Instance.LoggedOnUser.ID );
                }
                return PROPERTY_NAMESPACE;
            }
        }

        /// <summary>
        /// Prefixes a value with the namespace; with the example above, PropertyName("Status")
        /// gives "001122334455:42:Status".
        /// </summary>
        public string PropertyName( string value )
        {
            return string.Format( "{0}:{1}", PropertyNamespace, value );
        }
    }
}
