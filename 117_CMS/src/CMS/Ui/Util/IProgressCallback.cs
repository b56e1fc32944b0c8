/*
 * Progress reporting: begin with or without a range, set the range and text, step to or increment
 * a value, and end. It also answers whether the work is aborting or the user cancelled, and raises
 * a Cancelled event.
 */
using System;

namespace CMS.Ui.Util
{
    public interface IProgressCallback
    {
        #region Methods

        void Begin(int minimum, int maximum);
        void Begin();
        void SetRange(int minimum, int maximum);
        void SetText(string text);
        void StepTo(int val);
        void Increment(int val);
        bool IsAborting { get; }
        void End();
        bool UserCanceled { get; }

        #endregion Methods

        #region Events

        event EventHandler Cancelled;

        #endregion Events
    }
}
