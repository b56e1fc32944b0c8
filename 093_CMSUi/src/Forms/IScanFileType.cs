/*
 * Named filing target that files a document into the given fsId and infoId, taking its content
 * either from scan info or from a local file path.
 */
using System;

using CMS.Business.Scanning;

namespace CMS.Ui.Forms
{
    public interface IScanFileType
    {
        string Name { get; }

        void FileDocument(int fsId, int infoId, ScanInfo scanInfo, String newName);

        void FileDocument(int fsId, int infoId, String localFileName, String newName);
    }
}
