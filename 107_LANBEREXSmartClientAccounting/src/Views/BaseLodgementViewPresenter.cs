/*
 * Moves a lodgement through its lifecycle against AccountingService: each save builds a
 * LodgementUpdate, runs SaveLodgement on a thread-pool task, then reloads the lodgement through
 * Load by the returned id, so callers get the stored copy back. Commit creates or updates. Lodge,
 * ReLodge and Process send a Progress action to the Lodged, Received and Processed states. Lodge
 * also prints the lodgement form when the lodgement was Received beforehand. Complete accepts only
 * Lodged lodgements and hands the lodgement's accounting event to a catalog action chosen by
 * lodgement type, which reports back through a callback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using UILodgement = SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILodgement;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Generic over the view type, so derived presenters keep their own view interface while
    /// sharing these service operations.
    /// </summary>
    public class BaseLodgementViewPresenter<TView> : BaseAccountingPresenter<TView>
    {
        public virtual async Task<UILodgement> Load(long lodgementId)
        {
            // Asks for a one-element id array and wraps the translated domain entity with the
            // WorkItem. Single throws if the service returns no lodgement, or more than one, for
            // the id.
            return await Task.Run(() => AccountingService.GetLodgements(new[] {lodgementId})
                .Select(l => new UILodgement(EntityTranslatorService.Translate<Lodgement>(l), WorkItem)).Single());
        }

        public virtual async Task<UILodgement> Commit(UILodgement lodgement)
        {
            // An id of 0 marks an unsaved lodgement, so it is created; any other id updates the
            // existing record. The lodgement and payment inner entities travel in the same update.
            var update = new LodgementUpdate
            {
                Action = lodgement.LodgementID == 0 ? LodgementUpdateType.Create : LodgementUpdateType.Update,
                LodgementID = lodgement.LodgementID,
                Lodgement = lodgement.Inner,
                Payment = lodgement.Payment.Inner
            };
            // The service call is synchronous, so it is moved off the caller's thread. The
            // returned id is the new one for a create, which is why the reload uses it rather than
            // lodgement.LodgementID.
            long id = await Task.Run(() => AccountingService.SaveLodgement(update));

            return await Load(id);
        }

        public virtual async Task<UILodgement> Lodge(UILodgement lodgement)
        {
            // Read before saving because the reloaded lodgement will already be Lodged. For
            // example, a Received lodgement prints a form after lodging, while one in any other
            // state does not.
            var requiresForm = lodgement.State == (short)LodgementState.Received;
            var id =
                await
                    Task.Run(
                        () =>
                            AccountingService.SaveLodgement(new LodgementUpdate
                            {
                                Action = LodgementUpdateType.Progress,
                                LodgementID = lodgement.LodgementID,
                                NewState = LodgementState.Lodged,
                                Lodgement = lodgement.Inner,
                                Payment = lodgement.Payment.Inner
                            }));

            lodgement = await Load(id);

            if (requiresForm)
            {
                // Printed only after the reload, so the form shows the saved lodgement rather than
                // the edited copy.
                Print(lodgement);
            }
            return lodgement;
        }

        /// <summary>
        /// Creates the lodgement form report from the registry and opens a print preview. When a
        /// matter is attached, the report is wrapped in a distributable item whose arguments carry
        /// the matter and client ids.
        /// </summary>
        public void Print(UILodgement lodgement)
        {
            var report = ReportRegistryService.CreateReport<LodgementFormReport>
                ("report://Accounting/LodgementForm");
            report.SetData(new LodgementFormReportData { Lodgement = lodgement });

            if (lodgement.MatterID != null)
            {
                // The title joins the matter name, type name and id. For example, matter "ABC",
                // type "Cheque" and id 42 give "ABC-Lodgement Cheque-42".
                var gReport = new GenericDistributableItem
                {
                    Distributable = report,
                    DistributionArgs =
                        {
                            ["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = lodgement.Matter.DisplayName + "-Lodgement " + lodgement.TypeName + "-" + lodgement.LodgementID,
                            ["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = lodgement.Matter.MatterID,
                            ["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = lodgement.Matter.ClientID,
                            ["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ReceiptLodgementForm",
                            ["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Receipt Lodgment Form",
                        }
                };
                PrintingService.ShowPrintPreview("Receipt Lodgement Form", gReport);

            }
            else
            {
                PrintingService.ShowPrintPreview("Receipt Lodgement Form", report);
            }

        }

        /// <summary>
        /// Progresses the lodgement back to Received, which is the state from which a later Lodge
        /// prints the form again.
        /// </summary>
        public virtual async Task<UILodgement> ReLodge(UILodgement lodgement)
        {
            var id =
                await
                    Task.Run(
                        () =>
                            AccountingService.SaveLodgement(new LodgementUpdate
                            {
                                Action = LodgementUpdateType.Progress,
                                LodgementID = lodgement.LodgementID,
                                NewState = LodgementState.Received,
                                Lodgement = lodgement.Inner,
                                Payment = lodgement.Payment.Inner
                            }));

            return await Load(id);
        }

        /// <summary>
        /// When aEvent is null, the event is rebuilt from the lodgement's own data through
        /// GetEvent().GetState().
        /// </summary>
        public virtual async Task<UILodgement> Process(UILodgement lodgement, AccountingEvent aEvent)
        {
            var id =
                await
                    Task.Run(
                        () =>
                            AccountingService.SaveLodgement(new LodgementUpdate
                            {
                                Action = LodgementUpdateType.Progress,
                                LodgementID = lodgement.LodgementID,
                                NewState = LodgementState.Processed,
                                Lodgement = lodgement.Inner,
                                AccountingEvent = aEvent ?? lodgement.GetEvent().GetState(),
                                Payment = lodgement.Payment.Inner
                            }));

            return await Load(id);
        }

        public virtual void Complete(UILodgement lodgement, Action<AccountingEvent> continueWith)
        {
            // Precondition: only Lodged lodgements can be completed. Any other state raises an
            // AccountingFault before any action runs.
            if (lodgement.State != (short)LodgementState.Lodged)
            {
                throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.InvalidLodgementOperation, "Cannot process lodgements that hasn't been Lodged"));
            }
            var aEvent = lodgement.GetEvent().GetState();
            // Every catalog action below receives this same event with SetsDates switched on and
            // ModifyEvent set.
            aEvent.SetsDates = true;
            // Types not listed here, and a Deposit with neither an account nor a matter, run no
            // action and never invoke continueWith.
            switch ((LodgementType)lodgement.Type)
            {
                case LodgementType.Deposit:
                    {
                        // An account id takes priority over a matter id, so a deposit carrying
                        // both is recorded as a controlled money transaction.
                        if (lodgement.AccountID != null)
                        {
                            ActionCatalog.Execute("O:Accounting.RecordControlledMoneyTransaction", WorkItem, this,
                            new CMAActionTarget()
                            {
                                ModifyEvent = true,
                                EventData = aEvent,
                                OnSucceeded = ae => continueWith(ae)
                            });
                        }
                        else if (lodgement.MatterID != null)
                        {
                            // Only the matter editor is opened here, with no callback, so
                            // continueWith is not called on this path.
                            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this,
                                (long)lodgement.MatterID);
                        }
                    }
                    break;
                case LodgementType.ElectronicPayment:
                    {
                        ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt", WorkItem, this,
                            new RecordReceiptActionTarget
                            {
                                ModifyEvent = true,
                                EventData = aEvent,
                                OnSucceeded = ae => continueWith(ae)
                            });
                    }
                    break;
                // Cheque and Cash use the same office receipt action and target as
                // ElectronicPayment.
                case LodgementType.Cheque:
                case LodgementType.Cash:
                    {
                        ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt", WorkItem, this,
                            new RecordReceiptActionTarget
                            {
                                ModifyEvent = true,
                                EventData = aEvent,
                                OnSucceeded = ae => continueWith(ae)
                            });
                    }
                    break;
                // Trust lodgements go to the trust receipt action instead of the office receipt
                // one.
                case LodgementType.Trust:
                    {
                        ActionCatalog.Execute("O:Accounting.RecordTrustReceipt", WorkItem, this,
                            new RecordReceiptActionTarget
                            {
                                ModifyEvent = true,
                                EventData = aEvent,
                                OnSucceeded = ae => continueWith(ae)
                            });
                    }
                    break;
            }
        }
    }
}
