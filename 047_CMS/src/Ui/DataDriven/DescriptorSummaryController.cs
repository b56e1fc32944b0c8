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
	public class DescriptorSummaryController : IDescriptorSummaryController, CMS.Business.Notification.INotificationSink
	{
		/// <summary>
		/// The model whose records are listed; set by Initialise and used for notification
		/// registration, new instances and delete events.
		/// </summary>
		protected IDataDrivenModel _ddModel = null;
		/// <summary>
		/// Attribute models in column order; every row built by the view must follow this order so
		/// cells line up with headers.
		/// </summary>
		protected List<IDataDrivenAttributeModel> _aModelList = null;

		/// <summary>
		/// Registration handle with the notification session; -1 means not registered.
		/// </summary>
		protected int    _notCookie = -1;
		protected IDescriptorSummaryView _view = null;

		/// <summary>
		/// destructor
		/// </summary>
		~DescriptorSummaryController()
		{
			// A finaliser runs on the finaliser thread, so any exception from unregistering is
			// swallowed rather than allowed to end the process.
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

		/// <summary>
		/// The view must be set before any Initialise or Reload call, since those write straight
		/// into it.
		/// </summary>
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
				uoidList.Add(new UndertakingInfoDescriptor(desc));
            }

			this.Initialise(ddModel, uoidList);
		}

		public void Initialise(IDataDrivenModel ddModel, List<IUndertakingDescriptor> oidList)
		{
			_ddModel = ddModel;
            // we need to add the header attributes that have summarydisplay == true
            _aModelList = new List<IDataDrivenAttributeModel>();
            // Attributes flagged summaryDisplay become columns, so this flag decides which fields
            // show in the list.
            List<IDataDrivenAttribute> summaryAttributes = EntityUtil.GetAttributesByProperty(
                        "summaryDisplay", DDMdlCache.Instance.MakeInstance(_ddModel), "");
            //based on the ddModel.AttributeModels, sort the attributees by ascending position in the model
            SortedDictionary<int, IDataDrivenAttribute> sortedSummaryAttributes = new SortedDictionary<int, IDataDrivenAttribute>();
            foreach (IDataDrivenAttribute att in summaryAttributes)
            {
                // Keyed by position in the model so columns follow model order; two attributes
                // with the same index, or an attribute not in the model (index -1, sorted first),
                // would throw or misplace on Add.
                sortedSummaryAttributes.Add(ddModel.AttributeModels.IndexOf(att.Model), att);
            }

            foreach (IDataDrivenAttribute ddAtt in sortedSummaryAttributes.Values)
            {
                // won't happen, this is to ease out dependencies after a named change, but 100% it should
                if (ddAtt.Model.Name == "Info ID" || ddAtt.Model.Name == "Document ID")
                {
                    continue;
                }
                _aModelList.Add(ddAtt.Model);
                // Header added in the same step as the model list so header count and cell count
                // stay equal.
                _view.AddHeader(EntityUtil.GetNameOrTitle(ddAtt.Model));
            }
			foreach (IUndertakingDescriptor oid in oidList)
			{
				_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
			}
			// Resize after all rows are added so widths fit the widest content.
			_view.ResizeColumns();

			// Registers for add, edit and delete events on this model so OnEvent keeps the list
			// current; calling Initialise again registers again and overwrites the previous
			// cookie.
			_notCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
				this, _ddModel.ID, NotificationType.ALL);
		}

        /// <summary>
        /// Initialise the summary view with the specified attributes model. This is an alternative implementation that does not
        /// use the model meta attribute.
        /// </summary>
        /// <param name="ddModel"></param>
        /// <param name="oidList"></param>
		public void Initialise(IDataDrivenModel ddModel, List<IDDInfoDescriptor> oidList)
		{
			_ddModel = ddModel;

			_aModelList = new List<IDataDrivenAttributeModel>();

            List<IDataDrivenAttribute> summaryAttributes = EntityUtil.GetAttributesByProperty(
                                        "summaryDisplay", DDMdlCache.Instance.MakeInstance(_ddModel), "");
            // Unlike the other overload, attributes keep the order returned here and are headed by
            // raw name rather than display title.
            foreach (IDataDrivenAttribute ddAtt in summaryAttributes)
			{
                _aModelList.Add(ddAtt.Model);
                _view.AddHeader(ddAtt.Model.Name);
            }
            foreach (IDDInfoDescriptor oid in oidList)
			{
				_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
			}
			_view.ResizeColumns();

			_notCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
				this, _ddModel.ID, NotificationType.ALL);
		}

        public bool OnDeleteItem(IDDInfoDescriptor oid)
		{
			try
			{
				// A false return from the session means nothing was deleted, so no delete event is
				// raised.
				if (!EntityUtil.Instance.Session.Delete(oid.ModelId, oid.ID))
				{
					return false;
				}
				// Raises a local delete event so every registered summary of this model, this one
				// included, drops the row through OnEvent.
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
			// A fresh instance of the model is handed to the view; the row appears later through
			// an Add event rather than here.
			if (!_view.CreateItem(DDMdlCache.Instance.MakeInstance(_ddModel, true)))
				return false;

			return true;
		}

        public virtual bool OnOpenItem(IDDInfoDescriptor desc)
		{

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
        /// Reuses the columns from the last Initialise; calling this first leaves the column list
        /// null.
        /// </summary>
        public void Reload(List<IDDInfoDescriptor> oidList)
		{
			_view.ClearItems();

			foreach (IDDInfoDescriptor oid in oidList)
			{
				_view.AddListItem(_view.ConstructRow(oid, _aModelList), oid);
			}
			// Registers again for edit events only and replaces the cookie, so the finaliser
			// unregisters only this latest registration.
			_notCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
				this, _ddModel.ID, NotificationType.UPDATE);
		}

		#endregion

		#region IEventSink implementation

		public void OnEvent(ObjectEventArgs newEvent)
		{
			ObjectEventArgs args = newEvent;
			// Events whose object is not a descriptor are ignored with a warning, not treated as
			// errors.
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
                // Exceptions from the view are logged so one bad update does not break the
                // notification dispatch.
                CMSLogger.Logger.Error("Firing Internal Event [" + args.EventKey + "]", e);
			}
		}

		#endregion

	}
	#endregion

}
