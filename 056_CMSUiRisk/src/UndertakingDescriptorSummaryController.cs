/*
 * Opens an undertaking descriptor by first running the shared data-driven open, then reloading the
 * undertaking and saving it through the undertaking management session as the logged-on user.
 * After a successful save it sends an update notification for the undertaking and, when linked,
 * for its case. Every failure path returns false instead of throwing.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Undertaking.Shared;
using CMS.Business.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Risk
{
    public class UndertakingDescriptorSummaryController : DescriptorSummaryController
    {
        public UndertakingDescriptorSummaryController() { }

        public override bool OnOpenItem(IDDInfoDescriptor sOid)
        {
            // Any descriptor that is not an undertaking descriptor is declined here, before any
            // lookup, update or notification.
            if (!(sOid is IUndertakingDescriptor))
            {
                return false;
            }

            try
            {
                if (!DataDrivenInfoController.Instance.OnOpenItem(sOid))
                {
                    return false;
                }
                IUndertakingMgmtSession sesh = (IUndertakingMgmtSession)SessionResolver.Resolve(typeof(IUndertakingMgmtSession), "UndertakingMgmtSession");
                // The entity is reloaded by model id and primary key; a failed update stops the
                // method before any notification is sent.
                IDataDrivenInfo undertaking = EntityUtil.Instance.FindByPrimaryKey(sOid.ModelId, sOid.ID, null);
                if (!(sesh.UpdateUndertaking(undertaking, Authentication.Instance.LoggedOnUser)))
                {
                    return false;
                }
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(sOid.ModelId, NotificationType.UPDATE, undertaking));
                IDataDrivenAttribute infoIdAttr = EntityUtil.GetAttribute("le.undertaking.infoid", undertaking);
                // The case notification goes out only when the info-id attribute exists and holds
                // an int; otherwise the method still returns true.
                if ((infoIdAttr != null) && (infoIdAttr.Value is int))
                {
                    ICaseInfoDescriptor oid = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)infoIdAttr.Value);
                    if (oid != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, oid));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the resolved session, is logged and
                // reported as false; notifications already sent stay sent.
                CMSLogger.Logger.Error("Failed to update composite object", ex);
                return false;
            }
        }
    }
}
