/*
 * Prints DevExpress report items as one channel of the distribution pipeline. The constructor
 * captures the current synchronization context, and DistributeItem, which DistributionService
 * calls from a background task, uses Send on that context so the print runs there while the worker
 * thread waits. The per-channel config holds PrinterSettings serialized to a string through
 * SerializationUtils, and a per-item DistributionArgs entry overrides it. Start and Complete do
 * nothing, so each item is printed on its own with no state kept between items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Library;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public class PrinterDistributor : IDistributor
    {
        /// <summary>
        /// Set only in the constructor, so printing always runs on the context of whichever thread
        /// created the distributor, not on the thread that calls DistributeItem.
        /// </summary>
        private SynchronizationContext _syncContext;

        public PrinterDistributor()
        {
            _syncContext = SynchronizationContext.Current;
        }

        public System.Windows.Forms.Control CreateInstructionUI(IDistributableItem item, WorkItem workItem)
        {
            // Printing offers no per-item instruction UI, so any call to this throws.
            throw new System.NotSupportedException();
        }

        public IDistributorConfigUI CreateConfigUI(WorkItem workItem, IDictionary<string, object> args)
        {
            // The view is built through the work item's smart parts, and the incoming args seed
            // its initial state before it is returned.
            var printerDistributorConfig = workItem.SmartParts.AddNew<PrinterDistributorConfigView>();
            printerDistributorConfig.InitView(args);
            return printerDistributorConfig;
        }

        /// <summary>
        /// Empty or whitespace data leaves PrinterSettings null, and then DistributeItem leaves the
        /// report's own printer settings untouched unless the item supplies its own.
        /// </summary>
        internal class PrinterDistributorConfig : IDistributorConfig
        {
            public PrinterDistributorConfig(string value)
            {
                if (!String.IsNullOrWhiteSpace(value))
                {
                    this.PrinterSettings = SerializationUtils.GetObject<PrinterSettings>(value);
                }
            }

            public PrinterSettings PrinterSettings { get; set; }

            public string SaveToString()
            {
                // Serializes whatever PrinterSettings holds, so the string can be passed back to
                // CreateConfig to rebuild the same config.
                return SerializationUtils.GetString<PrinterSettings>(PrinterSettings);
            }
        }

        public IDistributorConfig CreateConfig(string data)
        {
            return new PrinterDistributorConfig(data);
        }

        public bool IsStandard
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// DistributionService stores each item's result for this channel under this name in the
        /// result's Channels dictionary.
        /// </summary>
        public string ChannelName
        {
            get { return "Send to Print"; }
        }

        public string QuickDistributionChannelName
        {
            get { return "Quick Print"; }
        }


        public BarShortcut ShortcutKey
        {
            get { return null; }
        }

        public SuperToolTipSetupArgs ToolTipArgs
        {
            get { return null; }
        }




        /// <summary>
        /// Accepts XtraReport and any subclass of it, and DistributionService caches a positive
        /// answer per type.
        /// </summary>
        public bool CanDistribute(Type type)
        {
            return typeof(XtraReport).IsAssignableFrom(type);
        }

        public Bitmap Glyph
        {
            get { return null; }
        }

        public Bitmap LargeGlyph
        {
            get { return null; }
        }

        public ChannelDistributionResult DistributeItem(IDistributableItem distributable, IDistributorConfig config)
        {
            var distributorConfig = (PrinterDistributorConfig)config;
            // Assumes CanDistribute accepted the item's type; any other type throws here, and
            // DistributionService catches it and records a failed result for this channel.
            var report = (XtraReport)distributable.Distributable;
            PrinterSettings printerSettings = distributorConfig.PrinterSettings;
            // An item-level PrinterSettings argument takes precedence over the channel config, so
            // one item can go to a different printer.
            if (distributable.DistributionArgs.ContainsKey("LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.PrinterSettings")){
                printerSettings = (PrinterSettings)distributable.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.PrinterSettings"];
            }

            // Send waits until the delegate has finished on the captured context, so returning the
            // result below happens only after Print returns.
            _syncContext.Send(s1=>{     
                // When printing starts, the handler copies the printer name, copies, duplex mode
                // and default page settings onto the print document, but only when settings were
                // found.
                report.PrintingSystem.StartPrint += (sender, e) =>
                    {
                        if (printerSettings != null)
                        {
                            // hook up doc settings
                            e.PrintDocument.PrinterSettings.PrinterName = printerSettings.PrinterName;
                            e.PrintDocument.PrinterSettings.Copies = printerSettings.Copies;
                            e.PrintDocument.PrinterSettings.Duplex = printerSettings.Duplex;
                            e.PrintDocument.DefaultPageSettings = printerSettings.DefaultPageSettings;
                        }
                    };
                // The empty printer name leaves the choice to the defaults unless the StartPrint
                // handler above sets one.
                report.Print("");
            }, null);
            
            // A default result is returned on success; failures reach the caller as exceptions
            // instead.
            return new ChannelDistributionResult();
        }


        public bool CanDistribute(IDistributableItem item, IDictionary<string, object> args)
        {
            return true;
        }



        /// <summary>
        /// Printing keeps no state for a batch, so Complete and Start are both empty.
        /// </summary>
        public void Complete()
        {
        }

        public void Start(IDistributorConfig config)
        {
        }



    }
}
