/*
 * Forwards progress reports to an IProgressCallback. Because it derives from MarshalByRefObject,
 * callers in another context reach this instance by reference. The OneWay attribute means callers
 * of Update do not wait for it to finish. With a null callback, Update does nothing.
 */
using CMS.Ui.Util;
using System;
using System.Runtime.Remoting.Messaging;

namespace CMS.Shared
{
    [Serializable]
    public class ProgressServerUpdater : MarshalByRefObject, IProgressServerUpdater
    {
        public ProgressServerUpdater(IProgressCallback progressCallback)
        {
            _progressCallback = progressCallback;
        }

        [OneWay]
        public void Update(int totalSteps, int currentStep, string currentText)
        {
            if (_progressCallback == null)
            {
                return;
            }

            // The range is set only on the first call, from 1 to that call's totalSteps; later
            // totalSteps values are ignored.
            if (_first)
            {
                _progressCallback.SetRange(1, totalSteps);
                _first = false;
            }

            _progressCallback.StepTo(currentStep);
            _progressCallback.SetText(currentText);
        }

        #region private variables

        private IProgressCallback _progressCallback;

        /// <summary>
        /// Flags the first loop. 
        /// </summary>
        private bool _first = true;
        #endregion
    }
}
