using System;

namespace IxmeVex.AML.Jalravel.Client
{
    /// <summary>
    /// The control that a RiskEventSink hands the AML model's notifications to, on the control's own thread (a
    /// WinForms control has these members).
    /// </summary>
    public interface IRiskEventControl
    {
        bool IsHandleCreated { get; }

        bool InvokeRequired { get; }

        object Invoke(Delegate method, params object[] args);
    }
}
