/*
 * Indexes a list of service end points by service name so handlers can look them up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class ServiceEndPointEventArgs : EventArgs {

        IDictionary<string, ServiceEndPointInfo> _services;
        
        public ServiceEndPointEventArgs(IList<ServiceEndPointInfo> services) {
            // ToDictionary throws on a null list and on two end points with the same service name.
            _services = services.ToDictionary(ep => ep.ServiceInfo.ServiceName);
        }


        public IDictionary<string, ServiceEndPointInfo> Services {
            get { return _services;  }
        }
    }
}
