/*
 * Builds the list of customisable reports for the configuration view and carries out the user's
 * edits on them through the report registry. LoadSettings groups registry entries by report name
 * into ReportClass objects, each with a default entry and a list of variations. Entries for the
 * invoice report also take their names, descriptions and default flag from the accounting config's
 * invoice templates. Duplicate, Customise, Revert and Delete act on single variations and register
 * and publish them at once. Commit writes the invoice template list back to the config and
 * publishes any variation still flagged as modified. LoadSettings must run first, since Commit,
 * Duplicate and the variation paths of Revert and Delete search allReportClasses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelbeRa.Accounting.Resources;
using LANBEREX.Accounting.Interface.Configuration;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class ReportConfigViewPresenter : BaseAccountingPresenter<IInvoiceConfigView>
    {
        /// <summary>
        /// Registry key of the invoice report: groups with this key get template data and a
        /// constructor that passes InvoiceTemplateID, and Commit saves the accounting config only
        /// for this class.
        /// </summary>
        const string InvoiceReportId = "report://LANBEREX.SmartClient.Accounting/InvoiceReport";

        /// <summary>
        /// Set in BuildReportClass only when an invoice report group exists, and CommitIfModified
        /// reads it only for that same class, so it is set whenever it is used.
        /// </summary>
        AccountingConfig accountingConfig;
        BindingList<ReportClass> allReportClasses;

        public void LoadSettings()
        {
            // Only customisable entries are kept, and ToLookup groups them by ReportName so each
            // distinct name yields one ReportClass; e.g. three invoice entries (Global plus two
            // template GUIDs) become one class with a default and two variations.
            allReportClasses = new BindingList<ReportClass>(ReportRegistryService.FindReports()
                .Where(ri => ri.IsCustomisable)
                .ToLookup(ri => ri.ReportName)
                .Select(ri => BuildReportClass(ri))
                .ToList());
            View.OnUpdateData(allReportClasses);
        }

        private ReportClass BuildReportClass(IGrouping<string, ReportInfo> reportInfos)
        {
            // The class name and ID come from whichever entry the group yields first; a lookup
            // group is never empty, so First does not throw.
            var sampleReport = reportInfos.First();
            var reportClass = new ReportClass { Name = sampleReport.DisplayName, ReportID = sampleReport.ReportName };
            foreach (var variationInfo in reportInfos.OrderBy(ri => ri.DisplayName)
                .Select(ri =>
                {
                    var rvinfo = new ReportVariationInfo(reportClass.ReportID)
                    {
                        Name = ri.DisplayName,
                        ReportDisplayName = reportClass.Name,
                        Variation = ri.Variation,
                        ReportConstructor = () => ReportRegistryService.CreateReport<XtraReport>(reportInfos.Key, new ReportContext{ Variation = ri.Variation })
                    };
                    if (reportInfos.Key == InvoiceReportId)
                    {
                        accountingConfig = AccountingConfig;
                        // Templates are matched by comparing ContextID.ToString(), which gives the
                        // lower-case hyphenated Guid form, with the variation string, so a
                        // variation stored in another Guid format finds no template.
                        var invoiceTemplate = accountingConfig.InvoiceTemplates.FirstOrDefault(tp => tp.ContextID.ToString() == ri.Variation);
                        if (invoiceTemplate != null)
                        {
                            rvinfo.Description = invoiceTemplate.Description;
                            rvinfo.Default = accountingConfig.DefaultInvoiceTemplate == invoiceTemplate.ContextID;
                            rvinfo.Name = invoiceTemplate.Name;
                        }
                        else if (ri.Variation != "Global")
                        {
                            // An invoice variation that is not Global and has no template left in
                            // the config is still listed, marked by this suffix.
                            rvinfo.Name += " (recovered)";
                        }
                        // This replaces the generic constructor set above. The lambda reads
                        // rvinfo.Variation when it is called, not when it is built, and also
                        // passes that value as InvoiceTemplateID state.
                        rvinfo.ReportConstructor = () => ReportRegistryService.CreateReport<IInvoiceReport>(InvoiceReportId, new ReportContext
                                                                                                                     {
                                                                                                                         Variation = rvinfo.Variation.ToString(),
                                                                                                                         State = {
                                                                                                                            { "InvoiceTemplateID", rvinfo.Variation.ToString() }
                                                                                                                         }
                                                                                                                     });
                    }
                    return rvinfo;
                })) //We now have a result
            {
                // Entries with an empty or Global variation become the class default; if there are
                // several, the last one in DisplayName order wins, because each assignment
                // overwrites the one before.
                if (string.IsNullOrEmpty(variationInfo.Variation) || variationInfo.Variation == "Global") reportClass.Default = variationInfo;
                else reportClass.Variations.Add(variationInfo);
            }
            return reportClass;
        }

        public void Commit()
        {
            foreach (var reportClass in allReportClasses)
            {
                CommitIfModified(reportClass);
            }
        }

        private void CommitIfModified(ReportClass reportClass)
        {
            var variations = reportClass.Variations;
            if (reportClass.ReportID == InvoiceReportId)
            {
                // The template list is rebuilt from the class's variations only, so the default
                // entry never becomes a template; each Variation must parse as a Guid, or the Guid
                // constructor throws FormatException.
                accountingConfig.InvoiceTemplates = variations.Select(tp => new InvoiceTemplateConfig
                                                                       {
                                                                           Name = tp.Name,
                                                                           Description = tp.Description,
                                                                           ContextID = new Guid(tp.Variation)
                                                                       }).ToList();
            }
            foreach (var tp in variations)
            {
                // Variations whose report was never loaded have a null Report and are skipped;
                // SaveAndPublish clears Modified, so a second Commit publishes nothing more for
                // them.
                if (tp.Report != null && tp.Modified)
                {
                    SaveAndPublish(tp);
                }
            }
            // The config is saved after publishing and holds the full template list built above,
            // including templates whose reports were not modified.
            if (reportClass.ReportID == InvoiceReportId) AccountingClientServices.SaveAccountingConfig(accountingConfig);
        }

        public void Duplicate(ReportVariationInfo variation)
        {
            // Single throws unless the variation belongs to exactly one class, either as its
            // default or in its list.
            var rc = allReportClasses.Single(rc1 => rc1.Default == variation || rc1.Variations.Contains(variation));
            var clone = (ReportVariationInfo)variation.Clone();
            clone.Name = string.Format("Copy of " + variation.Name);
            // A fresh GUID makes the copy a separate variation in the registry; e.g. duplicating
            // "Standard" gives "Copy of Standard" under a new id.
            clone.Variation = Guid.NewGuid().ToString();
            clone.Modified = true;
            // The report is created now under the new variation id, with matching
            // InvoiceTemplateID state, and the constructor below just hands back this instance.
            clone.Report = ReportRegistryService.CreateReport<XtraReport>(variation.ReportName, new ReportContext { Variation = clone.Variation, State = {
                                                                { "InvoiceTemplateID", clone.Variation.ToString() }
                                                               }});
            clone.ReportConstructor = () => clone.Report;
            rc.Variations.Add(clone);
            // Publishing at once also clears the Modified flag set above.
            SaveAndPublish(clone);
        }

        public void Customise(ReportVariationInfo info)
        {
            var rc = new ReportContext(info.Variation){ State = {
                                                     { "InvoiceTemplateID", info.Variation.ToString() }
                                                  }};
            var xtraReport = ReportRegistryService.CreateReport<XtraReport>(info.ReportName, rc);
            // Holds what the completion callback needs; casting View throws InvalidCastException
            // if the view is not a ReportConfigView.
            var state = new CustomisationState
                            {
                                TemplateInfo = info,
                                View = (ReportConfigView)View,
                                Presenter = this
                            };
            ReportRegistryService.CustomiseReport(xtraReport, state.OnCustomisationComplete);
        }

        public void Revert(ReportVariationInfo info)
        {
            // Default entries, whose variation is Global or the empty Guid, are reverted in the
            // registry by report name alone.
            if (info.Variation == "Global" || info.Variation == Guid.Empty.ToString())
            {
                ReportRegistryService.RevertReport(info.ReportName);
            }
            else //It's a variation
            {
                var rc = allReportClasses.Single(clazz => clazz.Variations.Contains(info));
                // Creates the class's base report without a variation context and publishes it
                // under this variation's id, so it replaces the customised report.
                info.Report = ReportRegistryService.CreateReport<object>(rc.ReportID);
                SaveAndPublish(info);
            }
        }

        public void Delete(ReportVariationInfo info)
        {
            if (info.Variation == "Global" || info.Variation == Guid.Empty.ToString())
            {
                ReportRegistryService.RevertReport(info.ReportName);
            }
            else //It's a variation
            {
                // The report is unpublished before it is unregistered, then dropped from its class
                // list; Single throws if info is not a listed variation of exactly one class.
                ReportRegistryService.UnpublishReport(info.ReportName, info.Variation);
                ReportRegistryService.UnregisterReport(info.ReportName, info.Variation);
                var rc = allReportClasses.Single(clazz => clazz.Variations.Contains(info));
                rc.Variations.Remove(info);
            }
        }

        private void SaveAndPublish(ReportVariationInfo tp)
        {
            // IsCustomisable is set so that LoadSettings finds this entry again on its next run.
            ReportRegistryService.RegisterReport(new ReportInfo(tp.ReportName, tp.Variation.ToString())
            {
                DisplayName = tp.Name,
                IsCustomisable = true
            }, tp.Report);
            ReportRegistryService.PublishReport(tp.ReportName, tp.Variation.ToString(), tp.Name, tp.Report);
            tp.Modified = false;
        }

        public void RefreshAllReports()
        {
            ReportRegistryService.UpdateServerReports();
        }

        /// <summary>
        /// Callback target for CustomiseReport: stores the customised report on the variation,
        /// publishes it through the presenter and shows it in the view.
        /// </summary>
        class CustomisationState
        {
            public ReportVariationInfo TemplateInfo { get; set; }
            public ReportConfigView View { get; set; }
            public ReportConfigViewPresenter Presenter { get; set; }
            public void OnCustomisationComplete(object customisedReport)
            {
                // The cast throws if the customisation returns anything other than an XtraReport.
                TemplateInfo.Report = (XtraReport)customisedReport;
                Presenter.SaveAndPublish(TemplateInfo);
                View.ShowReport(TemplateInfo, true);
            }
        }
    }
}
