/*
 * Supplies an AutoStartAction comparer and a single shared utility object that gives access to the
 * auto-start management session. The session is resolved on first access and cached for later
 * calls.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.Workflow.Activities;
using CMS.Business.Util;
using System.Runtime.CompilerServices;
using System.Collections;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Sorter for AutoStartAction elements
    /// </summary>
    public class AutoStartActionComparer : IComparer<AutoStartAction>
    {
        public int Compare(AutoStartAction x, AutoStartAction y)
        {
            // The order is fully defined by AutoStartAction.CompareTo, so sorting with this
            // comparer matches sorting by natural order.
            return x.CompareTo(y);
        }
    }

    /// <summary>
    /// Auto-start utilities, including sessions
    /// </summary>
    public class AutoStartUtil
    {
        #region Static properties
        public static AutoStartUtil Instance
        {
            get { return instance; }
        }
        #endregion

        #region Properties
        public IAutoStartMgmtSession Session
        {
            get
            {
                // A failed `as` cast leaves the field null, so resolution is attempted again on
                // the next access.
                if (this.session == null)
                {
                    this.session =
                        SessionResolver.Resolve(
                            typeof(IAutoStartMgmtSession),
                            AutoStartConstants.SESSION_NAME)
                            as IAutoStartMgmtSession;
                }
                return this.session;
            }
        }
        #endregion


        #region Instance fields and creator
        private IAutoStartMgmtSession session = null;
        /// <summary>
        /// The private constructor makes Instance the only way to obtain the utility.
        /// </summary>
        private AutoStartUtil()
        {
        }
        #endregion

        #region Static data
        /// <summary>
        /// Created by the static initializer, before Instance is first read.
        /// </summary>
        private static AutoStartUtil instance = new AutoStartUtil();
        #endregion
    }
}
