/*
 * Gives callers one lazily created, process-wide IIdGenerationMgmtSession. On first access it is
 * resolved through SessionResolver under the name "IDGenerationMgmtSession" and cached in a static
 * field. Later accesses return the cached object without resolving again.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Id.Generation
{
    /// <summary>
    /// Proxy used to interact with ID generation.
    /// </summary>
    public class IDGenerationMgmtSession
    {
        #region Static Internal Functions

        /// <summary>
        /// Session Accessor
        /// </summary>
        public static IIdGenerationMgmtSession Session
        {
            get
            {
                // Only a null cache triggers resolution, so a failed attempt leaves the field null
                // and the next access tries again.
                if (instance == null)
                {
                    try
                    {
                        Type idGenerationSessionObjectType = typeof(IIdGenerationMgmtSession);
                        if (idGenerationSessionObjectType == null)
                        {
                            string msg = "Failed to resolve ID Generation Session";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }

                        instance = (IIdGenerationMgmtSession)SessionResolver.Resolve(idGenerationSessionObjectType, "IDGenerationMgmtSession");

                        // A null result from the resolver is turned into an exception here, so the
                        // getter never returns null.
                        if (instance == null)
                        {
                            string msg = "Failed to resolve ID Generation Session";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every exception from the block is logged and rethrown wrapped in a new
                        // CMSException, including the CMSExceptions thrown above.
                        string msg = "Failed to resolve Tag Mgmt Session";
                        CMSLogger.Logger.Error(msg, ex);
                        throw new CMSException(msg, ex);
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Static Private Variables

        /// <summary>
        /// The reference to the session object.
        /// </summary>
        private static IIdGenerationMgmtSession instance = null;

        #endregion
    }
}
