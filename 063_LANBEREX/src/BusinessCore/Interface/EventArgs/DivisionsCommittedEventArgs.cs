/*
 * Event payload whose Updated list of Division objects is a data member, so the list travels when
 * the arguments are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.BusinessCore.Interface.EventArgs
{
    [DataContract]
    public class DivisionsCommittedEventArgs : System.EventArgs
    {

        [DataMember]
        public IList<Division> Updated { get; set; }

    }
}
