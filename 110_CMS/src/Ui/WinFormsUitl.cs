/*
 * Clears, adds or removes child controls, marshalling the work onto the control's UI thread when
 * called from another thread. Each public method either acts directly or packs its arguments into
 * an array and runs a matching private helper through Control.Invoke, which waits for it to
 * finish; any exception is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using System.Windows.Forms;

namespace CMS.Ui
{
    public class WinFormsUitl
    {
        /// <summary>
        /// Takes its arguments as one array so the three helpers can share this single delegate
        /// type.
        /// </summary>
        private delegate void ThreadSafeMethod(object[] args);

        public static void ClearControls(Control parent)
        {
            try
            {
                if (parent.InvokeRequired) 
                {
                    object[] args = { parent };
                    // The args array is wrapped in another array because Invoke spreads its
                    // parameter array as the delegate's arguments; unwrapped, parent would be
                    // passed alone and fail to match object[].
                    parent.Invoke(new ThreadSafeMethod(ThreadSafeClearControls), new object[] { args });
                }
                else
                {
                    parent.Controls.Clear();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);            
            }
        }

        public static void AddControlToParent(Control parent, Control child)
        {
            try
            {
                if (parent.InvokeRequired)
                {
                    object[] args = { parent, child };
                    parent.Invoke(new ThreadSafeMethod(ThreadSafeAddControl), new object[] { args });
                }
                else
                {
                    parent.Controls.Add(child);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public static void RemoveControlFromParent(Control parent, Control child)
        {
            try
            {
                if (parent.InvokeRequired)
                {
                    object[] args = { parent, child };
                    parent.Invoke(new ThreadSafeMethod(ThreadSafeRemoveControl), new object[] { args });
                }
                else
                {
                    parent.Controls.Remove(child);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        private static void ThreadSafeClearControls(object[] args)
        {
            // Helpers read arguments by position, so callers must pack parent first and child
            // second, as the public methods do.
            Control parent = args[0] as Control;
            parent.Controls.Clear();
        }

        private static void ThreadSafeAddControl(object[] args)
        {
            Control parent = args[0] as Control;
            Control child = args[1] as Control;
            parent.Controls.Add(child);
        }

        private static void ThreadSafeRemoveControl(object[] args)
        {
            Control parent = args[0] as Control;
            Control child = args[1] as Control;
            parent.Controls.Remove(child);
        }

    }
}
