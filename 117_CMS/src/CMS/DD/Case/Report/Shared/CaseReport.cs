/*
 * Serializable holder for a case report's name, output format and file-transfer location. The only
 * constructor sets the name and format. The location starts as an empty string until it is
 * assigned through its property.
 */
using System;
using CMS.Config;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using System.Workflow.Runtime;
using CMS.Business;
using Aspose.Cells;
using Aspose.Words;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReport : ICaseReport
    {
        public String FileTransferLocation
        {
            get
            {
                return this._fileTransferLocation;
            }
            set
            {
                this._fileTransferLocation = value;
            }
        }

        public String Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public CaseReportFormat Format
        {
            get
            {
                return this._format;
            }
            set
            {
                this._format = value;
            }
        }
        /// <summary>
        /// The default is empty rather than null, so reading the location before it is assigned
        /// returns "".
        /// </summary>
        private String _fileTransferLocation = String.Empty;
        private String _name = String.Empty;
        private CaseReportFormat _format = CaseReportFormat.EXCEL;

        public CaseReport(String name, CaseReportFormat format)
        {
            this._name = name;
            this._format = format;
        }
    }
}
