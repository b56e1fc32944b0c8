/*
 * Writes CSV rows to a file opened at construction, overwriting any existing file. Callers write
 * rows with Write and must call Close to flush, after which the writer has no stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CMS.Business.IO
{
    public class CsvWriter
    {
        public string Filename
        {
            get { return filename; }
        }
        private string filename = string.Empty;
        private TextWriter stream = null;

        public CsvWriter(string filename)
        {
            this.filename = filename;
            stream = new StreamWriter(this.filename, false);
        }

        public void Write(List<string> datas, bool quoteAll)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                WriteItem(datas[i],quoteAll);
                // Fields are joined by commas and the last one ends the row with a newline; an
                // empty list writes nothing, not even a line break.
                char endOfLine = (i < datas.Count - 1) ? ',' : '\n';
                stream.Write(endOfLine);
            }
        }

        public void Close()
        {
            stream.Flush();
            stream.Close();
            stream = null;
            filename = string.Empty;
        }

        private void WriteItem(string item, bool quoteAll)
        {
            if (item == null)
            {
                item = string.Empty;
            }
            string s = item.ToString();
            // Fields containing a quote, comma, CR or LF, or all fields when quoteAll is set, are
            // wrapped in quotes with inner quotes doubled, so a "b" c becomes "a ""b"" c".
            if ( quoteAll ||s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
        }
    }
}
