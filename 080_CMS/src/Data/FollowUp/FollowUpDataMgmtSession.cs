/*
 * Startup component and error-wrapping front for the shared FollowUpDataSession. Phase 1 only
 * forces the session singleton into existence. Phase 2 runs the model id upgrade and then the
 * session's Initialize, which rebuilds the primary key and loads the cache. The other methods pass
 * straight to the session; they log any exception and throw a CMSException with a fixed message in
 * its place.
 */
using System;
using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.FollowUp
{
    public class FollowUpDataMgmtSession : Business.AMgmtSession, IFollowUpDataMgmtSession
    {
        public override string Name
        {
            get { return "FollowUpDataMgmtSession"; }
        }

        public override bool ComponentStartupPhase1()

        {
            // Reading Instance runs the static initialiser, which constructs the session; the
            // value itself is not used.
            object session = FollowUpDataSession.Instance;

            return true;
        }

        public override bool ComponentStartupPhase2()

        {
            // The upgrade must come first because it renames infoid to info_id, and Initialize
            // builds the new key on info_id and info_modelid.
            FollowUpModelIdUpgrade upgrade = new FollowUpModelIdUpgrade();
            upgrade.Run();

            //this is part 2 of initializing the FollowUpDataSession
            //moved into here to enable the DD schema and model id upgrade
            //to occur before the caching occurs
            FollowUpDataSession.Instance.Initialize();

            return true;
        }

        public bool Create(IFollowUpInfo followUpInfo)
        {
            try
            {
                return FollowUpDataSession.Instance.Create(followUpInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("FollowUpDataMgmtSession : Failed to create");
            }
        }

        public bool Delete(IFollowUpInfo followUpInfo)
        {
            try
            {
                return FollowUpDataSession.Instance.Delete(followUpInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("FollowUpDataMgmtSession : Failed to delete");
            }
        }

        public IFollowUpInfo GetFollowUpByID(int id, string modelId)
        {
            try
            {
                return FollowUpDataSession.Instance.GetFollowUpByID(id, modelId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("FollowUpDataMgmtSession : Failed to GetFollowUpByID");
            }
        }
    }
}
