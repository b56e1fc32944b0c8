/*
 * Serializable holder for a list of document descriptors. The list starts empty, and the
 * constructor stores the reference it is given, which may be null.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentListActivityRequestData
    {
        private List<DataDriven.IDocumentInfoDescriptor> list = new List<DataDriven.IDocumentInfoDescriptor>();
        public List<DataDriven.IDocumentInfoDescriptor> List
        {
            get { return list; }
            set { list = value; }
        }

        public DocumentListActivityRequestData()
        {
        }

        public DocumentListActivityRequestData(List<DataDriven.IDocumentInfoDescriptor> list)
        {
            this.list = list;
        }
    }
}
