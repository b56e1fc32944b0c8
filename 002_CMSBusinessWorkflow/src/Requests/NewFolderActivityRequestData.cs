/*
 * Serializable holder for a single folder name, which stays null unless set through the
 * constructor or the property.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class NewFolderActivityRequestData
    {
        private string folderName = null;
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        public NewFolderActivityRequestData()
        {
        }

        public NewFolderActivityRequestData(string folder)
        {
            folderName = folder;
        }
    }
}
