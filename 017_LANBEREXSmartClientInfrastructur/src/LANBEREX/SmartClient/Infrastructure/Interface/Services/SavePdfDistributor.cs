/*
 * Saves each report item as a PDF file in a local folder and can merge all files of one run into a
 * single PDF with Aspose.Pdf. DistributionService calls Start once per run, then DistributeItem
 * for each item, then Complete. Between those calls the instance keeps the config, the set of
 * paths written in this run and the list of files waiting to be merged, so on one instance the
 * calls have to come in that order. The config is a data contract turned into a string by
 * SerializationUtils. Complete merges the collected files in the order they were written, saves
 * the result as CollationKey.pdf in the configured folder and then deletes the individual files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Pdf;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using System.Drawing;
using System.IO;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Library;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Module.Views;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public class SavePdfDistributor : IDistributor
    {
        /// <summary>
        /// The three DataMember properties are what SerializationUtils writes and reads, so a new
        /// setting needs DataMember too or it will not survive SaveToString and CreateConfig.
        /// </summary>
        [DataContract]
        internal class SavePdfDistributorConfig : IDistributorConfig
        {
            /// <summary>
            /// A constructor cannot replace itself, so it deserializes a second instance and copies
            /// its three values across; empty or whitespace input leaves a null folder, a null key
            /// and no collation.
            /// </summary>
            public SavePdfDistributorConfig(string value)
            {
                if(!String.IsNullOrWhiteSpace(value))
                {
                    var data = SerializationUtils.GetObject<SavePdfDistributorConfig>(value);
                    LocalFolderPath = data.LocalFolderPath;
                    CollateToSinglePdf = data.CollateToSinglePdf;
                    CollationKey = data.CollationKey;
                }
            }

            [DataMember]
            public string LocalFolderPath { get; set; }

            [DataMember]
            public bool CollateToSinglePdf { get; set; }

            [DataMember]
            public string CollationKey { get; set; }

            public string SaveToString()
            {
                return SerializationUtils.GetString<SavePdfDistributorConfig>(this);
            }
        }

        private SavePdfDistributorConfig _config;

        #region IDistributorConfigurable Members


        /// <summary>
        /// Saving to PDF has no per-item instruction UI, so any call to this throws.
        /// </summary>
        public System.Windows.Forms.Control CreateInstructionUI(IDistributableItem item, WorkItem workItem)
        {
            throw new System.NotSupportedException();
        }

        public IDistributorConfigUI CreateConfigUI(WorkItem workItem, IDictionary<string, object> args)
        {
            // The config view is built through the work item's smart parts and initialised from
            // the args before it is returned.
            var control = workItem.SmartParts.AddNew<SavePdfDistributorConfigView>();
            
            control.InitView(args);

            return control;
        }

        #endregion

        #region IDistributor members

        public bool IsStandard
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// A user friendly name for use in identifying and selecting the distributor.
        /// </summary>
        public string ChannelName
        {
            // DistributionService also uses this name as the key for this channel's result on each
            // item.
            get { return "Send to PDF"; }
        }

        public string QuickDistributionChannelName
        {
            get { return "Quick Save to PDF"; }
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
        /// Accepts XtraReport and any subclass; other types cannot be exported.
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
            // Also stored in the field, replacing what Start stored; Complete reads the field
            // later.
            _config = (SavePdfDistributorConfig)config;
            XtraReport report = (XtraReport)distributable.Distributable;

            string filePath = _config.LocalFolderPath;

            // An item-level folder argument overrides the configured folder, but Complete still
            // writes the merged file to the configured folder.
            if (distributable.DistributionArgs.ContainsKey("LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.LocalFolderPath"))
            {
                filePath = (string) distributable.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.LocalFolderPath"];
            }
            
            // Creates the folder along with any missing parent folders, and leaves an existing
            // folder alone.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // Throws if the item has no title argument. Characters that are invalid in a file name
            // are removed, so for example "Q1/Q2" becomes "Q1Q2". When two items in one run have
            // matching cleaned titles, the later one is given a numbered suffix.
            string fileName = distributable.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"].ToString();
            char[] invalidChars = Path.GetInvalidFileNameChars();
            fileName = new string(fileName.Where(c => !invalidChars.Contains(c)).ToArray());
            // name file name part
            var downloadFilePath = Path.Combine(filePath, fileName + ".pdf");
            // For example, if "Report.pdf" is already in this run's set, suffix goes to 2 and the
            // path becomes "Report (2).pdf", then 3 and so on until Add succeeds; the set ignores
            // case. When the set is null, as before Start or after Complete, no check is made.
            int suffix = 1;
            while (_savedFiles != null && !_savedFiles.Add(downloadFilePath))
            {
                suffix++;
                downloadFilePath = Path.Combine(filePath, fileName + " (" + suffix + ").pdf");
            }
            
            // save locally to the local path
            using (var fs = new FileStream(downloadFilePath, FileMode.Create))
            {
                // FileMode.Create overwrites a file already on disk, such as one left by an
                // earlier run, because the set only tracks paths written in this run.
                report.ExportToPdf(fs);
            }  
            
            // if we're collating (technically we probably don't need a boolean since we could use the value of
            // _collationKey)
            if (_config.CollateToSinglePdf)
            {                
                // The list keeps the write order, and Complete merges the pages in that order.
                _collatedFiles.Add(downloadFilePath);             
            }

            return new ChannelDistributionResult();
        }
        
        public bool CanDistribute(IDistributableItem item, IDictionary<string, object> args)
        {
            return true;
        }

        public void Start(IDistributorConfig config)
        {
            _config = (SavePdfDistributorConfig)config;
            // A new case-insensitive set for each run, so suffix numbering starts over every time
            // Start is called.
            _savedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            
            // if we're collating, then reset the collated files
            if (!_config.CollateToSinglePdf)
            {
                return;
            }

            // The list is cleared only when collating; without collation it is never read, since
            // Complete returns early.
            _collatedFiles.Clear();           
        }


        // recognises if we need to do something after completing (ie. the SinglePdf)
        private IList<string> _collatedFiles = new List<string>();

        // paths written between Start and Complete, so that matching titles in one run do not share a file
        private HashSet<string> _savedFiles;

        public void Complete()
        {
            // Cleared before the collation check, so any DistributeItem call after this skips the
            // duplicate-name check.
            _savedFiles = null;

            // if no collation, do nothing
            if (!_config.CollateToSinglePdf)
            {
                return;
            }
      
            // An empty Aspose document that gets each source file's pages appended in list order.
            var output = new Document();

            // Source documents stay open in this list until the output has been saved, and only
            // then are they disposed.
            var disposable = new List<Document>();
            foreach (var file in _collatedFiles)
            {
                var doc = new Document(file);
                disposable.Add(doc);
                output.Pages.Add(doc.Pages);                            
            }

            // Save Output
            var filename = Path.Combine(_config.LocalFolderPath, _config.CollationKey) + ".pdf";

            // For example, folder C:\Out and key Batch give C:\Out\Batch.pdf; this always uses the
            // configured folder, even for items that were saved under an override folder.
            output.Save(filename);
            output.Dispose();

            // dispose of the source docs
            disposable.ForEach(d => d.Dispose());

            // delete the source files.
            foreach (var file in _collatedFiles)
            {
                // A failed delete is ignored so the loop still tries the remaining files; the
                // merged output is kept, and the list is only cleared by the next Start.
                try
                {
                    File.Delete(file);
                }
                catch { }
            }

        }

        public IDistributorConfig CreateConfig(string data)
        {
            // Empty or whitespace data gives a config with default values.
            return new SavePdfDistributorConfig(data);
      }


        #endregion


    }
}
