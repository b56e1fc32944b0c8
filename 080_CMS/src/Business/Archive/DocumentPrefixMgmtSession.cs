using System;
using System.Collections;
using System.Linq;
using System.IO;
using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
    /// <summary>
    /// Serves document prefixes from an XML file and caches them until the file changes.
    /// </summary>
    public class DocumentPrefixMgmtSession : AMgmtSession
    {
        #region Fields

        /// <summary>
        /// Read once, when the session is built. If the key is missing the path is null,
        /// File.Exists returns false, and an empty list is served.
        /// </summary>
        private string prefixFile = CMSConfigurationSettings.AppSettings["cms.document.prefix.file"];
        private long lastReadTicks = 0;
        private ArrayList prefixList = null;

        #endregion Fields

        #region CTOR

        public DocumentPrefixMgmtSession()
        {
            
        }

        #endregion CTOR

        #region Overrides

        public override string Name
        {
            get { return "DocumentPrefixMgmtSession"; }
        }

        #endregion Overrides

        #region Public Methods

        public DocumentPrefixIterator GetAllDocumentPrefixes()
        {
            try
            {
                if (!File.Exists(this.prefixFile))
                {
                    // If file doesn't exist, just return an empty db.
                    return new DocumentPrefixIterator(new ArrayList());
                }

                // Find out if the file has been modified since last read.
                long thisTicks = File.GetLastWriteTime(this.prefixFile).Ticks;
                // The list is reloaded only when the file's write time is later than the last
                // load, or when nothing has been loaded yet. A file replaced by one with an older
                // timestamp is not reread.
                if (thisTicks > this.lastReadTicks || this.prefixList == null)
                {
                    // Load data from the file into our cached array list.
                    DocumentPrefixXMLReader prefixXMLReaer = new DocumentPrefixXMLReader();
                    this.prefixList = prefixXMLReaer.GetPrefixList(this.prefixFile);
                    this.lastReadTicks = thisTicks;
                }

                // Return a new iterator each time to preserve iterator state.
                return new DocumentPrefixIterator(this.prefixList);
            }
            catch (Exception e)
            {
                // The original exception is only in the log; callers get a CMSException with a
                // fixed message.
                CMSLogger.Logger.Error(e);
                throw new CMSException("DocumentPrefixMgmtSession: Failed to GetAllDocumentPrefixes");
            }
        }

        #endregion Public Methods
    }
}
