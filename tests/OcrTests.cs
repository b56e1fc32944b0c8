using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BribeDor;
using Xunit;

namespace Program.Tests
{
    // 100: the OCR component, run here without registration (no key, and the hidden texts are not shipped).
    public class OcrTests
    {
        static Bitmap Page()
        {
            // Two glyphs side by side and one further right on the first line, one glyph on a line below.
            var bitmap = new Bitmap(200, 100);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 10, 10, 8, 14);
                g.FillRectangle(Brushes.Black, 22, 10, 8, 14);
                g.FillRectangle(Brushes.Black, 70, 10, 8, 14);
                g.FillRectangle(Brushes.Black, 10, 60, 8, 14);
            }
            return bitmap;
        }

        [Fact]
        public void BitmapBecomesBitVectorByBrightnessAndABrightnessAboveOneIsRefused()
        {
            var bitmap = new Bitmap(4, 1);
            bitmap.SetPixel(0, 0, Color.Black);
            bitmap.SetPixel(1, 0, Color.FromArgb(60, 60, 60));
            bitmap.SetPixel(2, 0, Color.FromArgb(220, 220, 220));
            bitmap.SetPixel(3, 0, Color.White);

            var vector = new Vector(bitmap, 0.5, 0, Color.Black);

            Assert.True(vector.GetIndexPixel(0, 0));
            Assert.True(vector.GetIndexPixel(1, 0));
            Assert.False(vector.GetIndexPixel(2, 0));
            Assert.False(vector.GetIndexPixel(3, 0));
            Assert.Throws<BribeDor.Errors.OCR_BitmapException>(() => new Vector(bitmap, 7, 0, Color.Black));
        }

        [Fact]
        public void AnalyzeSegmentsADrawnPageIntoSectionsAndCharacters()
        {
            var ocr = new OCR();
            ocr.OCRType = OCRType.Text;
            ocr.ProcessOptions = ProcessType.Analyze;

            ocr.Zone = ZoneType.Section;
            ocr.BitmapImage = Page();
            ocr.Process();
            var sections = new ListView();
            ocr.SetListViewZones(sections, ZoneType.Section);
            // Glyphs 4 px apart share a section; the far one and the one below stand alone.
            Assert.Equal(3, sections.Items.Count);
            Assert.Equal(new[] { "10", "10", "29", "23" }, Bounds(sections.Items[0]));

            ocr.Zone = ZoneType.Column;
            ocr.BitmapImage = Page();
            ocr.Process();
            var characters = new ListView();
            ocr.SetListViewZones(characters, ZoneType.Column);
            Assert.Equal(4, characters.Items.Count);
            Assert.Contains(characters.Items.Cast<ListViewItem>(), item => Bounds(item)[1] == "60");
        }

        static string[] Bounds(ListViewItem pItem)
        {
            return new[] { pItem.SubItems[2].Text, pItem.SubItems[3].Text, pItem.SubItems[4].Text, pItem.SubItems[5].Text };
        }

        [Fact]
        public void ASelectionDraggedUpAndLeftKeepsItsBounds()
        {
            var ocr = new OCR();
            ocr.LoadPictureBox(Page());
            var picture = ocr.PictureBox;

            picture.MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, 50, 40, 0));
            picture.MouseMove(null, new MouseEventArgs(MouseButtons.Left, 0, 10, 10, 0));
            picture.MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));

            Assert.Equal(new[] { 10, 10, 40, 30 }, new[] { picture.X, picture.Y, picture.Width, picture.Height });
        }

        [Fact]
        public void UnregisteredUseGetsPlaceholdersAndAHostFailingVerificationGetsNoResults()
        {
            var ocr = new OCR();
            ocr.BitmapImage = Page();

            var sample = ocr.SetSampleColor(0, 0, 50, 50);
            Assert.Equal(new Size(1, 1), sample.Size);

            // An ordinary visible form with today's code is not the host the component verifies.
            using (var form = new Form())
            {
                form.Show();
                ocr.OrderID = "666";
                Assert.Throws<BribeDor.Errors.OCR_LoadException>(() => ocr.Chez(form, DateTime.Now.Day * DateTime.Now.Month));
            }
            ocr.OCRType = OCRType.Text;
            ocr.ProcessOptions = ProcessType.Analyze;
            ocr.Zone = ZoneType.Section;
            ocr.Process();
            ocr.ProcessOptions = ProcessType.Process;
            Assert.Equal(ocr.DemoMessage, ocr.Text);
        }

        [Theory]
        [InlineData("10100011010100111010111101111010001001011001101010100001010000101000010111010010000101100110101", 1, "4006381333931")]
        [InlineData("10100011010110011001101101111010100011011100101010101000010001001001000111010011100101110010101", 2, "5012345678900")]
        public void AnEan13RowDecodesToItsDigitsWithTheLeadingOneFromTheLeftParities(string pModules, int pModuleWidth, string pDigits)
        {
            // A space, then the bars and spaces of the symbol, each as wide as its run of modules.
            var row = new RowStatisticBar();
            row.Items.Add(new RowStatisticBar.Item { TrueWidth = 10 });
            foreach (Match run in Regex.Matches(pModules, "1+|0+"))
            {
                row.Items.Add(new RowStatisticBar.Item { Black = run.Value[0] == '1', TrueWidth = run.Length * pModuleWidth });
            }
            row.BarCount = 30;
            AutoScaleImage registration = null;
            Segment segment = null;
            var barcode = new Barcode(ref registration, ref segment, 0) { BarcodeType = BarcodeTypes.EAN_13, Checksum = true, DisplayChecksum = true };

            Assert.True(barcode.ProcessOneBarcode(row), row.StatusMessage);
            Assert.Equal(pDigits, row.BarcodeValue);
        }
    }
}
