using System;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// This Implementation of the <see cref="IActivityRequestInvoker"/> supports the ability to resolve a Delay Interval on a Request.
    /// </summary>
    [Serializable]
    public class DelayActivityIntervalResolveRequestInvoker : IActivityRequestInvoker
    {
        #region Constants

        /// <summary>
        /// The Error Message to show.
        /// </summary>
        private const string ERROR_TEXT = "An unexpected problem occurred while attempting to resolve the Interval. Please try again and if the problem persists contact a member of technical support.";

        #endregion

        #region Constructors

        /// <summary>
        /// The Default Constructor.
        /// </summary>
        public DelayActivityIntervalResolveRequestInvoker()
        {
        }

        #endregion

        #region IActivityRequestInvoker Members

        /// <summary>
        /// This Method is used to Invoke the Request.
        /// </summary>
        /// <param name="requestInfo">ref Parameter as a <see cref="IActivityRequestInfo"/> for the Request to invoke.</param>
        /// <returns>
        /// Will return True if the Request Invoke was executed Successfully.
        /// </returns>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            var form = new DelayIntervalForm();
            form.StartPosition = FormStartPosition.CenterParent;
            // The earliest selectable date is the moment the dialog opens, so past delays cannot
            // be chosen.
            form.Minimum = DateTime.Now;
            form.Value = DateTime.Now;

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // The chosen date is the request result; Cancel leaves the result unset and fails the
            // request.
            requestInfo.Result = form.Value;

            return true;
        }

        #endregion
    }
}
