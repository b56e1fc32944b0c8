/*
 * Shows a paged list of lodgements and runs actions on the selected row: create, modify, delete,
 * re-lodge, process and open attachments. LoadData fetches a page from the accounting service and
 * wraps each result in a UILodgement for the view. Every action that changes data ends with
 * View.ReloadData, as does the lodgement-committed event, so the list stays current. Service calls
 * run through Task.Run, and the view is updated after each await.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using IAccountingService = LANBEREX.WebService.ServiceContracts.IAccountingService;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class LodgementListViewPresenter : BaseLodgementViewPresenter<ILodgementListView>
    {
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            View.ListViewMode = ListViewModes.OnDemand;
        }

        public async Task LoadData(LodgementSearchCriteria criteria, PageInfo pageInfo)
        {
            // A missing page is an error, but a null criteria becomes a default
            // LodgementSearchCriteria.
            if (pageInfo == null) throw new ArgumentNullException("pageInfo");
            if (criteria == null) criteria = new LodgementSearchCriteria();

            var serviceCriteria = criteria.GetServiceCriteria();

            // The service call runs off the calling thread; each returned item is translated to a
            // Lodgement and wrapped with this WorkItem.
            var pagedList = PagedListBuilder.Build(await Task.Run(()=> AccountingService.FindLodgements(serviceCriteria, pageInfo)),
                                                                                                          la => new UILodgement(EntityTranslatorService.Translate<Lodgement>(la), WorkItem));
            
            // The await resumes on the calling context, so the view is updated from the thread
            // that called LoadData.
            View.OnUpdateData(pagedList);
        }

        public void CreateLodgement()
        {
            ActionCatalog.Execute("O:Accounting.CreateLodgement", WorkItem, this, null);
        }

        public async Task Modify(UILodgement focused)
        {
            // The edit view gets its own child of the root work item, not of this list's work
            // item.
            var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var editView = workItem.SmartParts.AddNew<LodgementEditView>();
            workItem.Workspaces["MainWorkspace"].Show(editView, new RibbonWindowSmartPartInfo("Modify Lodgement", ""));

            // The view is shown first, then loaded with the lodgement's data by its ID.
            await editView.Modify(focused.LodgementID);
        }

        /// <summary>
        /// ThreadOption.UserInterface runs the reload on the UI thread even when the event is
        /// published from another thread.
        /// </summary>
        [EventSubscription("event://LANBEREX.Accounting.LodgementCommitted", ThreadOption.UserInterface)]
        public void OnLodgementCommitted(object sender, EventArgs<Lodgement> e)
        {
            View.ReloadData();
        }

        public async Task Delete(UILodgement focused)
        {
            // The service takes an array of IDs, so the single ID is wrapped in a one-element
            // array.
            await Task.Run(() => AccountingService.DeleteLodgement(new long[] { focused.LodgementID }));
            View.ReloadData();
        }

        public override async Task<UILodgement> ReLodge(UILodgement focused)
        {
            var updated = await base.ReLodge(focused);
            View.ReloadData();
            return updated;
        }

        public async Task Process(UILodgement focused)
        {
            // A lodgement that cannot post directly goes through Complete, whose callback
            // processes it with the chosen event and reloads the list. Otherwise it is processed
            // with its current event's state.
            if(!focused.CanPost())
                Complete(focused, async ae => { await Process(focused, ae); View.ReloadData(); });
            else
            {
                await Process(focused, focused.GetEvent().GetState());
                View.ReloadData();
            }
        }

        public void AdvancedProcess(UILodgement focused)
        {
            // Unlike Process, this always goes through Complete, whatever CanPost returns.
            Complete(focused, async aEvent => { await Process(focused, aEvent); View.ReloadData(); });
        }

        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        public void OpenAttachment(Uri remoteFilePath)
        {
            // A missing remote file is ignored without any message.
            if (!StorageService.Exists(remoteFilePath))
                return;

            RemoteFileInfo file = StorageService.Download(new TransferRequest
            {
                Location = remoteFilePath
            });
            // A new GUID-named folder keeps files with the same name apart.
            string tempDirectoryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(tempDirectoryPath);
            string fileName = Path.GetFileName(file.FileName);
            // Empty names and names made only of dots fall back to a fixed name.
            if (string.IsNullOrEmpty(fileName) || fileName.Trim('.').Length == 0)
                fileName = "attatchment";
            string filePath = Path.Combine(tempDirectoryPath, fileName);
            try
            {
                File.WriteAllBytes(filePath, file.Data);
            }
            catch (PathTooLongException)
            {
                // On a path that is too long, only the original extension is kept. A second
                // failure is not caught.
                filePath = Path.Combine(tempDirectoryPath, "attatchment" + Path.GetExtension(fileName));
                File.WriteAllBytes(filePath, file.Data);
            }

            // The file is opened with the application the shell associates with its type.
            if (File.Exists(filePath))
                System.Diagnostics.Process.Start(filePath); //launch file
        }

    }
}
