/*
 * Keeps a static registry of XtraReport definitions keyed by report name and variation, where each
 * report's Global entry is the base and variations come from a server report service.
 * Registrations write ReportInfo entries to a shared dictionary, and built-in ones also queue
 * every server-side variation of the same name on a shared BlockingCollection. A background task
 * started in the constructor drains that queue through DownloadReport. Creating or running a
 * report goes through PrepController, which refuses while downloads are pending, asks a prototype
 * controller built from the Global entry for the variation, and lets the chosen controller
 * construct the report. Dispose completes the queue and saves the store.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Exceptions;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using Common.Logging;
using DevExpress.Data;
using DevExpress.Data.Details;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Resources;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    public class XtraReportRegistryService : IReportRegistryService
    {
        /// <summary>
        /// Variation name of each report's base entry. GetReportID also uses it in place of a null
        /// or empty variation, so null, "" and "Global" all map to one key.
        /// </summary>
        private const string GlobalVariation = "Global";

        /// <summary>
        /// Target path for SaveLocalReportStore, under the current user's local application data
        /// folder.
        /// </summary>
        private static readonly string LocalReportStoreFile =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"IxmeVex\Client.ReportStore.xml");


        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IPermissionsRegistryService PermissionRegistry { get; set; }
        private static ILog Log = LogManager.GetLogger(typeof (XtraReportRegistryService));

        /// <summary>
        /// Static, so every instance shares one queue of reports waiting to be downloaded.
        /// OnUpdateReport passes only ReportName and Variation of each item to DownloadReport.
        /// </summary>
        private static BlockingCollection<ReportInfo> updateQueue = new BlockingCollection<ReportInfo>();

        /// <summary>
        /// Static store keyed by GetReportID, shared by all instances and guarded by
        /// localReportStoreLock. C# locks are re-entrant, so GetReport can call DownloadReport and
        /// RegisterReport while it already holds the lock.
        /// </summary>
        private static IDictionary<string, ReportInfo> localReportStore;


        private IReportService ReportService
        {
            // Resolved from the work item on every access rather than cached.
            get { return WorkItem.Services.Get<IReportService>(); }
        }

        private static object localReportStoreLock = new object();
        /// <summary>
        /// Serializes PrepController so that only one report is built at a time.
        /// </summary>
        private static object createReportLock = new object();


        private ILookup<string, ReportDefinitionInfo> _allServerReports;
        private ILookup<string, ReportDefinitionInfo> AllServerReports
        {
            get
            {
                // Fetched from the server on first use, then cached for the lifetime of this
                // instance. Grouping by report name lets one name yield several variations.
                if (_allServerReports == null)
                    _allServerReports = ReportService.FindReportDefinitions().ToLookup(rd => rd.ReportName);
                return _allServerReports;
            }
        }


        [InjectionConstructor]
        public XtraReportRegistryService()
        {
            // The store has to exist before any registration, because RegisterReport throws while
            // it is null.
            LoadLocalReportStore();
            
            // GetConsumingEnumerable blocks while the queue is empty. The loop ends only after
            // CompleteAdding has been called and the remaining items have been drained.
            System.Threading.Tasks.Task.Run(delegate
            {
                foreach (var ri in updateQueue.GetConsumingEnumerable())
                {
                    OnUpdateReport(ri);
                }
            });
        }


        ~XtraReportRegistryService()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Lets the consumer loop finish once the queued items are processed. Any Add after
                // this point throws InvalidOperationException.
                updateQueue.CompleteAdding();
                // Runs on both the Dispose path and the finalizer path, writing every entry in the
                // store to LocalReportStoreFile.
                SaveLocalReportStore();
            }
            disposed = true;
        }


        public TReport CreateReport<TReport>(string reportName)
        {
            return CreateReport<TReport>(reportName, (string)null);
        }

        public TReport CreateReport<TReport>(string reportName, string variationId)
        {
            return CreateReport<TReport>(reportName, new ReportContext(variationId));
        }

        public TReport CreateReport<TReport>(string reportName, ReportContext context)
        {
            IReportController re = PrepController(reportName, context);

            // A controller can construct without producing a report, and this check turns that
            // case into an exception. The cast throws InvalidCastException if TReport does not
            // match the built report.
            if (re.Report == null)
                throw new InvalidOperationException("No report generated");
            return (TReport)re.Report;

        }

        public IReportController RunReport(string reportName, ReportContext context)
        {
            // Unlike CreateReport, this returns the controller without checking that a report was
            // produced.
            return PrepController(reportName, context);
        }

        public bool ContainsReport(string reportName, string variationId)
        {
            // Uses the same key as registration, so a null or empty variation matches the Global
            // entry.
            if (localReportStore == null) return false;
            return localReportStore.ContainsKey(GetReportID(reportName, variationId));
        }

        
        public ReportInfo[] FindReports()
        {
            return FindReports(null);
        }

        public ReportInfo[] FindReports(string reportName)
        {
            if (localReportStore == null) return new ReportInfo[0];
            lock (localReportStoreLock)
            {
                // A null or empty name returns every entry, including all variations. The result
                // is an array taken under the lock, so later changes to the store do not affect
                // it.
                if (String.IsNullOrEmpty(reportName))
                {
                    return localReportStore.Select(kv => kv.Value).ToArray();
                }
                return localReportStore.Select(kv => kv.Value).Where(ri => ri.ReportName == reportName).ToArray();
            }
        }


        public void RegisterReport(ReportInfo reportInfo, object prototype)
        {
            lock (localReportStoreLock)
            {
                // If the ID is already registered, the stored ReportInfo replaces the caller's,
                // keeping its settings while the prototype supplies the new layout.
                if (localReportStore.ContainsKey(reportInfo.ReportID))
                {
                    // Make sure the local store contains correct information first
                    reportInfo = localReportStore[reportInfo.ReportID];
                }
            }
            RegisterReport(reportInfo, ReportDefinitionSource.Prototype, (XtraReport)prototype);
        }



        public void RegisterReport<TReport>(ReportInfo reportInfo)
        {
            reportInfo.DefinitionType = typeof(TReport);
            // checkForUpdate makes RegisterReport queue a download for every server-side variation
            // with this name; the background task then applies them.
            RegisterReport(reportInfo, ReportDefinitionSource.BuiltIn, null, true);
        }

        public void UnregisterReport(string reportName, string variationId)
        {
            if (localReportStore == null) throw new InvalidOperationException("The local report store has not been initialised yet.");

            string reportID = GetReportID(reportName, variationId);

            lock (localReportStoreLock)
            {
                // Removing an ID that is not registered does nothing.
                if (localReportStore.ContainsKey(reportID))
                {
                    localReportStore.Remove(reportID);
                }
            }
        }


        public void PublishReport(string reportName, string variationId, string displayName, object template)
        {
            var control = (XtraReport)template;
            // GetReport may download the entry, or fall back to the Global entry when the
            // variation exists neither locally nor on the server. In that fallback ri.Variation is
            // "Global", so the definition below is published under the Global context.
            var ri = GetReport(reportName, variationId);

            var data = new MemoryStream();
            // SaveLayout writes the report into the stream, and the same bytes go to the server
            // and into the local entry.
            control.SaveLayout(data);

            var rd = new ReportDefinition {ReportName = reportName, DisplayName = displayName, Context = ri.Variation, DefinitionData = data.ToArray()};
            EntityUtils.TimestampAsNew(rd, Thread.CurrentPrincipal.Identity.Name);

            ReportService.SaveReportDefinition(rd);
            // The local entry is updated only after the server save returns, so a save that throws
            // leaves the entry unchanged.
            ri.DisplayName = displayName;
            ri.Definition = data.ToArray();
        }


        public void RevertReport(string reportName)
        {
            // Only the Global entry is reverted; variation entries stay in the store.
            string reportID = GetReportID(reportName, GlobalVariation);
            lock (localReportStoreLock)
            {
                if(localReportStore.ContainsKey(reportID))
                {
                    try
                    {
                        // A MissingDataFault means nothing is published on the server, and the
                        // built-in definition is still restored below.
                        UnpublishReport(reportName, GlobalVariation);
                    }
                    catch (FaultException<MissingDataFault>)
                    {
                    }

                    var ri = localReportStore[reportID];
                    // Clearing Definition and re-registering as BuiltIn with checkForUpdate resets
                    // the source and queues the server variations again. Both update-check paths
                    // in RegisterReport return early, so the null definition does not throw.
                    ri.Definition = null;
                    RegisterReport(ri, ReportDefinitionSource.BuiltIn, null, true);
                }
            }
        }

        public void DownloadReport(string reportName, string variationId)
        {
            var serverRD = ReportService.GetReportDefinition(reportName, variationId);
            // When the server has no definition, the store is left untouched.
            if (serverRD == null) return;

            XtraReport prototype = null;
            ReportInfo newRI;

            // The base entry is always looked up under Global, whatever variationId is requested.
            string reportID = GetReportID(reportName, GlobalVariation);

            lock (localReportStoreLock)
            {
                // With a base entry, the new entry takes the base's flags, categories, type and
                // controller, and takes its names and bytes from the server. It is registered
                // without a prototype or an update check, so null DefinitionData makes
                // RegisterReport throw.
                if (localReportStore.ContainsKey(reportID))
                {
                    var base_ri = localReportStore[reportID];

                    newRI = new ReportInfo(reportName, variationId);
                    newRI.IsCustomisable = base_ri.IsCustomisable;
                    newRI.Categories = base_ri.Categories;
                    newRI.ShowInReportBrowser = base_ri.ShowInReportBrowser;
                    newRI.DefinitionType = base_ri.DefinitionType;
                    newRI.DisplayName = serverRD.DisplayName;
                    newRI.Description = serverRD.Description;
                    newRI.DefinitionSource = ReportDefinitionSource.Download;
                    newRI.Definition = serverRD.DefinitionData;
                    newRI.Controller = base_ri.Controller;
                    RegisterReport(newRI, ReportDefinitionSource.Download, null);
                    return;
                }
                // The report doesn't exist so we need to create it from the downloaded serialised data
                
                newRI = new ReportInfo(reportName, variationId);
                Exception ex = null;
                try
                {
                    // Without a base entry, the bytes have to deserialize into a report object.
                    // That object becomes the prototype whose layout and type RegisterReport
                    // records.
                    prototype = XtraReport.FromStream(new MemoryStream(serverRD.DefinitionData), false);
                }
                catch (Exception serverEx)
                {
                    ex = serverEx;
                }
                // Both a thrown exception and a null result end in the same
                // ReportRegistryException, which carries the original exception as inner exception
                // when there is one.
                if (prototype == null || ex != null)
                {
                    throw new ReportRegistryException(String.Format("Cannot load report '{0}' (variation: {1}) from server.", reportName, variationId), ex);
                }
                newRI.DisplayName = serverRD.DisplayName;
                newRI.Description = serverRD.Description;
                newRI.DefinitionType = prototype.GetType();
                RegisterReport(newRI, ReportDefinitionSource.Download, prototype);
            }
            
        }


        public void UnpublishReport(string reportName, string variationId)
        {
            ReportService.DeleteReportDefinition(reportName, variationId);
        }

        public void UpdateServerReports()
        {
            // Each server definition is queued for the background task rather than downloaded on
            // this thread. PrepController therefore refuses to build reports until the queue
            // drains.
            foreach (var sd in ReportService.FindReportDefinitions())
            {
                ReportInfo newRI = new ReportInfo(sd.ReportName, sd.VariationID) { DisplayName = sd.DisplayName, Description = sd.Description, DefinitionSource = ReportDefinitionSource.Download };
                updateQueue.Add(newRI);
            }
        }

        public void CustomiseReport(object prototype, CustomisationCompleteDelegate onComplete)
        {
            var control = (XtraReport) prototype;

            // The designer runs in its own child work item and is shown in the "ModalWindows"
            // workspace.
            WorkItem childWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            var view = childWorkItem.SmartParts.AddNew<ReportDesignerView3>();

            view.ChangesAccepted +=
                delegate(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<XtraReport> e)
                    {
                        // onComplete is optional; when given, it receives the edited report
                        // carried by the event.
                        if (onComplete != null) onComplete(e.Data);
                    };

            var reportIcon = Icon.FromHandle(IconResources.EditItem_16.GetHicon());
            childWorkItem.Workspaces["ModalWindows"].Show(view,
                new XtraWindowSmartPartInfo { Title = "Customising Report", Width = 900, Height = 700, Icon = reportIcon });
            reportIcon.Dispose();
            // ParentForm is null when the view is not hosted in a form, so it is checked before
            // maximizing.
            if (view.ParentForm != null) view.ParentForm.WindowState = FormWindowState.Maximized;
            view.OpenReport(control);
        }

        private void RegisterReport(ReportInfo reportInfo, ReportDefinitionSource source, XtraReport prototype, bool checkForUpdate = false)
        {
            // The guards run before the store check, so bad input fails with an argument exception
            // even when the store is missing.
            Guard.ArgumentNotNull(reportInfo, "reportInfo");
            Guard.ArgumentNotNullOrEmptyString(reportInfo.ReportName, "reportInfo.ReportName");
            Guard.ArgumentNotNullOrEmptyString(reportInfo.DisplayName, "reportInfo.DisplayName");
            if (prototype != null)
                Guard.TypeIsAssignableFromType(prototype.GetType(), typeof(XtraReport), "prototype");

            if (localReportStore == null) throw new InvalidOperationException("The local report store has not been initialised yet.");

            reportInfo.DefinitionSource = source;
            reportInfo.LastUpdatedOn = DateTime.Now;

            // Only Global entries get the default controller. A variation without its own
            // controller borrows the base's controller in GetReport.
            if (reportInfo.Controller == null && reportInfo.Variation == GlobalVariation)
            {
                // Install the basic controller for all global (ie non-variation specific) reports
                reportInfo.Controller = typeof (DefaultXtraReportController);
            }

            lock (localReportStoreLock)
            {
                // The entry is stored before its definition is settled, replacing any earlier
                // entry with the same ID.
                localReportStore[reportInfo.ReportID] = reportInfo;
            }

            // A prototype supplies the definition directly: its layout bytes and runtime type
            // overwrite the entry's Definition and DefinitionType.
            if (prototype != null)
            {
                var control = prototype;

                var data = new MemoryStream();
                control.SaveLayout(data);
                reportInfo.DefinitionType = prototype.GetType();
                reportInfo.Definition = data.ToArray();
                return;
            }

            // For built-in or downloaded entries, an update check takes the place of the
            // definition requirement. If the server lists the name, one download per server
            // variation is queued; otherwise nothing more happens.
            if (checkForUpdate && (source == ReportDefinitionSource.BuiltIn || source == ReportDefinitionSource.Download))
            {
                if (!AllServerReports.Contains(reportInfo.ReportName))
                    return;

                foreach (var sd in AllServerReports[reportInfo.ReportName])
                {
                    ReportInfo newRI = new ReportInfo(reportInfo.ReportName, sd.VariationID);
                    updateQueue.Add(newRI);
                }


                return;
            }

            // Reached only when there is no prototype and no update check; the entry is already in
            // the store when this throws.
            if (reportInfo.Definition == null)
            {
                throw new ReportRegistryException(String.Format("Report '{0}' has no definition.", reportInfo.ReportName));
            }
        }

        private void OnUpdateReport(ReportInfo reportInfo)
        {
            // Exceptions are logged rather than rethrown, because one escaping from here would end
            // the consumer loop and leave later queued items unprocessed.
            try
            {
                DownloadReport(reportInfo.ReportName, reportInfo.Variation);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to download server-side report definitions.", ex);
            }
        }


        /// <summary>
        /// Trace for variation "V": if "Name/V" is missing, a download is tried, and then the
        /// Global entry is fetched recursively. That recursive call throws ApplicationException if
        /// Global is still missing after its own download attempt. If "Name/V" still does not
        /// exist, the Global entry is returned; otherwise a null Controller on it is filled from
        /// the Global entry.
        /// </summary>
        private ReportInfo GetReport(string reportName, string variationId)
        {
            ReportInfo ri = null;


            lock (localReportStoreLock)
            {
                string reportID = GetReportID(reportName, variationId);
                if (!localReportStore.ContainsKey(reportID))
                {
                    DownloadReport(reportName, variationId);
                }
                if (localReportStore.ContainsKey(reportID))
                {
                    ri = localReportStore[reportID];
                }

                ReportInfo baseReport = null;
                if (variationId == GlobalVariation && ri == null)
                {
                    throw new ApplicationException(String.Format("Cannot find report definition: {0}", reportName));
                }
                if (variationId != GlobalVariation)
                {
                    baseReport = GetReport(reportName, GlobalVariation);
                }

                if (ri == null && variationId != GlobalVariation)
                {
                    return baseReport;
                }

                // Every store write in this class goes through RegisterReport, which always gives
                // Global entries a controller. So the right side is reached only for variations,
                // where baseReport is set.
                ri.Controller = ri.Controller ?? baseReport.Controller;
            }
            return ri;
        }

        
        private IReportController PrepController(string reportName, ReportContext context)
        {
            // As the message says, queued downloads may still bring in customisations, so building
            // is refused. With three items pending, the message ends "(3 remaining)".
            if (updateQueue.Count > 0)
            {
                throw new ReportRegistryException(String.Format(
                    "Please wait a moment for report customisations to download completely from the server and try again. ({0} remaining)", updateQueue.Count));
            }
            lock (createReportLock)
            {
                if (context == null) context = new ReportContext();
                // make sure we can get hold of the prototype
                var prototypeController = GetReport(reportName, GlobalVariation).MakeController();
                IReportController controller = null;
                try
                {
                    // The prototype controller sits in the work item's items only while this
                    // method runs. The finally block removes it, and the returned controller as
                    // well, even when construction throws.
                    WorkItem.Items.Add(prototypeController);
                    // Use the prototype controller to get the true variation id
                    string variationId = prototypeController.GetVariationID(context);
                    // make sure we have a version with the required variation to start with
                    var ri = GetReport(reportName, variationId);
                    // When the entry names a controller type, a fresh controller is made for the
                    // variation. GetReport fills that type from the Global entry when the
                    // variation has none.
                    if (ri.Controller != null)
                    {
                        controller = ri.MakeController();
                        WorkItem.Items.Add(controller);
                    }
                    else
                    {
                        // We can use the prototype report directly
                        controller = prototypeController;
                    }
                    controller.ReportInfo = ri;

                    controller.ConstructReport(context);

                }
                finally
                {
                    WorkItem.Items.Remove(prototypeController);
                    // When the prototype itself is returned, it is removed only once.
                    if (controller != prototypeController)
                    {
                        WorkItem.Items.Remove(controller);
                    }
                }
                return controller;
            }
        }

        private static string GetReportID(string reportName, string contextName)
        {
            // Example: ("Invoice", null) and ("Invoice", "") both give "Invoice/Global", while
            // ("Invoice", "V") gives "Invoice/V".
            if (String.IsNullOrEmpty(contextName)) contextName = GlobalVariation;
            return reportName + "/" + contextName;
        }


        private static void LoadLocalReportStore()
        {
            lock (localReportStoreLock)
            {
                // Creates an empty store only once; later instances keep the existing static
                // dictionary and its entries.
                if (localReportStore == null)
                {
                    localReportStore = new Dictionary<string, ReportInfo>();
                }
            }
        }

        /// <summary>
        /// NetDataContractSerializer writes CLR type information along with the data, so the
        /// concrete ReportInfo types are recorded in the output.
        /// </summary>
        private static NetDataContractSerializer xs = new NetDataContractSerializer();

        private static void SaveLocalReportStore()
        {
            // Nothing is written when no store exists. Otherwise the directory is created if
            // needed, and FileMode.Create replaces any previous file.
            if (localReportStore == null) return;
            lock (localReportStoreLock)
            {
                FileInfo fi = new FileInfo(LocalReportStoreFile);
                if (!fi.Directory.Exists) fi.Directory.Create();
                using (FileStream fs = new FileStream(LocalReportStoreFile, FileMode.Create))
                {
                    xs.Serialize(fs, localReportStore.Values.ToArray());
                }
            }
        }

        /// <summary>
        /// Compares two byte arrays by their MD5 digests. The result is true only when the digest
        /// lengths match and the loop reaches the end with no differing byte; a difference at index
        /// 5 stops i at 5 and gives false.
        /// </summary>
        private static bool AreHashEqual(byte[] a, byte[] b)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] aHash = md5.ComputeHash(a);
            byte[] bHash = md5.ComputeHash(b);
            bool hashesEqual = false;
            if (aHash.Length == bHash.Length)
            {
                int i = 0;
                while (i < aHash.Length && aHash[i] == bHash[i])
                {
                    i += 1;
                }
                if (i == aHash.Length)
                {
                    hashesEqual = true;
                }
            }
            return hashesEqual;
        }

    }



}
