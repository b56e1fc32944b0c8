using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ThreadState = System.Threading.ThreadState;

namespace CMS.Ui.DragAndDrop
{
    public class AsposeFileDragEventArgsUtility
    {
        /// <summary>
        /// Returns a new list on every call, never null; it is empty when no usable file is found.
        /// The workaround flag skips the Outlook descriptor formats and allows a fallback to the
        /// application's document drag handlers.
        /// </summary>
        public static List<string> FileNames(DragEventArgs args, bool useOutlookWorkaround = false)
        {
            var result = new List<string>();

            if (!useOutlookWorkaround && args.Data.GetDataPresent("FileGroupDescriptorW"))
            {
                // Outlook 2010
                var outlookDataObject = new CodeProjectOutlook.Windows.Forms.OutlookDataObject(args.Data);
                // When GetData does not return a string array, the "as" cast gives null and the
                // List constructor throws ArgumentNullException.
                result = new List<string>(outlookDataObject.GetData("FileGroupDescriptorW") as string[]);
            }
            else if (!useOutlookWorkaround && args.Data.GetDataPresent("FileGroupDescriptor"))
            {
                // Outlook 2003
                var outlookDataObject = new CodeProjectOutlook.Windows.Forms.OutlookDataObject(args.Data);
                result = new List<string>(outlookDataObject.GetData("FileGroupDescriptor") as string[]);
            }
            else if (args.Data.GetDataPresent(typeof(string)))
            {
                // single file
                var item = (string) args.Data.GetData(typeof(string));

                if (!string.IsNullOrEmpty(item))
                {
                    // Only "file:" URIs are accepted, and the prefix check ignores case. Any other
                    // dropped text, such as a web address, adds nothing.
                    if (item.StartsWith("file:", StringComparison.CurrentCultureIgnoreCase))
                    {
                        var uri = new Uri(item);
                        // A URI whose local path does not exist on disk is ignored rather than
                        // reported.
                        if (File.Exists(uri.LocalPath))
                        {
                            result.Add(uri.LocalPath);
                        }
                    }
                }
            }
            else
            {
                // multiple files
                var fileNames = args.Data.GetData(DataFormats.FileDrop) as string[];
                if (fileNames != null && fileNames.Length > 0)
                {
                    // The result is copied into a fresh list because the dropped array is not
                    // treated as modifiable.
                    result = new List<string>(fileNames); // aspose requires a modifiable collection
                }
            }

            // resort to payload workaround if no file was dragged and the outlook true-file workaround is in use
            // -- an unfortunate consequence of this is that the drag, while identical, will be handled by the
            // -- document dragging handlers in the application instead of by this object
            if (useOutlookWorkaround && !result.Any())
            {
                // The fallback runs only when the workaround is on and every earlier branch found
                // nothing. A string drop that was rejected above also reaches it.
                var list = DragAndDropUiController.Instance.GetDragDropDocuments(args, false);
                foreach (var item in list)
                {
                    result.Add(item.FilePath);
                }
            }

            return result;
        }
    }
}
