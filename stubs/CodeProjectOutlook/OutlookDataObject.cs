// Stand-in for CodeProjectOutlook.Windows.Forms.OutlookDataObject (outside code, no package served):
// wraps the data of a drag from Outlook and reads the file names out of its file group descriptor.
// The original reaches every attachment's contents through COM; here FileContents gives what the
// drag's own data object holds for that format.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CodeProjectOutlook.Windows.Forms
{
    public class OutlookDataObject
    {
        // FILEDESCRIPTOR: 76 bytes of flags, sizes and times, then the file name (260 characters).
        private const int NameOffset = 76;
        private const int NameLength = 260;

        private readonly IDataObject data;

        public OutlookDataObject(IDataObject data)
        {
            this.data = data;
        }

        public bool GetDataPresent(string format)
        {
            return data.GetDataPresent(format);
        }

        public object GetData(string format)
        {
            if (format == "FileGroupDescriptor" || format == "FileGroupDescriptorW")
            {
                var stream = data.GetData(format) as MemoryStream;
                return stream == null ? null : FileNames(stream.ToArray(), format.EndsWith("W"));
            }
            if (format == "FileContents")
            {
                var stream = data.GetData(format) as MemoryStream;
                return stream == null ? null : new[] { stream };
            }
            return data.GetData(format);
        }

        private static string[] FileNames(byte[] descriptor, bool unicode)
        {
            int count = BitConverter.ToInt32(descriptor, 0);
            int charSize = unicode ? 2 : 1;
            int size = NameOffset + NameLength * charSize;
            var names = new string[count];
            for (int i = 0; i < count; i++)
            {
                int start = 4 + i * size + NameOffset;
                var name = unicode
                    ? Encoding.Unicode.GetString(descriptor, start, NameLength * 2)
                    : Encoding.Default.GetString(descriptor, start, NameLength);
                names[i] = name.Substring(0, Math.Max(0, name.IndexOf('\0') < 0 ? name.Length : name.IndexOf('\0')));
            }
            return names;
        }
    }
}
