/*
 * Fetches a safe custody document and its history in two independent background tasks and hands
 * each result to the view. Each continuation runs on the synchronization context current when
 * LoadDocumentHistory is called. It shows a message dialog if its task faulted and otherwise
 * updates the view. The document and transit fields keep the last loaded document.
 */
using SelbeRa.Client.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;

namespace SelbeRa.Client.BusinessCore.Views
{
	public class SafeCustodyHistoryViewPresenter : BaseBusinessCorePresenter<ISafeCustodyEditView>
	{
		private FormattedPaperDocument document;
		private UITransitMoney transit;

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}
	
		public void LoadDocumentHistory(long documentID)
		{
			PaperDocument doc = null;
			// FromCurrentSynchronizationContext throws when no context is current, so this method
			// must be called on the UI thread.
			Task.Factory.StartNew(() => { doc = this.BusinessCoreService.GetSafeCustody(documentID); })
			.ContinueWith(_ =>
			{
				if (_.IsFaulted)
				{
					ShowMessageDialog("Cannot open safe custody: " + _.Exception.GetBaseException().Message, "Safe Custody", MessageBoxButtons.OK);
					return;
				}

				// Only TransitCheque documents get a transit wrapper, which is passed to the view
				// with the formatted document.
				if (doc is TransitCheque)
					transit = new UITransitMoney((TransitCheque)doc);

				document = new FormattedPaperDocument(doc);
				base.View.OnUpdateData(this.document, transit);
			}, TaskScheduler.FromCurrentSynchronizationContext());

			// History loads in parallel with the document, so OnUpdateHistory may reach the view
			// before OnUpdateData.
			IList<FormattedSafeCustodyHistory> history = null;
			Task.Factory.StartNew(() =>
			{
				// ToList materializes the translated history on the background thread, before the
				// UI continuation reads it.
				history = this.BusinessCoreService.GetSafeCustodyHistory(documentID)
					.Select(aggregate => new FormattedSafeCustodyHistory(this.EntityTranslatorService.Translate<SafeCustodyHistory>(aggregate))).ToList();
			})
			.ContinueWith(_ =>
			{
				if (_.IsFaulted)
				{
					ShowMessageDialog("Cannot load safe custody history: " + _.Exception.GetBaseException().Message, "Safe Custody", MessageBoxButtons.OK);
					return;
				}
				base.View.OnUpdateHistory(history);
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
		
		public override void OnCloseView()
		{
			base.CloseView();
		}
	}

}
