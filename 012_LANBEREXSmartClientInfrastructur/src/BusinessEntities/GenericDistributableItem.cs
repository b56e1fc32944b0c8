/*
 * Holds one object queued for distribution together with its status, a status message, a bag of
 * named arguments and a list of exceptions gathered along the way.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public class GenericDistributableItem : IDistributableItem
    {
        public object Distributable { get; set; }
        public DistributionProcessStatus DistributionProcessStatus { get; set; }
        /// <summary>
        /// Both collections are created with the object and cannot be replaced, so callers fill
        /// them in place and they are never null.
        /// </summary>
        public IDictionary<string, object> DistributionArgs
        {
            get { return _args; }
        }
        public IList<Exception> Exceptions
        {
            get { return _exceptions; }
        }
        /// <summary>
        /// This getter always returns null; the item carries no distribution options of its own.
        /// </summary>
        public DistributionOptions DistributionOptions
        {
            get { return null; }
        }
        public String StatusMessage { get; set; }
        private List<Exception> _exceptions = new List<Exception>();
        private Dictionary<string, object> _args = new Dictionary<string, object>();
    }
}
