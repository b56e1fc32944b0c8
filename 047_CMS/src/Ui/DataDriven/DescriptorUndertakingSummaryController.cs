/*
 * Fills a summary list view with one row per descriptor of a data-driven model and keeps those
 * rows in step with create, update and delete notifications for that model. SetView has to be
 * called first, because Initialise, Reload, the item actions and OnEvent all call into _view.
 * Initialise lets the view pick the columns through AddHeaders and keeps the returned attribute
 * list, so every later row is built from the same columns in the same order. It then registers
 * with the session notification service and keeps the cookie, which the finalizer uses to
 * unregister.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business;
using CMS.Business.Risk;
using CMS.Business.Undertaking.Shared;
using CMS.Config;

namespace CMS.Ui.DataDriven
{
	#region DescriptorSummaryController
	/// <summary>
	/// Used to accept container level entity information in a DDModel from a DDList item and use this to control what exactly is
	/// displayed in a summary view
	/// </summary>
	public class DescriptorUndertakingSummaryController : IDescriptorSummaryController, CMS.Business.Notification.INotificationSink
	{
		protected IDataDrivenModel _ddModel = null;
		protected List<IDataDrivenAttributeModel> _aModelList = null;

		/// <summary>
		/// Stays -1 until a Register call succeeds. Each later Register call overwrites it, so the
		/// finalizer unregisters only the last cookie stored.
		/// </summary>
		protected int    _notCookie = -1;
		protected IDescriptorSummaryView _view = null;

		/// <summary>
		/// destructor
		/// </summary>
		~DescriptorUndertakingSummaryController()
		{
			// An exception that escapes a finalizer ends the process, so any failure while
			// unregistering is swallowed here.
			try
			{
				if (_notCookie != -1)
				{
					CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister(_notCookie);
				}
			}
			catch (System.Exception)
			{
			}
		}

		public void SetView(IDescriptorSummaryView view)
		{
			_view = view;
			_view.SetController(this);
		}

		#region IDataDrivenSummaryController implementation

		public IDataDrivenModel Model
		{
			get { return _ddModel;}
		}

		/// <summary>
		/// get *all* the ddobjects as descriptors (inc the doc id's) , then use the model to summarise the selection
		/// Potentially this could be very slow when there are loads of ddobjects.. intended as it is only for reference data
		/// </summary>
		/// <param name="ddModel"></param>
		public void Initialise(IDataDrivenModel ddModel)
		{
			List<IUndertakingDescriptor> uoidList = new List<IUndertakingDescriptor>();
			List<IDDInfoDescriptor> oidList = EntityUtil.Instance.Session.FindDescriptors(ddModel.ID, false);
            foreach (IDDInfoDescriptor desc in oidList)
            {
				// Each plain descriptor is wrapped so the list matches the type the two-argument
				// overload expects.
				uoidList.Add(new UndertakingInfoDescriptor(desc));
            }

			this.Initialise(ddModel, uoidList);
		}

	
		public void Initialise(IDataDrivenModel ddModel, List<IUndertakingDescriptor> oidList)
		{
			_ddModel = ddModel;
            
            _aModelList = new List<IDataDrivenAttributeModel>();
			// The view chooses the column attributes and returns them. Keeping them here means
			// that ConstructRow in Reload and OnEvent builds rows with the same columns as the
			// initial fill.
			_aModelList.AddRange(_view.AddHeaders(ddModel));
            
			foreach (IUndertakingDescriptor oid in oidList)
			{
				_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
			}
			_view.ResizeColumns();

			// Registration happens only after the initial rows are added, for every notification
			// type on this model.
			_notCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
				this, _ddModel.ID, NotificationType.ALL);
		}

        public bool OnDeleteItem(IDDInfoDescriptor oid)
		{
			try
			{
				// If the session reports that it did not delete the object, no DELETE event is
				// announced and the caller gets false.
				if (!EntityUtil.Instance.Session.Delete(oid.ModelId, oid.ID))
				{
					return false;
				}
				// After a successful delete, a local DELETE event is announced for this model,
				// carrying the descriptor as its object.
				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(_ddModel.ID, NotificationType.DELETE,
					oid));
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to delete ddobject", e);
				return false;
			}
			return true;
		}

		public bool OnCreateItem()
		{
			// A fresh instance of the model is handed to the view, and the view's answer is
			// returned unchanged.
			if (!_view.CreateItem(DDMdlCache.Instance.MakeInstance(_ddModel, true)))
				return false;

			return true;
		}

        public virtual bool OnOpenItem(IDDInfoDescriptor desc)
		{

			// The descriptor holds only identifiers, so the full object is loaded by model id and
			// primary key before the view opens it.
			if (!_view.OpenItem(EntityUtil.Instance.FindByPrimaryKey(desc.ModelId, desc.ID)))
				return false;

			return true;
		}

		public void ClearItems()
		{
			_view.ClearItems();
		}

        public void RemoveListItem(string[] row, IDDInfoDescriptor oid)
		{
		}

        public void RemoveItem(IDDInfoDescriptor oid)
		{			
			_view.RemoveListItem(oid);
		}


        /// <summary>
        /// Relies on Initialise having set _ddModel and _aModelList. Headers are not rebuilt, and
        /// this registration covers UPDATE notifications only.
        /// </summary>
        public void Reload(List<IDDInfoDescriptor> oidList)
		{
			_view.ClearItems();

			foreach (IDDInfoDescriptor oid in oidList)
			{
				_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
			}
			_notCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
				this, _ddModel.ID, NotificationType.UPDATE);
		}

		#endregion

		#region IEventSink implementation

		public void OnEvent(ObjectEventArgs newEvent)
		{
			ObjectEventArgs args = newEvent;
			// Events whose object is not an IDDInfoDescriptor are logged and dropped. Any event
			// type other than CREATE, UPDATE or DELETE falls through and changes nothing.
			if (args == null || !(args.EventObject is IDDInfoDescriptor))
			{
				CMSLogger.Logger.Warn("Not a summary update for the composite list panel");
				return;
			}
			try
			{
				IDDInfoDescriptor oid = args.EventObject as IDDInfoDescriptor;

				if (args.EventType == NotificationType.CREATE)
				{
					_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
				}
				else if (args.EventType == NotificationType.UPDATE)
				{
					_view.UpdateListItem(_view.ConstructRow(oid, _aModelList), oid);
				}
				else if (args.EventType == NotificationType.DELETE)
				{
					_view.DeleteListItem(oid);
				}
			}
			catch (Exception e)
			{
                // A failure in the view while handling an event is logged with the event key and
                // not rethrown.
                CMSLogger.Logger.Error("Firing Internal Event [" + args.EventKey + "]", e);
			}
		}

		#endregion

	}
	#endregion

}
