/*
 * Receives notifications for one data-driven model on behalf of a UI control. The constructor
 * looks up the model by name, registers this sink for all notification types under the model's own
 * name, and keeps the returned cookie; Stop unregisters every kept cookie. OnUiEvent drops null
 * events and events that arrive before the control has a window handle, and it logs any exception
 * raised while handling an event. Invoke runs a delegate on the control's thread when that is
 * required and allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxmeVex.AML.Jalravel.Interface;

using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Util;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;

namespace IxmeVex.AML.Jalravel.Client
{
    public class RiskEventSink : UiEventSink
    {
        IRiskEventControl control;
        private List<Int32> cookies = new List<Int32>();
        /// <summary>
        /// When false, Invoke calls delegates directly on the calling thread even if the control
        /// needs marshalling.
        /// </summary>
        bool useInvoke = true;
        IDDInfoDescriptor desc;

        public bool UseInvoke
        {
            get { return useInvoke; }
            set { useInvoke = value; }
        }

        public RiskEventSink(IRiskEventControl control, string modelName, bool useInvoke = true)
        {
            this.control = control;
            this.useInvoke=useInvoke;
            IDataDrivenModel modeli = DDMdlCache.Instance.GetModel(modelName);
            // Registration uses ModelName from the cached model, not the name passed in.
            cookies.Add(NotificationMgmtSessionSingleton.Session.Register(this, modeli.ModelName, NotificationType.ALL));
        }

        public void Stop()
        {
            foreach (int i in cookies)
            {
                NotificationMgmtSessionSingleton.Session.Unregister(i);
            }
        }

        public override void OnUiEvent(ObjectEventArgs e)
        {
            if (e == null)
            {
                CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
                return;
            }

            // Without a handle, Control.Invoke cannot marshal to the UI thread, so the event is
            // dropped with a warning.
            if (this.control == null || !this.control.IsHandleCreated)
            {
                CMSLogger.Logger.Warn("Cannot process document explorer event as the window handle for the form has not been created");
                return;
            }

            try
            {
                if (e.EventObject is IDataDrivenUnusualActivityInfo)
                {
                    if (!(e.EventObject is IDataDrivenUnusualActivityInfo))
                        return;

                    switch (e.EventType)
                    {
                        case NotificationType.CREATE:
                            break;
                        case NotificationType.UPDATE:
                            break;
                        case NotificationType.DELETE:
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                CMSLogger.Logger.Error(string.Format("Firing Internal Event [{0}]", e.EventKey), er);
            }
        }

        #region Event Invoker

        private void Invoke(Delegate method, params object[] args)
        {
            try
            {
                // DynamicInvoke runs the delegate on the current thread; exceptions from either
                // path are logged, not rethrown.
                if (this.useInvoke && this.control.InvokeRequired)
                {
                    this.control.Invoke(method, args);
                }
                else
                {
                    method.DynamicInvoke(args);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        #endregion

    }
}
