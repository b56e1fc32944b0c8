/*
 * Applies the Aspose product licences once per application domain from .lic files in the directory
 * of the executing assembly. The work happens in the static constructor, and the empty SetLicences
 * exists to be called: its first call, or any first use of the class, triggers the constructor.
 * Cells, Words, Email and Pdf each read their own file, while BarCode, BarCodeRecognition and
 * Network all use the Total file. An exception from any SetLicense call fails the type initializer
 * and leaves the class unusable.
 */
using System.IO;
using System.Reflection;
using Aspose.BarCode;
using Aspose.BarCodeRecognition;
using Aspose.Cells;
using Aspose.Email;
using Aspose.Network;
using Aspose.Pdf;
using Aspose.Words;

namespace CMS.Business.Util
{
    public class AsposeLicenceHelper
    {
        static AsposeLicenceHelper()
        {
            Total = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\Aspose.Total.lic";
            Cells = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\Aspose.Cells.lic";
            Words = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\Aspose.Words.NET.lic";
            Email = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\Aspose.Email.lic";
            Pdf = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\Aspose.Pdf.lic";

            var cellsL = new Aspose.Cells.License();
            cellsL.SetLicense(Cells);

            var wordsL = new Aspose.Words.License();
            wordsL.SetLicense(Words);

            var totalL = new Aspose.BarCode.License();
            totalL.SetLicense(Total);

            var recoL = new Aspose.BarCodeRecognition.License();
            recoL.SetLicense(Total);

            var emailL = new Aspose.Email.License();
            emailL.SetLicense(Email);

            var pdfL = new Aspose.Pdf.License();
            pdfL.SetLicense(Pdf);

            var network = new Aspose.Network.License();
            network.SetLicense(Total);
        }


        public static string Cells { get; private set; }
        public static string Words { get; private set; }
        public static string Total { get; private set; }
        public static string Email { get; private set; }
        public static string Pdf { get; private set; }

        public static void SetLicences()
        {
        }
    }
}
