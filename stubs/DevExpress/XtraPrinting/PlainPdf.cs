// Stand-in for DevExpress (DevExpress.XtraPrinting): writes a document's pages as a plain PDF, one PDF
// page a document page, its lines in the standard Helvetica font (no layout, images or drawing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DevExpress.XtraPrinting
{
    internal static class PlainPdf
    {
        const float FontSize = 9f, Leading = 11f, Margin = 36f;

        public static void Write(Stream stream, PageList pages, bool landscape)
        {
            // Every page gets this fixed size in this stub, not the paper size of the document as
            // in DevExpress export.
            float width = landscape ? 842 : 595, height = landscape ? 595 : 842;
            var objects = new List<string>();
            var pageList = new List<Page>(pages);
            if (pageList.Count == 0) pageList.Add(new Page());

            // 1 catalog, 2 page tree, 3 font, then a page object and its content stream for each page.
            var kids = new StringBuilder();
            for (int i = 0; i < pageList.Count; i++) kids.AppendFormat("{0} 0 R ", 4 + 2 * i);
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids.ToString().Trim(), pageList.Count));
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (var page in pageList)
            {
                int pageObject = objects.Count + 1;
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    width, height, pageObject + 1));
                string content = Content(page, height);
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content));
            }

            var output = new MemoryStream();
            var offsets = new List<long>();
            WriteAscii(output, "%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(output.Length);
                WriteAscii(output, string.Format("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]));
            }
            long xref = output.Length;
            var table = new StringBuilder();
            table.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (long offset in offsets) table.AppendFormat("{0:D10} 00000 n \n", offset);
            table.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
            WriteAscii(output, table.ToString());
            output.WriteTo(stream);
        }

        static string Content(Page page, float height)
        {
            var text = new StringBuilder();
            text.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0} Tf {1} TL {2} {3} Td", FontSize, Leading, Margin, height - Margin);
            foreach (var line in page.Lines) text.Append(" T* (").Append(Escape(line)).Append(") Tj");
            text.Append(" ET");
            return text.ToString();
        }

        /// <summary>A PDF string literal: one byte a character (Latin-1, others as '?'), with \ ( ) escaped.</summary>
        static string Escape(string line)
        {
            var escaped = new StringBuilder();
            foreach (char c in line ?? string.Empty)
            {
                // Characters beyond one byte become '?' in this stub, while DevExpress PDF export
                // embeds fonts and keeps them.
                char b = c > 255 || c < 32 ? (c == '\t' ? ' ' : '?') : c;
                if (b == '\\' || b == '(' || b == ')') escaped.Append('\\');
                escaped.Append(b);
            }
            return escaped.ToString();
        }

        static void WriteAscii(Stream stream, string text)
        {
            // Latin-1: one byte a character, so string lengths are byte lengths.
            var bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++) bytes[i] = (byte)text[i];
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
