/*
 * Declares a consumer that takes a file from a listened directory together with barcode strings,
 * ranked by priority and optionally exclusive.
 */
using System.Collections.Generic;

namespace CMS.Business.Doc.DataManagement
{
    public interface IFileSystemBarcodeListenerConsumer
    {
        int Priority { get; }

        bool Exclusive { get; }

        bool Consume(string filename, string listenDirectory, List<string> barcodeData);
    }
}
