/*
 * Connects the matter disbursement view to the accounting services. It keeps the current matter
 * from the matter-changed event, along with the last search criteria and paging. From these it
 * reloads a paged list of formatted disbursements into the view. User actions build target objects
 * and run named commands through ActionCatalog, and most of them reload the list afterwards.
 * LoadData must run once before ReloadData does anything, because ReloadData returns early while
 * no criteria are stored. Attachments are downloaded into a fresh temp folder and then started as
 * a process.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Domain;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterDisbursementViewPresenter : BaseAccountingPresenter<IMatterDisbursementView>
    {
        /// <summary>
        /// The current matter, set only by OnMatterChanged. While it is null, searches are not
        /// narrowed to a matter, and actions such as RecordPurchase pass a null matter in their
        /// targets.
        /// </summary>
        private FormattedMatter matter;
        /// <summary>
        /// The last loaded page, replaced as a whole on each reload and then pushed to the view.
        /// </summary>
        private IPagedList<FormattedDisbursement> disbursements;
        /// <summary>
        /// Service-side criteria converted in LoadData. It stays null until then, and ReloadData
        /// does nothing while it is null.
        /// </summary>
        private LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria searchCriteria;
        /// <summary>
        /// Paging for the next load. ReloadData uses PageInfo(0, 200) when none was given.
        /// </summary>
        private PageInfo pageInfo;

        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            // Fills the view's lookup lists once the view is attached: tax code definitions from
            // the client service, plus binding lists built from the billing status, payment status
            // and disbursement type enums.
            base.OnViewSet();
            // update the look ups
            View.UpdateLookUp(
          AccountingClientServices.FindTaxCodeDefinitions(),
          EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>(),
          EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>(),
          EnumUtils.ToBindingList<DisbursementType, DisbursementTypeInfo>());
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // Stores the matter and shows it in the view without reloading the list. The next
            // ReloadData then filters by the new matter's ID.
            matter = e.Data;
            View.UpdateView(matter);
        }

        public async void LoadData(DisbursementSearchCriteria criteria, PageInfo pageInfo)
        {
            // Converts the UI criteria to the service type and keeps it with the paging, so later
            // reloads from actions and change events reuse both values.
            this.searchCriteria = criteria.GetServiceCriteria();
            this.pageInfo = pageInfo;
            await ReloadData();
        }

        public async Task ReloadData()
        {
            if (this.searchCriteria == null)
            {
                // nothing to load just yet...
                return;
            }
            if (this.pageInfo == null)
            {
                // A missing page request falls back to a default page; this value is stored and
                // reused by later reloads.
                pageInfo = new PageInfo(0, 200);
            }
            if (matter != null)
            {
                // The current matter's ID overrides any MatterID the criteria carried. Because
                // this changes the stored criteria object, the override persists across reloads.
                searchCriteria.MatterID = matter.MatterID;
            }

            // The service call, and the translation of each result into a FormattedDisbursement
            // carrying its invoice balance, run on a pool thread. The await resumes on the
            // caller's context before the view is updated.
            await Task.Run(() =>
            {
                disbursements = new ItemTrackingList<FormattedDisbursement>(PagedListBuilder.Build
                (
                    // load the collection from the server
                    AccountingService.FindDisbursementsByCriteria(this.searchCriteria, this.pageInfo),

                    d => new FormattedDisbursement(EntityTranslatorService.Translate<Disbursement>(d), d.InvoiceBalance)
                ));
            });

            View.UpdateView(disbursements);
        }

        public void RecordPurchase()
        {
            var target = new RecordPurchaseActionTarget { Matter = matter };
            ActionCatalog.Execute("O:Accounting.RecordPurchase", this.WorkItem, this, target);
            // ReloadData is not awaited here, so the refresh completes after this method has
            // returned.
            ReloadData();
        }

        public void AnticipateDisbursement()
        {
            // The bare matter, possibly null, is the command target instead of a wrapper object.
            ActionCatalog.Execute("O:Accounting.AnticipateDisbursement", this.WorkItem, this, matter);
            ReloadData();
        }

        public void RecordPayment()
        {
            var target = new RecordPaymentActionTarget
            {
                Matter = matter,
            };
            // Runs under this presenter's WorkItem rather than its parent, and no reload follows.
            ActionCatalog.Execute("O:Accounting.RecordOfficePayment", this.WorkItem, this, target);
        }

        public void EditDisbursement(FormattedDisbursement selected, bool readOnly)
        {
            var target = new DisbursementActionTarget
            {
                DisbursementID = selected.DisbursementID,
                ReadOnly = readOnly,
            };
            ActionCatalog.Execute("O:Accounting.EditDisbursement", this.WorkItem, this, target);
            ReloadData();
        }

        public void CancelDisbursement(FormattedDisbursement[] selected)
        {
            // A purchased item, one with a DisbursementSetID, is cancelled by reversing its set's
            // transaction. An anticipated item is cancelled directly through the service.
            foreach (var disbursement in selected)
            {
                if (disbursement.DisbursementSetID != null)
                {
                    if (disbursement.DisbursementSet == null || disbursement.DisbursementSet.TransactionID == null)
                    {
                        ShowMessageDialog("Cannot find the original transaction associated with this purchase.", "Cancel Purchase", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        // Stops at the first purchase with no transaction. Items earlier in the
                        // array stay cancelled, later ones are left untouched, and no reload
                        // happens.
                        return;
                    }
                    var target = new ReverseTransactionActionTarget { TransactionID = disbursement.DisbursementSet.TransactionID.Value };
                    ActionCatalog.Execute("O:Accounting.ReverseTransaction", this.WorkItem, this, target);
                }
                else
                {
                    AccountingService.CancelAnticipatedDisbursement(disbursement.DisbursementID);
                }
            }
            ReloadData();
        }

        public void RecordDirectPayment(FormattedDisbursement selected)
        {
            var target = new RecordPaymentActionTarget
            {
                Disbursement = selected,
            };
            // Runs in the parent WorkItem, like the other direct payment and receipt actions.
            ActionCatalog.Execute("O:Accounting.RecordOfficePayment", this.WorkItem.Parent, this, target);
            // update
            ReloadData();
        }

        public void RecordDirectPaymentFromTrust(FormattedDisbursement selected)
        {
            var target = new RecordPaymentActionTarget
            {
                Matter = matter,
                Disbursement = selected,
            };
            ActionCatalog.Execute("O:Accounting.RecordTrustPayment", this.WorkItem.Parent, this, target);
            // update
            ReloadData();
        }

        public void RecordDirectReceipt(FormattedDisbursement selected)
        {
            var target = new RecordReceiptActionTarget
            {
                Disbursement = selected,
            };
            ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt", this.WorkItem.Parent, this, target);
            // update
            ReloadData();
        }

        public void ApplyCredits(FormattedDisbursement selected, bool fromCreditFunds)
        {
            // Creates a new WorkItem among the root's SmartParts and adds an ApplyCreditNoteView
            // to it. It points the view at the selected disbursement, then shows it in that
            // WorkItem's MainWorkspace. No reload follows.
            var rootWI = this.WorkItem.RootWorkItem;

            var applyCreditWI = rootWI.SmartParts.AddNew<WorkItem>();
            IApplyCreditNoteView applyCreditsView = applyCreditWI.SmartParts.AddNew<ApplyCreditNoteView>();

            applyCreditsView.ApplyToDisbursement(selected.DisbursementID);

            // show the view
            applyCreditWI.Workspaces["MainWorkspace"].Show(
                applyCreditsView,
                new SmartPartInfo("Apply Credit Note", null));
        }

        public void WriteOffDisbursement(FormattedDisbursement selected)
        {
            // create a new work item for this view and child objects
            var wi = this.WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();

            var disbView = wi.SmartParts.AddNew<WriteOffDisbursementView>();

            // activate this view in a newly created workspace
            wi.Workspaces["MainWorkspace"].Show(disbView, new WindowSmartPartInfo
            {
                Title = string.Format("{0} {1}", UIResources.WriteOff, "Disbursement")
            });

            disbView.LoadData(selected);
        }

        public void SplitDisbursement(FormattedDisbursement parentDisbursement, System.Collections.Generic.IList<UIDisbursementSplit> parts)
        {
            // Each UI split becomes a DisbursementSplit carrying only its description and amount.
            // The list is not reloaded afterwards.
            AccountingService.SplitDisbursement(parentDisbursement.DisbursementID, parts.Select(p => new DisbursementSplit
            {
                Description = p.Description,
                TotalAmount = p.Amount,
            }).ToArray());
        }

        public void PayDisbursements(FormattedDisbursement[] selected)
        {
            // Every selected item must belong to a purchase. A null or empty selection, or any
            // anticipated item with a null DisbursementSetID, shows the warning instead. For
            // example, items with set IDs 5, 5 and 7 send [5, 5, 7] as they are, duplicates
            // included.
            if (selected != null && selected.Length > 0 && selected.All(fd => fd.DisbursementSetID != null))
            {
                // all the disbursements are from a single purchase
                var target = new RecordPaymentActionTarget
                {
                    DisbursementSetIDs = selected.Select(ds => ds.DisbursementSetID.Value).ToArray(),
                };
                ActionCatalog.Execute("O:Accounting.PayPurchases", this.WorkItem, this, target);
            }
            else
            {
                MessageBoxService.Show(
                    "Some or all of the selected disbursements are anticipated disbursements. Use Office > Record Purchase to record the invoice received from the supplier.",
                    "Cannot Pay Anticipated Disbursement",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                // Returning here skips the reload, since nothing was paid.
                return;
            }
            ReloadData();
        }

        public void PrintSummary()
        {
            // Does nothing when no matter is set. Otherwise it prints disbursements only, with
            // fees and the billable-only filter switched off.
            if (matter != null)
            {
                var target = new PrintMatterSummaryTarget
                {
                    Matter = matter,
                    ShowDisbursements = true,
                    ShowFees = false,
                    ShowBillableOnly = false,
                };
                ActionCatalog.Execute("O:Accounting.PrintMatterSummary", this.WorkItem, this, target);
            }
        }

        [EventSubscription("event://LANBEREX.Accounting/DisbursementChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnDisbursementCommitted(object sender, ChangedEventArgs<Disbursement> e)
        {
            try
            {
                // Reloads only for changes that belong to the current matter. While no matter is
                // set, the comparison throws and the empty catch discards the exception, so the
                // event is ignored.
                if (e.Entity.MatterID == this.matter.MatterID)
                {
                    ReloadData();
                }
            }
            catch
            {
            }
        }

        public void OpenAttachment(Uri remoteFilePath)
        {
            // Returns silently when the storage service reports that the file does not exist.
            if (!StorageService.Exists(remoteFilePath))
            {
                return;
            }
            var remoteFile = StorageService.Download(new TransferRequest
            {
                Location = remoteFilePath,
            });

            // File.WriteAllBytes may throw a PathTooLongException when the file path exceeds 260 chars
            // we have to fix the file path. We don't have to worry about the length of the directory because that was within our control.

            string tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Each call writes into a new GUID-named folder under the temp path, so two
            // attachments with the same file name do not overwrite each other.
            Directory.CreateDirectory(tempDir);

            // Only the file-name part of the remote name is kept, which drops any directory
            // portion it carries.
            string filePath = Path.Combine(tempDir, Path.GetFileName(remoteFile.FileName));
            try
            {
                File.WriteAllBytes(filePath, remoteFile.Data);
            }
            catch (PathTooLongException)
            {
                // Falls back to a fixed base name that keeps the original extension. For example,
                // a long name ending in .pdf becomes attatchment.pdf in the same folder.
                filePath = Path.Combine(tempDir, "attatchment" + Path.GetExtension(remoteFile.FileName));
                File.WriteAllBytes(filePath, remoteFile.Data);
            }
            // The file is started only if the write left it on disk.
            if (File.Exists(filePath))
            {
                System.Diagnostics.Process.Start(filePath);
            }
        }
    }
}
