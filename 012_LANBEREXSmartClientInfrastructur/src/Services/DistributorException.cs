using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

#if !(SILVERLIGHT || NETFX_CORE)
using System.Runtime.Serialization;
#endif

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    [Serializable]
    public class DistributorException : Exception
    {
        private ReadOnlyCollection<Exception> exceptions;

        public DistributorException() : this(null) { }
        public DistributorException(string message) : this(message, null) { }

        public DistributorException(string message, IEnumerable<Exception> innerExceptions)
            : base(message)
        {
            if (innerExceptions == null)
                exceptions = new ReadOnlyCollection<Exception>(new List<Exception>());
            else
                exceptions = new ReadOnlyCollection<Exception>(new List<Exception>(innerExceptions));
        }


        protected DistributorException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        public ReadOnlyCollection<Exception> Exceptions
        {
            get { return exceptions; }
        }
    }

}
