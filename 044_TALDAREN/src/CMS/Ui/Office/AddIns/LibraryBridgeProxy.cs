/*
 * Asks a library bridge service over a named pipe to insert a file at a location and reports
 * success as a bool. Unlike the other proxies, any failure is shown to the user in a message box
 * and turned into false.
 */
namespace CMS.Ui.Office.AddIns
{
  using System;
  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using System.Windows.Forms;

  public class LibraryBridgeProxy : IOfficeLibraryBridge
  {
    public LibraryBridgeProxy()
    {
    }

    public bool InsertFromLibrary(string filename, string location)
    {
      // Starts as null so the finally block can run even when building the address or the channel
      // fails; closing a null proxy then throws, and that exception is swallowed.
      IOfficeLibraryBridgeActual proxy = null;

      try
      {
        EndpointAddress addy = new EndpointAddress(string.Format("{0}/{1}", LibraryBridgeConstants.URI, LibraryBridgeConstants.PIPENAME));

        proxy = ChannelFactory<IOfficeLibraryBridgeActual>.CreateChannel(NewNamedPipe, addy);

        (proxy as IClientChannel).OperationTimeout = new TimeSpan(0, 5, 0, 0, 00);

        string xml = proxy.InsertFromLibrary(filename, location);
        // The reply is the XML of a bool, and a parse failure also lands in the catch.
        return BridgeUtil.FromString<bool>(xml);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        return false;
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

    public NetNamedPipeBinding NewNamedPipe
    {
      get
      {
        NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding();
        // Mono's named-pipe transport carries only streamed messages; the host uses the same mode.
        netNamedPipeBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
        netNamedPipeBinding.MaxBufferPoolSize = int.MaxValue;
        netNamedPipeBinding.MaxReceivedMessageSize = int.MaxValue;
        netNamedPipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        netNamedPipeBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
        return netNamedPipeBinding;
      }
    }
  }
}
