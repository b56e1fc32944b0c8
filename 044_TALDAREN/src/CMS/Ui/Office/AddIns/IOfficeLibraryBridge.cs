/*
 * Pairs a typed library-insert call that reports success as a bool with a WCF service contract
 * whose same operation returns a string instead.
 */
using System;
using System.ServiceModel;

namespace CMS.Ui.Office.AddIns
{
    public interface IOfficeLibraryBridge
    {
        bool InsertFromLibrary(string filename, string location);
    }

    [ServiceContract(Namespace = "http://www.jalravel.com/LibraryBridgeNamedPipe")]
    public interface IOfficeLibraryBridgeActual
    {
        [OperationContract()]
        String InsertFromLibrary(string filename, string location);
    }

}
