// Stand-in for Aspose.BarCode and Aspose.BarCodeRecognition (paid libraries, not used here).
// Drawing and reading barcodes are engines that are not rebuilt: the builder keeps what the code
// sets and saves a plain image with the code text written on it; the reader finds no barcode.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Aspose.BarCode
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        public void SetLicense(string licenseName) { }
        public void SetLicense(System.IO.Stream stream) { }
    }

    public enum Symbology { Code128, Code39Standard, Code39Extended, EAN13, QR, DataMatrix, Pdf417 }

    public class Caption
    {
        public string Text { get; set; }
    }

    public class BarCodeBuilder
    {
        public Symbology SymbologyType { get; set; }
        public string CodeText { get; set; }
        public Caption CaptionAbove { get; } = new Caption();
        public Caption CaptionBelow { get; } = new Caption();

        /// <summary>Saves a plain image holding the captions and the code text, not the bars.</summary>
        public void Save(string filename, ImageFormat format)
        {
            using (var bitmap = new Bitmap(300, 90))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(CaptionAbove.Text ?? string.Empty, font, Brushes.Black, 4, 4);
                graphics.DrawString(CodeText ?? string.Empty, font, Brushes.Black, 4, 34);
                graphics.DrawString(CaptionBelow.Text ?? string.Empty, font, Brushes.Black, 4, 64);
                bitmap.Save(filename, format);
            }
        }
    }
}

namespace Aspose.BarCodeRecognition
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        public void SetLicense(string licenseName) { }
        public void SetLicense(System.IO.Stream stream) { }
    }

    [Flags]
    public enum BarCodeReadType : long
    {
        Code128 = 1,
        Code128_A = 2,
        Code128_B = 4,
        Code128_C = 8,
        Code39Standard = 16,
        Code39Extended = 32,
        EAN13 = 64,
        QR = 128,
        DataMatrix = 256,
        Pdf417 = 512,
        AllSupportedTypes = 1023
    }

    /// <summary>Barcode reading is an engine that is not rebuilt: no barcode is ever found.</summary>
    public class BarCodeReader
    {
        public BarCodeReader(string filename) : this(filename, BarCodeReadType.AllSupportedTypes) { }

        public BarCodeReader(string filename, BarCodeReadType readType)
        {
            Filename = filename;
            ReadType = readType;
        }

        public string Filename { get; }
        public BarCodeReadType ReadType { get; }

        public bool Read() { return false; }

        public string GetCodeText() { return null; }

        public void Close() { }
    }
}
