// Stand-in for DevExpress (DevExpress.XtraReports.UI): the report. It keeps its bands, data, page settings
// and calculated fields; CreateDocument builds its pages of text (see ReportDocumentBuilder), which the
// preview shows, Print prints and ExportToPdf writes as a plain PDF. SaveLayout writes the controls' names,
// texts and bindings as XML, and LoadLayout/FromStream put them back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraReports.UI
{
    public class SaveComponentsEventArgs : EventArgs
    {
        /// <summary>The components (such as binding sources) saved with the layout.</summary>
        public IList<IComponent> Components { get; } = new List<IComponent>();
    }

    public class XtraReport : XtraReportBase
    {
        readonly PrintingSystem printingSystem = new PrintingSystem();
        readonly CalculatedFieldCollection calculatedFields = new CalculatedFieldCollection();
        bool documentCreated;

        /// <summary>A report prints as the outermost detail report.</summary>
        public override BandKind BandKind { get { return BandKind.DetailReport; } }

        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public bool Landscape { get; set; }
        /// <summary>The page size in hundredths of an inch.</summary>
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public string Version { get; set; }
        /// <summary>The report's script code (kept; no script is run).</summary>
        public string ScriptsSource { get; set; }
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public FormattingRuleSheet FormattingRuleSheet { get; } = new FormattingRuleSheet();
        public CalculatedFieldCollection CalculatedFields { get { return calculatedFields; } }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public PrintingSystemBase PrintingSystem { get { return printingSystem; } }
        public PageList Pages { get { return printingSystem.Pages; } }

        public void CreateDocument() { CreateDocument(false); }

        /// <summary>Builds the pages from the bands and the current data.</summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            var pages = ReportDocumentBuilder.Build(this);
            printingSystem.Landscape = Landscape;
            printingSystem.Pages.Clear();
            printingSystem.Pages.AddRange(pages);
            documentCreated = true;
        }

        void EnsureDocument() { if (!documentCreated) CreateDocument(); }

        public void ExportToPdf(string path) { EnsureDocument(); printingSystem.ExportToPdf(path); }
        public void ExportToPdf(string path, PdfExportOptions options) { ExportToPdf(path); }
        public void ExportToPdf(Stream stream) { EnsureDocument(); printingSystem.ExportToPdf(stream); }

        /// <summary>Prints the document on the named printer (the default one when empty).</summary>
        public void Print(string printerName) { EnsureDocument(); printingSystem.Print(printerName); }

        public void ShowPreviewDialog()
        {
            EnsureDocument();
            using (var form = PreviewForm()) form.ShowDialog();
        }

        Form PreviewForm()
        {
            var form = new XtraForm { Text = Name ?? GetType().Name, Width = 800, Height = 600, StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(new PrintControl { Dock = DockStyle.Fill, PrintingSystem = printingSystem });
            return form;
        }

        /// <summary>Called while the layout is saved, to add components saved with it.</summary>
        protected virtual void OnSaveComponents(SaveComponentsEventArgs e) { }

        /// <summary>Writes the layout: the report's type and, for each named control, its text and bindings.</summary>
        public void SaveLayout(Stream stream)
        {
            OnSaveComponents(new SaveComponentsEventArgs());
            var root = new XElement("XtraReportsLayout", new XAttribute("Type", GetType().AssemblyQualifiedName), new XAttribute("Landscape", Landscape));
            foreach (var control in AllControls().Where(c => !string.IsNullOrEmpty(c.Name)))
            {
                var element = new XElement("Control", new XAttribute("Name", control.Name), new XAttribute("Text", control.Text), new XAttribute("Visible", control.Visible));
                foreach (var binding in control.DataBindings)
                    element.Add(new XElement("Binding", new XAttribute("Property", binding.PropertyName), new XAttribute("DataMember", binding.DataMember),
                        new XAttribute("FormatString", binding.FormatString ?? string.Empty)));
                root.Add(element);
            }
            root.Save(stream);
        }

        /// <summary>Applies a saved layout to the controls of this report with the same names.</summary>
        public void LoadLayout(Stream stream)
        {
            var root = XElement.Load(stream);
            Landscape = (bool?)root.Attribute("Landscape") ?? Landscape;
            var controls = AllControls().Where(c => !string.IsNullOrEmpty(c.Name)).GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var element in root.Elements("Control"))
            {
                XRControl control;
                if (!controls.TryGetValue((string)element.Attribute("Name"), out control)) continue;
                control.Text = (string)element.Attribute("Text");
                control.Visible = (bool?)element.Attribute("Visible") ?? true;
                control.DataBindings.Clear();
                foreach (var binding in element.Elements("Binding"))
                    control.DataBindings.Add(new XRBinding((string)binding.Attribute("Property"), null, (string)binding.Attribute("DataMember"), (string)binding.Attribute("FormatString")));
            }
            documentCreated = false;
        }

        /// <summary>Creates a report of the saved type (a plain report where the type is not found) and loads the layout into it.</summary>
        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            var type = Type.GetType((string)XElement.Load(buffer).Attribute("Type") ?? string.Empty, false);
            var report = type != null && typeof(XtraReport).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                ? (XtraReport)Activator.CreateInstance(type) : new XtraReport();
            buffer.Position = 0;
            report.LoadLayout(buffer);
            return report;
        }

        /// <summary>The control with this name among the report's bands, their controls, table rows and cells.</summary>
        public XRControl FindControl(string name, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return AllControls().FirstOrDefault(c => string.Equals(c.Name, name, comparison));
        }

        IEnumerable<XRControl> AllControls()
        {
            var pending = new Stack<XRControl>(new XRControl[] { this });
            while (pending.Count > 0)
            {
                var control = pending.Pop();
                yield return control;
                var owner = control as XtraReportBase;
                if (owner != null) foreach (var band in owner.Bands.Reverse()) pending.Push(band);
                foreach (var child in control.Controls.Reverse()) pending.Push(child);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) printingSystem.Dispose();
            base.Dispose(disposing);
        }
    }
}
