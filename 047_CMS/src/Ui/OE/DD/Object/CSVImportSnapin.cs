/*
 * Offers an "Import from CSV..." action, which is shown only when a configuration switch is on (it
 * defaults to off). Invoke asks the user for a CSV file and then for an XML mapping file, and
 * passes both paths to CaseCSVImporter.ImportOrUpdate. Cancelling either dialog returns true with
 * an empty message. Any exception is logged and returns false with a general error message.
 */
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Server.Import;
using CMS.Ui.SnapIn;
using System;
using System.Windows.Forms;

namespace CMS.Ui.OE.DD.Object
{
    public class CSVImportSnapin : ISnapIn
    {
        /// <summary>
        /// Product
        /// </summary>
        public string Product
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get { return "Import from CSV..."; }
        }

        /// <summary>
        /// Group
        /// </summary>
        public int Group
        {
            get { return 1; }
        }

        /// <summary>
        /// Importance
        /// </summary>
        public int Importance
        {
            get { return 1; }
        }

        /// <summary>
        /// IconName
        /// </summary>
        public string IconName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// IsSupported
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // obj is compared with the Type object itself, so the snap-in matches only when the
            // caller passes typeof(IClientInfo), not an instance of it.
            return obj == typeof(IClientInfo) && 
                CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.case.import.snapin.enabled", false);
        }

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="userInfo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                // The out parameter is set at the start so every early return inside the try
                // already has a value. The catch block sets its own message.
                msg = string.Empty;
                //get the first selected file
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Import CSV";
                ofd.Multiselect = false;
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Filter = "CSV Documents (*.csv)|*.csv";
                // Cancelling is not an error: the method returns true and msg stays empty.
                if (ofd.ShowDialog() == DialogResult.Cancel)
                {
                    return true;
                }
                if (ofd.FileNames.Length == 0)
                {
                    return true;
                }

                //now get the mapping
                string csvFile = ofd.FileNames[0];
                // The CSV path is already saved in csvFile, so the dialog can be replaced for the
                // second prompt.
                ofd = new OpenFileDialog();
                ofd.Title = "Import Case Mapping File";
                ofd.Multiselect = false;
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Filter = "XML Documents (*.xml)|*.xml";
                if (ofd.ShowDialog() == DialogResult.Cancel)
                {
                    return true;
                }

                if (ofd.FileNames.Length == 0)
                {
                    return true;
                }

                CaseCSVImporter importer = new CaseCSVImporter();
                // The CSV path is passed first and the mapping file second.
                importer.ImportOrUpdate(csvFile, ofd.FileNames[0]);
                msg = "Success!";
                return true;
            }
            catch (Exception ex)
            {
                // This also catches failures from either dialog, not only from the importer.
                CMSLogger.Logger.Error(ex);
                msg = "An error occurred while trying to import the CSV file.";
                return false;
            }
        }
    }
}
