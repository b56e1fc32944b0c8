/*
 * Serializable event payload that names the affected matter only by its numeric MatterID, not by
 * the matter object.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.BusinessCore.Interface.EventArgs
{
    [DataContract]
    public class MatterNotificationUpdatedEventArgs : System.EventArgs
    {

        [DataMember]
        public long MatterID { get; set; }

    }
}
