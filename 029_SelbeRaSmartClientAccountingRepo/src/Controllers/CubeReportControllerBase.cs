/*
 * Builds an OLAP cube on the server from a criteria string supplied by a subclass, downloads it to
 * a local temp file, and shows it in a non-modal analysis window. The calls depend on their order.
 * ConstructReport creates the view. Execute calls MakeCube and writes the cube data to a temp
 * file. DisplayReport reads the _cubeInfo and _cubeFile that Execute set, shows the window and
 * points the view at that file. The temp file is deleted when the view is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Properties;
using WindowSmartPartInfo = LANBEREX.SmartClient.Infrastructure.Library.UI.WindowSmartPartInfo;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public abstract class CubeReportControllerBase : XtraReportController
    {
        static readonly ILog Log =
            LogManager.GetLogger<CubeReportControllerBase>();

        /// <summary>
        /// Analysis view created in ConstructReport and returned by Report; DisplayReport
        /// dereferences it, so ConstructReport must run first.
        /// </summary>
        DataAnalysisView _report;
        /// <summary>
        /// Result of MakeCube; its UniqueID is used to download the cube data, and its OLAP
        /// connection string is the start of the view's connection string.
        /// </summary>
        CubeDataSetInfo _cubeInfo;
        string _cubeFile;       // Full pathname of cube file

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IDataAnalysisService DataAnalysisSvc { get; set; }

        /// <summary>
        /// Passed to MakeCube and also set as the view's cube name.
        /// </summary>
        protected abstract string CubeName { get; }
        /// <summary>
        /// Used as the analysis window's title.
        /// </summary>
        protected abstract string DisplayName { get; }
        protected abstract string Description { get; }

        #endregion
        #region Overrides

        public override void ConstructReport(ReportContext context)
        {
            _report = WorkItem.SmartParts.AddNew<DataAnalysisView>();
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.CubeName = CubeName;

            // Set window icon
            using (Icon icon = Icon.FromHandle(Resources.pivot_32x32.GetHicon()))
            {
                IWorkspace workspace = WorkItem.Workspaces["ModalWindows"];
                var smartPartInfo = new WindowSmartPartInfo
                {
                    Title = DisplayName,
                    Modal = false,
                    Width = 800,
                    Height = 600,
                    Icon = icon
                };
                // The view is shown before its connection is set; if a later step throws, the
                // catch below disposes this already visible view.
                workspace.Show(_report, smartPartInfo);
            }

            // Construct connection string
            try
            {
                // The inner Format appends a fixed catalog and cube name to the server's
                // connection string, and the outer Format puts the local cube path in place of any
                // {0} in the result. For example, "Data Source={0}" with path C:\Temp\a.tmp gives
                // "Data Source=C:\Temp\a.tmp;Initial Catalog=Accounting DataAnalysis;Cube
                // Name=TheCube;".
                string connectionString = string.Format(string.Format("{0};{1}",
                    _cubeInfo.OlapConnectionString,
                    "Initial Catalog=Accounting DataAnalysis;Cube Name=TheCube;"),
                    _cubeFile);

                _report.CubeFile = _cubeFile;
                _report.OLAPConnectionString = connectionString;

                // Delete cube file when the report is closed
                _report.Disposed += delegate
                {
                    try
                    {
                        // Runs when the view is disposed; a failed delete is only logged, with the
                        // exception and the path, so closing the window never throws from here.
                        File.Delete(_cubeFile);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorFormat("Failed to delete local cube file: {0}", ex, _cubeFile);
                    }
                };
            }
            catch
            {
                // Closes the half-configured window and then rethrows so the caller still sees the
                // failure.
                _report.Dispose();
                throw;
            }
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            string cubeCriteria = GetCubeCriteria();
            // The criteria string comes from the subclass; the returned info identifies the built
            // cube for the download below.
            _cubeInfo = DataAnalysisSvc.MakeCube(CubeName, cubeCriteria);

            using (Stream stream = DataAnalysisSvc.GetCubeData(_cubeInfo.UniqueID))
            {
                // GetTempFileName creates an empty, uniquely named file, so OpenWrite below writes
                // into it from the start with no old content left over.
                _cubeFile = Path.GetTempFileName();
                using (FileStream fileStream = File.OpenWrite(_cubeFile))
                {
                    // Copies the whole server stream; both streams are closed by the using blocks
                    // before DisplayReport hands the file to the view.
                    stream.CopyTo(fileStream);
                }
            }
        }

        protected abstract string GetCubeCriteria();

        public override object Report
        {
            get { return _report; }
        }

        #endregion

    }
}
