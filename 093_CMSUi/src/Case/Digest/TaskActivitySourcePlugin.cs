/*
 * Exposes the TaskActivitySource type through IActivitySourcePlugin; the class holds no state and
 * creates nothing itself.
 */
using System;

using CMS.Business.Case;
using CMS.Business.Diary;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Ui.Case.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Util;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Ui.Diary.Forms;

namespace CMS.Ui.Case.Digest
{
    /// <summary>
    /// <para>Tasks.</para>
    /// </summary>
    public class TaskActivitySourcePlugin : IActivitySourcePlugin
    {
        /// <summary>
        /// Returns the type rather than an instance, so the reader of this property decides how to
        /// construct the source.
        /// </summary>
        public Type PluginInstance
        {
            get
            {
                return typeof(TaskActivitySource);
            }
        }
    }
}
