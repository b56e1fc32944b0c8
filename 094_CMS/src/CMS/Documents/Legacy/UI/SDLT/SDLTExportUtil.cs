/*
 * Exports the stamp duty land tax data for a case and opens it locally, as a snap-in under the
 * "Tools" product. The snap-in is offered only for a case descriptor when the "cms.sdlt.enabled"
 * setting is on. Invoke asks the SDLT management session for a server-side file, downloads it to a
 * temporary .xml file, logs that path and opens the file.
 */
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.SnapIn;
using CMS.Config;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Documents.Legacy.Shared.SDLT;
using CMS.Business.Doc.Transfer;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;

namespace CMS.Documents.Legacy.UI.SDLT
{
    public class SDLTExportUtil : ISnapIn
    {
        public string Product
        {
            get => "Tools";
        }

        public string Title
        {
            get => string.Empty;
        }

        public int Group
        {
            get => 1;
        }

        public int Importance
        {
            get => 1;
        }

        public string IconName
        {
            get => string.Empty;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // The cast gives null for any other object, and IsSupported limits the snap-in to case
            // descriptors.
            ICaseInfoDescriptor des = obj as  ICaseInfoDescriptor;
            ISDLTManagementSession session = SessionResolver.Resolve<ISDLTManagementSession>("SDLTManagementSession");

            // The returned name is the remote source passed to the download below.
            string remoteFileName = session.DownloadFile(des);
            string localFilename = Business.Doc.FileSystemLayer.GetTempDocumentName(".xml");

            FileTransferClient client = new FileTransferClient();
            client.Download(localFilename, remoteFileName, null);
            // The log line names the declaring class and the method, found by reflection, followed
            // by the temp file path.
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + localFilename + "'");

            DocumentOpenHelper.OpenDocument(localFilename);
            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            return obj is ICaseInfoDescriptor && CMSConfigurationSettings.GetConfigBoolean("cms.sdlt.enabled", false);
        }
    }
}
