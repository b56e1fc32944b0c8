/*
 * Copies the display fields of a CallLogInfo into flat properties: its subject, time, sender's
 * friendly name and a returned flag. It also keeps the original object in CallLog. A null argument
 * or a null From throws NullReferenceException when its members are read.
 */
using System;
using CMS.Business.CallLog;

namespace CMSDashboardUiLibrary
{
    [Serializable]
    class CallLogBindingInfo
    {
        public CallLogBindingInfo(CallLogInfo callLogInfo)
        {
            CallLog = callLogInfo;
            Name = callLogInfo.Subject;
            Date = callLogInfo.When;
            From = callLogInfo.From.FriendlyName;
            // True only for Returned; every other status reads as not returned.
            Returned = (callLogInfo.Status == CallLogStatus.Returned) ? true : false;
        }

        public string Name { get; set; }

        public bool Returned { get; set; }

        public DateTime Date { get; set; }

        public string From { get; set; }

        public CallLogInfo CallLog { get; set; }
    }
}
