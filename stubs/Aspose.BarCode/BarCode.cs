// Stand-in for Aspose.BarCode and Aspose.BarCodeRecognition (paid libraries, not used here).
// Drawing and reading the bars hand on to the served package ZXing.Net; the builder writes its
// captions above and below the bars.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using ZXing;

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

        /// <summary>Saves the code's bars (ZXing.Net) between the captions.</summary>
        public void Save(string filename, ImageFormat format)
        {
            BarcodeWriter writer = new BarcodeWriter { Format = ToFormat(SymbologyType) };
            writer.Options.Width = 300;
            writer.Options.Height = 90;
            using (Bitmap bars = writer.Write(CodeText ?? string.Empty))
            using (var bitmap = new Bitmap(bars.Width, bars.Height + 40))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(CaptionAbove.Text ?? string.Empty, font, Brushes.Black, 4, 2);
                graphics.DrawImage(bars, 0, 20, bars.Width, bars.Height);
                graphics.DrawString(CaptionBelow.Text ?? string.Empty, font, Brushes.Black, 4, bars.Height + 22);
                bitmap.Save(filename, format);
            }
        }

        private static BarcodeFormat ToFormat(Symbology symbology)
        {
            switch (symbology)
            {
                case Symbology.Code39Standard:
                case Symbology.Code39Extended: return BarcodeFormat.CODE_39;
                case Symbology.EAN13: return BarcodeFormat.EAN_13;
                case Symbology.QR: return BarcodeFormat.QR_CODE;
                case Symbology.DataMatrix: return BarcodeFormat.DATA_MATRIX;
                case Symbology.Pdf417: return BarcodeFormat.PDF_417;
                default: return BarcodeFormat.CODE_128;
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

    /// <summary>Finds the barcodes of the read types on an image file (ZXing.Net); each Read moves to the next.</summary>
    public class BarCodeReader
    {
        private Result[] found;
        private int index = -1;

        public BarCodeReader(string filename) : this(filename, BarCodeReadType.AllSupportedTypes) { }

        public BarCodeReader(string filename, BarCodeReadType readType)
        {
            Filename = filename;
            ReadType = readType;
        }

        public string Filename { get; }
        public BarCodeReadType ReadType { get; }

        public bool Read()
        {
            if (found == null)
            {
                BarcodeReader reader = new BarcodeReader();
                reader.Options.TryHarder = true;
                reader.Options.PossibleFormats = Formats(ReadType);
                using (Bitmap image = new Bitmap(Filename))
                {
                    found = reader.DecodeMultiple(image) ?? new Result[0];
                }
            }
            index++;
            return index < found.Length;
        }

        public string GetCodeText() { return index >= 0 && index < found.Length ? found[index].Text : null; }

        public void Close() { }

        private static List<BarcodeFormat> Formats(BarCodeReadType readType)
        {
            List<BarcodeFormat> formats = new List<BarcodeFormat>();
            if ((readType & (BarCodeReadType.Code128 | BarCodeReadType.Code128_A | BarCodeReadType.Code128_B | BarCodeReadType.Code128_C)) != 0) formats.Add(BarcodeFormat.CODE_128);
            if ((readType & (BarCodeReadType.Code39Standard | BarCodeReadType.Code39Extended)) != 0) formats.Add(BarcodeFormat.CODE_39);
            if ((readType & BarCodeReadType.EAN13) != 0) formats.Add(BarcodeFormat.EAN_13);
            if ((readType & BarCodeReadType.QR) != 0) formats.Add(BarcodeFormat.QR_CODE);
            if ((readType & BarCodeReadType.DataMatrix) != 0) formats.Add(BarcodeFormat.DATA_MATRIX);
            if ((readType & BarCodeReadType.Pdf417) != 0) formats.Add(BarcodeFormat.PDF_417);
            return formats;
        }
    }
}
