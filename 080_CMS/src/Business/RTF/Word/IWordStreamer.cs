using System.IO;

using CMS.Business.Exceptions;
using System.Linq;

namespace CMS.Business.RTF.Word
{
    /// <summary>
    /// Interface for the simple word renders for encoding scalable graphic data structures.
    /// </summary>
    internal interface IWordStreamer
    {
        /// <summary>
        /// Writes a block of bytes to this stream using data from a buffer.
        /// </summary>
        /// <param name="ms">The stream the output is written to.</param>
        void RenderToStream(Stream ms);
    }
}
