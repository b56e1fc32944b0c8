/*
 * Data contracts describing service instances and the places they listen. An InstanceDescriptor
 * holds ServiceDescriptors keyed by string in a concurrent dictionary. Each ServiceDescriptor
 * lists its bindings and endpoints and is identified by ServiceID, which also drives equality.
 * NetworkBinding.Contains tests an address against a network and mask using the internal
 * byte-array helpers. ServiceEndPointInfo pairs a descriptor with a URI and can rewrite a wildcard
 * host into a given host name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface
{
    [DataContract]
	public class InstanceDescriptor
	{
		private IDictionary<string, ServiceDescriptor> _services;

        [DataMember]
		public string ID { get; set; }

        [DataMember]		
		public string Name { get; set; }

        [DataMember]		
		public IDictionary<string, ServiceDescriptor> Services
		{
		    get { return _services; }
            // Clears and refills the dictionary rather than replacing it, so Services always stays
            // the concurrent dictionary made in Initialise and earlier entries are dropped.
            set
		    {
                _services.Clear();
		        foreach (var kvp in value)
		        {
		            _services[kvp.Key] = kvp.Value;
		        }
		    }
		}

		private void Initialise()
		{
			_services = new ConcurrentDictionary<string, ServiceDescriptor>(); ;
		}

		public InstanceDescriptor()
		{
			Initialise();
		}

		/// <summary>
		/// The serializer skips constructors, so this creates the dictionary before members are
		/// read; without it the Services setter would have no dictionary to fill.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}
	}

    [DataContract]
	public class ServiceDescriptor
	{
		public ServiceDescriptor()
		{
			Initialize();
		}

		/// <summary>
		/// Runs after members are read, so a ServiceID present in the data is kept and only a
		/// missing or empty one gets a fresh Guid.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext sc)
		{
			Initialize();
		}

		private void Initialize()
		{
			if (ServiceID == Guid.Empty)
			{
				ServiceID = Guid.NewGuid();
			}
		}

        [DataMember]
		public string DisplayName { get; set; }

        [DataMember]
		public string ServiceName { get; set; }

        [DataMember]
        public IList<NetworkBinding> Bindings { get; set; }

        [DataMember]
		public string Version { get; set; }

        [DataMember]
		public string DisplayVersion { get; set; }

        [DataMember]		
		public string MinAcceptedVersion { get; set; }

        [DataMember]
        public Guid ServiceID { get; set; }

        [DataMember]
        public IList<IPEndPoint> EndPoints { get; set; }

        /// <summary>
        /// Equality and hash use only ServiceID, so descriptors with different names or bindings
        /// but the same ID compare equal, and a subclass never equals a base instance because the
        /// runtime types must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            return ((ServiceDescriptor)obj).ServiceID == ServiceID;
        }

        public override int GetHashCode()
		{
			return ServiceID.GetHashCode();
		}

        public override string ToString()
        {
            return string.Format("Service {0} {1} [Listening on: {2}]"
                    , DisplayName, Version
                    , Bindings != null ? string.Join(", ", Bindings.Select(ep => ep.ToString()).ToArray()) : ""
                    );
        }
	}

    public class NetworkBinding
    {
        public NetworkBinding() { }

        public NetworkBinding(AddressFamily family, Uri serviceUri)
        {
            AddressFamily = family;

            // Both addresses become the all-zero address of the family, so Contains matches every
            // address of that family. Any other family leaves Network and SubnetMask null.
            if(family == AddressFamily.InterNetwork)
            {
                // IPAny is 0.0.0.0
                Network = SubnetMask = IPAddress.Any;
            }
            else if(family == AddressFamily.InterNetworkV6)
            {
                // IPV6 any address is 0:0:0:0:0:0:0:0 e.g. ::
                Network = SubnetMask = IPAddress.IPv6Any;
            }
            
            this.ServiceUri = serviceUri;
        }

        [DataMember]
        public AddressFamily AddressFamily { get; set; }

        [DataMember]
        public IPAddress Network { get; set; }

        [DataMember]
        public IPAddress SubnetMask { get; set; }

        [DataMember]
        public Uri ServiceUri { get; set; }

        public bool Contains(IPAddress address)
        {
            return address.AddressFamily == AddressFamily 
                && address.GetAddressBytes().And(SubnetMask.GetAddressBytes()).EqualsTo(Network.GetAddressBytes());
        }

        public override string ToString()
        {
            return ServiceUri != null ? ServiceUri.ToString() : "<Null Binding>";
        }
    }

    [DataContract]
    public class ServiceEndPointInfo
    {
        [DataMember]
        public ServiceDescriptor ServiceInfo { get; set; }

        [DataMember]
        public Uri ServiceUri { get; set; }

        [DataMember]
        public Uri ListenVia { get; set; }

        [DataMember]
        public bool UseSspi { get; set; }

        public Uri GetSspiServiceUri()
        {
            return new Uri(ServiceUri.ToString().Trim(new[] { '/' }) + "/sspi/");
        }

        public void ReplaceIPAnyWith(string host)
        {
            if (ServiceUri == null) 
                return; 
            
            if (ServiceUri.Host == IPAddress.Any.ToString() || ServiceUri.Host == IPAddress.IPv6Any.ToString()
                || ServiceUri.Host == "[" + IPAddress.IPv6Any.ToString() + "]")
            {
                ServiceUri = new Uri(ServiceUri.Scheme + "://" + host + ":" + ServiceUri.Port + ServiceUri.AbsolutePath);
            }
        }
    }

    internal static class ByteArrayExtensions
    {
        /// <summary>
        /// Bitwise AND of two equal-length arrays into a new array, leaving both inputs unchanged.
        /// </summary>
        public static byte[] And(this byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
                throw new ArgumentException("And operation can only be applied to byte arrays of the same length");

            var result = new byte[a.Length];
            for (var i = 0; i < a.Length; i++)
                result[i] = (byte)(a[i] & b[i]);

            return result;
        }

        public static bool EqualsTo(this byte[] a, byte[] b)
        {
            // The same reference, including two nulls, counts as equal before any lengths are
            // compared.
            if (a == b)
                return true;
            if (a.Length != b.Length)
                return false;
            
            for (var i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;

            return true;
        }
    }
}
