using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization;
using System.Text;
using CMS.Config;

namespace CMS.Business.Util
{
	/// <summary>
	/// Provides an extensible mechanism to allow changes to the Channel details when unmarshalling an incoming object ref.
	/// Serialised SOAP data uses the hosting machine for connection - this can force disconnection.
	/// </summary>
	[Serializable]
	public class CustomRemotingObjRef : ObjRef
	{
		public CustomRemotingObjRef(MarshalByRefObject o, Type t) : base(o,t)
		{
		}

		/// <summary>
		/// The reference as the receiving side deserializes it (Mono's ObjRef keeps its derived type when serialized).
		/// </summary>
		protected CustomRemotingObjRef(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override IChannelInfo ChannelInfo
		{
			get
			{
				return base.ChannelInfo;
			}
			set
			{
				// Extract ChannelDataStore from ChannelData to replace machine specific URI with cms-application host name
        foreach (object channelData in value.ChannelData)
        {
          if (channelData is ChannelDataStore)
          {
            StringBuilder uri = new StringBuilder();
            uri.Append("tcp://");
            uri.Append(CMSConfigurationSettings.AppSettings["cms.hostname"]);
            uri.Append(":");
            uri.Append(CMSConfigurationSettings.AppSettings["cms.port"]);
            uri.Append("/");

            ChannelDataStore cds = channelData as ChannelDataStore;
            List<string> urls = new List<string>();
            urls.Add(uri.ToString());
            cds.ChannelUris = urls.ToArray();
          }
        }

				// Leave the rest of the channelData unchanged
				base.ChannelInfo = value;
			}
		}
	}	//	public class CustomRemotingObjRef 
}
