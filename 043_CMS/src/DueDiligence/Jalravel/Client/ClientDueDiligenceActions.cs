/*
 * Exposes one shared instance that passes the request for due-diligence dashboard numbers to a
 * management session looked up through SessionResolver.
 */
using CMS.DueDiligence.Shared;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.Business.Util;

namespace DueDiligence.Jalravel.Client
{

    public class ClientDueDiligenceActions
    {
        private static ClientDueDiligenceActions actions;
        public static ClientDueDiligenceActions Actions
        {
            get
            {
                // The instance is created on the first read of Actions, and later reads return
                // that same instance.
                if (actions == null)
                {
                    actions = new ClientDueDiligenceActions();
                }
                return actions;
            }
        }
        private ClientDueDiligenceActions() { }

        public DueDiligenceDashboardNumbers GetDueDiligenceDashBoardNumbers()
        {
            return DueDiligenceMgmtSesion.GetDueDiligenceDashBoardNumbers();
        }

        private static IDueDiligenceMgmtSession DueDiligenceMgmtSesion
        {
            get
            {
                // This is resolved again on every read, and the as-cast gives null when the
                // resolved object does not implement IDueDiligenceMgmtSession.
                return SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession;
            }
        }
    }

}
