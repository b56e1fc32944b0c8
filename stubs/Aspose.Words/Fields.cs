// Stand-in for Aspose.Words (a paid library, not used here): form fields, mail merge into the merge
// fields of the tree, custom document properties and the layout options the parts set.
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.MailMerging;

namespace Aspose.Words.Fields
{
    public enum TextFormFieldType { Regular, Number, Date, CurrentDate, CurrentTime, Calculated }

    /// <summary>A legacy form field: a check box, text input or drop-down with its current result.</summary>
    public class FormField : Inline
    {
        public FormField(DocumentBase doc, FieldType type) : base(doc) { Type = type; }

        public override NodeType NodeType { get { return NodeType.FormField; } }

        public FieldType Type { get; }
        public string Name { get; set; }
        public string HelpText { get; set; }
        public string StatusText { get; set; }
        public bool Checked { get; set; }
        public string Result { get; set; } = string.Empty;
        public TextFormFieldType TextInputType { get; set; }
        public string TextInputFormat { get; set; }
        public int MaxLength { get; set; }

        /// <summary>Sets the result, numbers and dates in the field's format.</summary>
        public void SetTextInputValue(object newValue)
        {
            if (newValue is IFormattable formattable && !string.IsNullOrEmpty(TextInputFormat))
            {
                try { Result = formattable.ToString(TextInputFormat, null); return; }
                catch (FormatException) { }
            }
            Result = Convert.ToString(newValue);
        }

        public override string GetText() { return Type == FieldType.FieldFormCheckBox ? (Checked ? "\u2612" : "\u2610") : Result ?? string.Empty; }

        public override VisitorAction Accept(DocumentVisitor visitor) { return VisitorAction.Continue; }
    }
}

namespace Aspose.Words.MailMerging
{
    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);
        void ImageFieldMerging(ImageFieldMergingArgs args);
    }

    public class FieldMergingArgs
    {
        internal FieldMergingArgs(Document document, string fieldName, object fieldValue)
        {
            Document = document;
            FieldName = fieldName;
            DocumentFieldName = fieldName;
            FieldValue = fieldValue;
        }

        public Document Document { get; }
        public string FieldName { get; }
        public string DocumentFieldName { get; }
        public object FieldValue { get; }
        public string Text { get; set; }
    }

    public class ImageFieldMergingArgs : FieldMergingArgs
    {
        internal ImageFieldMergingArgs(Document document, string fieldName, object fieldValue) : base(document, fieldName, fieldValue) { }
        public string ImageFileName { get; set; }
    }
}

namespace Aspose.Words
{
    /// <summary>A merge field of the tree: its start, end and the name in its code.</summary>
    internal class MergeFieldNodes
    {
        public FieldStart Start;
        public Fields.FieldEnd End;
        public string Name;

        public IEnumerable<Node> Nodes()
        {
            var list = new List<Node>();
            for (Node node = Start; node != null; node = node.NextSibling)
            {
                list.Add(node);
                if (node == End) break;
            }
            return list;
        }
    }

    /// <summary>Fills the merge fields of a document with values, field by field.</summary>
    public class MailMerge
    {
        private readonly Document document;

        internal MailMerge(Document document) { this.document = document; }

        public IFieldMergingCallback FieldMergingCallback { get; set; }

        internal static List<MergeFieldNodes> MergeFields(Document document)
        {
            var result = new List<MergeFieldNodes>();
            foreach (var start in document.GetChildNodes(NodeType.FieldStart, true).OfType<FieldStart>().Where(f => f.FieldType == FieldType.FieldMergeField))
            {
                var end = start.ParentNode.Children.Skip(start.ParentNode.Children.IndexOf(start)).OfType<Fields.FieldEnd>().FirstOrDefault();
                var code = start.NextSibling as Run;
                var words = (code?.Text ?? string.Empty).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (end != null && words.Length > 1)
                    result.Add(new MergeFieldNodes { Start = start, End = end, Name = words[1].Trim('"') });
            }
            return result;
        }

        public string[] GetFieldNames() { return MergeFields(document).Select(f => f.Name).ToArray(); }

        /// <summary>Replaces each merge field named in fieldNames by its value's text, or by what the callback sets.</summary>
        public void Execute(string[] fieldNames, object[] values)
        {
            foreach (var field in MergeFields(document))
            {
                int index = Array.FindIndex(fieldNames, n => string.Equals(n, field.Name, StringComparison.OrdinalIgnoreCase));
                if (index < 0) continue;
                var args = new FieldMergingArgs(document, field.Name, values[index]) { Text = Convert.ToString(values[index]) };
                FieldMergingCallback?.FieldMerging(args);
                if (field.Start.ParentNode == null) continue;
                var run = new Run(document, args.Text ?? string.Empty);
                field.Start.ParentNode.InsertBefore(run, field.Start);
                foreach (var node in field.Nodes()) node.Remove();
            }
        }
    }

    /// <summary>Named values kept with the document.</summary>
    public class CustomDocumentProperties
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string name) { return values.ContainsKey(name); }
        public void Remove(string name) { values.Remove(name); }
        public void Add(string name, object value) { values[name] = value; }
        public object this[string name] { get { object value; return values.TryGetValue(name, out value) ? value : null; } }
        public int Count { get { return values.Count; } }
        internal IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
    }

    public partial class Document
    {
        private MailMerge mailMerge;

        public MailMerge MailMerge { get { return mailMerge ?? (mailMerge = new MailMerge(this)); } }

        public CustomDocumentProperties CustomDocumentProperties { get; } = new CustomDocumentProperties();

        public Layout.LayoutOptions LayoutOptions { get; } = new Layout.LayoutOptions();
    }
}

namespace Aspose.Words.Layout
{
    /// <summary>How a layout engine would show revisions; layout is not rebuilt, the options are kept.</summary>
    public class LayoutOptions
    {
        public Saving.RevisionOptions RevisionOptions { get; } = new Saving.RevisionOptions();
        public bool ShowHiddenText { get; set; }
    }
}

namespace Aspose.Words.Fonts
{
    /// <summary>Where fonts are looked up; kept for a layout engine that is not rebuilt.</summary>
    public class FontSettings
    {
        public static FontSettings DefaultInstance { get; } = new FontSettings();
        public void SetFontsFolder(string fontFolder, bool recursive) { }
    }
}
