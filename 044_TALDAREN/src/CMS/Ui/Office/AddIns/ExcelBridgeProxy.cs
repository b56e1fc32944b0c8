/*
 * Calls a bridge service over named pipes. Each method builds an address from the URI and pipe
 * name held in environment variables, opens a fresh channel on a new binding from NewNamedPipe,
 * and sends its arguments. It then parses the XML string reply with BridgeUtil.FromString into the
 * return type and closes the channel. Some arguments, such as ids, preferences and
 * recommendations, are first turned into XML with BridgeUtil.ToString. No channel or other state
 * is kept between calls, so the methods can be called in any order. All remote calls but
 * GetRecentlyUsedCases go through the Word constants and contract, and TimeEntryFormatString
 * reuses GetConfigValue.
 */
namespace CMS.Ui.Office.AddIns
{
  using System;
  using System.Collections.Generic;
  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using ValvaTor;

  public class ExcelBridgeProxy : IOfficeWordBridge, IOfficeBridgeBase
  {
    public ExcelBridgeProxy()
    {
    }

    public Dictionary<int, string> GetDocumentStatuses()
    {
      // The address is the URI and the pipe name joined by a slash: URI U and pipe P give U/P, and
      // an unset variable formats as an empty string.
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      // The channel opens on its first call. OperationTimeout is not set here, so the binding's
      // default timeout applies.
      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);
      string xml = proxy.GetDocumentStatuses();

      try
      {
        return BridgeUtil.FromString<Dictionary<int, string>>(xml);
      }
      finally
      {
        // Close errors are swallowed so that a failing close in finally cannot replace the
        // returned value or an exception thrown by the parse.
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public Tuple<string, int> GetDocumentVersionTagAndStatus(int documentId)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);
      // The id goes over as the XML of an int, not as plain digits, so the service has to
      // deserialize it the same way.
      string xml = proxy.GetDocumentVersionTagAndStatus(BridgeUtil.ToString<int>(documentId));

      try
      {
        // The reply must be the XML of a Tuple<string, int>; a mismatched root element makes
        // ReadObject throw.
        return BridgeUtil.FromString<Tuple<string, int>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public void NewTimeEntry(AddinCostObject properties)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      // After this, the operation timeout is set with TimeSpan(0, 5, 0, 0, 0), read as days,
      // hours, minutes, seconds and milliseconds: five hours, instead of the binding default used
      // by the calls above.
      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);
      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);
      try
      {
        // The cost object is passed as is, not through BridgeUtil, and nothing is returned, so an
        // exception is the only sign of failure.
        proxy.NewTimeEntry(properties);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public bool SavePreferences(Dictionary<string, string> preferences)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);
      // A null preferences dictionary throws in BridgeUtil.ToString before any message is sent.
      string xml = proxy.SavePreferences(BridgeUtil.ToString<Dictionary<string, string>>(preferences));

      try
      {
        return BridgeUtil.FromString<bool>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public Dictionary<string, string> ReadPreferences()
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // Unlike SavePreferences, this call gets the five-hour timeout.
      string xml = proxy.ReadPreferences();

      try
      {
        return BridgeUtil.FromString<Dictionary<string, string>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public Dictionary<int, string> GetUsers()
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      string xml = proxy.GetUsers();

      try
      {
        return BridgeUtil.FromString<Dictionary<int, string>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }


    public string GetConfigValue(string key)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // The key is sent as a plain string, not as XML, while the reply is still parsed as the XML
      // of a string.
      string xml = proxy.GetConfigValue(key);

      try
      {
        // A reply that encodes a null string yields null, which TimeEntryFormatString handles.
        return BridgeUtil.FromString<string>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public CheckinCheckoutResult Checkin(int documentId, ref string filename, string version, string comment, int? status)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // filename is passed by ref through the channel, so the service can change it, and the
      // caller sees the new value even if the parse below throws.
      string xml = proxy.Checkin(BridgeUtil.ToString<int>(documentId), ref filename, version, comment, status);

      try
      {
        return BridgeUtil.FromString<CheckinCheckoutResult>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public CheckinCheckoutResult Checkout(int documentId, string activeFilename, ref string filename)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // activeFilename is only sent; filename comes back by ref, as in Checkin.
      string xml = proxy.Checkout(BridgeUtil.ToString<int>(documentId), activeFilename, ref filename);

      try
      {
        return BridgeUtil.FromString<CheckinCheckoutResult>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public string DownloadDocument(int documentId)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      string xml = proxy.DownloadDocument(BridgeUtil.ToString<int>(documentId));

      try
      {
        // The result is the string itself after XML parsing, not the raw reply.
        return BridgeUtil.FromString<string>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public List<Recommendation> GetBestRecommendation(int infoId, int folderId)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // Both ids go over as plain ints, unlike the documentId of other calls.
      string xml = proxy.GetBestRecommendation(infoId, folderId);

      try
      {
        return BridgeUtil.FromString<List<Recommendation>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public List<Recommendation> GetRecommendations(string data)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      string xml = proxy.GetRecommendations(data);

      try
      {
        return BridgeUtil.FromString<List<Recommendation>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public RecommendationFilingResult AcceptRecommendation(ref string filename, Recommendation recommendation)
    {
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", WordBridgeConstants.URI, WordBridgeConstants.PIPENAME));

      IOfficeWordBridgeActual proxy = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      // The recommendation is serialized with its runtime type, and filename comes back by ref.
      string xml = proxy.AcceptRecommendation(ref filename, BridgeUtil.ToString<Recommendation>(recommendation));

      try
      {
        return BridgeUtil.FromString<RecommendationFilingResult>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public Dictionary<int, string> GetRecentlyUsedCases()
    {
      // This one call targets the Outlook address and contract, so it needs the Outlook variables
      // set.
      EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", OutlookBridgeConstants.URI, OutlookBridgeConstants.PIPENAME));

      IOfficeOutlookBridgeActual proxy = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, addy);

      (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

      string xml = proxy.GetRecentlyUsedCases();

      try
      {
        return BridgeUtil.FromString<Dictionary<int, string>>(xml);
      }
      finally
      {
        try
        {
          (proxy as IClientChannel).Close();
        }
        catch
        {
        }
      }
    }

    public string TimeEntryFormatString()
    {
      // The placeholder [DocumentName] becomes {0} for string.Format, so a value of "Editing
      // [DocumentName]" yields "Editing {0}"; the ?. operator keeps a null value null.
      string format = GetConfigValue("cms.word.default.filing.text")?.Replace("[DocumentName]", "{0}");

      // A null or empty setting falls back to the built-in format. An exception from
      // GetConfigValue is not caught and reaches the caller.
      if (string.IsNullOrEmpty(format))
      {
        format = "Drafting {0}";
      }
      return format;
    }

    /// <summary>
    /// Each read builds a new binding, so callers never share one.
    /// </summary>
    public NetNamedPipeBinding NewNamedPipe
    {
      get
      {
        NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding();
        // Mono's named-pipe transport carries only streamed messages; the host uses the same mode.
        netNamedPipeBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
        // The size and reader quotas are raised to int.MaxValue so that long XML replies are not
        // rejected by the binding's default limits.
        netNamedPipeBinding.MaxBufferPoolSize = int.MaxValue;
        netNamedPipeBinding.MaxReceivedMessageSize = int.MaxValue;
        netNamedPipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        netNamedPipeBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
        return netNamedPipeBinding;
      }
    }
  }
}
