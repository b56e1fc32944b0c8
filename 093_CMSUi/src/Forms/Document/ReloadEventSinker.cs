/*
 * Receives UI notification events and, for each non-null event, asks the given control to reload,
 * running the reload on the control's thread when needed. The caller creates it with a
 * SynchronizationContext passed to UiEventSink; Stop unregisters every cookie in the cookies list
 * from the notification session. OnUiEvent ignores the event's content apart from logging its key
 * on failure, and reloads with an empty document info whatever the event held.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Ui.Notification;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;
using CMS.Business.User;
using CMS.Business.Tag;

namespace CMS.Ui.Forms.Document
{
	public class ReloadEventSinker : UiEventSink
	{
		#region Properties

		public IDDInfoDescriptor InfoDes
		{
			get { return desc; }
			set { desc = value; }
		}

		public bool UseInvoke
		{
			get { return useInvoke; }
			set { useInvoke = value; }
		}

		#endregion

		#region Fields
		/// <summary>
		/// Registration cookies released by Stop.
		/// </summary>
		List<int> cookies = new List<int>();

		private IReloadEventControl control = null;
		private IDDInfoDescriptor  desc    = null;

		bool useInvoke = true;
		#endregion

		#region Constructor
		public ReloadEventSinker(IReloadEventControl control, IDDInfoDescriptor desc, SynchronizationContext context, bool useInvoke = true)
			: base(context)
		{
			this.control   = control;
			this.desc      = desc;
			this.useInvoke = useInvoke;

			IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);

		}
		#endregion

		#region Methods

		public void Stop()
		{
			foreach( int cookie in cookies )
				NotificationMgmtSessionSingleton.Session.Unregister(cookie);
		}

		public override void OnUiEvent(ObjectEventArgs e)
		{
			if( e == null )
			{
				CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
			
				return;
			}
			
			if( control == null )
			{
				CMSLogger.Logger.Warn("Cannot process document explorer event as the window handle for the form has not been created");
				
				return;
			}
			
			try
			{
				// ReloadForm takes a document info, so an EmptyDocumentInfo built from nulls is
				// passed.
				this.Invoke(new ThreadSafeDocumentMethod(control.ReloadForm), new EmptyDocumentInfo(null, null, null, null));
			}
			catch( Exception exc )
			{
				CMSLogger.Logger.Error(string.Format("Firing Internal Event [{0}]", e.EventKey), exc);
			}
		}

		private void Invoke(Delegate method, params object[] args)
		{
			try
			{
				// With useInvoke true and the call coming from another thread, the delegate is
				// marshalled through the control's Invoke; otherwise it runs on the calling thread
				// via DynamicInvoke. Errors are logged, not thrown.
				if( useInvoke && (control as IDocumentEventControl).InvokeRequired )
				{
					(control as IDocumentEventControl).Invoke(method, args);
				}
				else
				{
					method.DynamicInvoke(args);
				}
			}
			catch( Exception exc )
			{
				CMSLogger.Logger.Error(exc);
			}
		}
		#endregion
	}
}
