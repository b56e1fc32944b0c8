// Stand-in for Aspose.Words (a paid library, not used here): the document tree the parts walk and
// change (sections, bodies, headers and footers, paragraphs, runs, tables, fields, bookmarks,
// shapes), with its text and formatting. Files are read and written by NPOI (see Document.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Lists;
using Aspose.Words.Markup;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        /// <summary>
        /// Aspose.Words reads and checks the licence and throws when the file or stream cannot be
        /// used, while both overloads here ignore their argument.
        /// </summary>
        public void SetLicense(string licenseName) { }
        public void SetLicense(System.IO.Stream stream) { }
    }

    public enum NodeType
    {
        Any, Document, Section, Body, HeaderFooter, Table, Row, Cell, Paragraph, Run, FieldStart,
        FieldSeparator, FieldEnd, BookmarkStart, BookmarkEnd, Shape, SmartTag, FormField, Comment
    }

    public enum VisitorAction { Continue, SkipThisNode, Stop }

    /// <summary>The control characters that stand for structure in a node's text.</summary>
    public static class ControlChar
    {
        public const string Cr = "\r";
        public const string Lf = "\n";
        public const string CrLf = "\r\n";
        public const string Tab = "\t";
        public const string LineBreak = "\v";
        public const string PageBreak = "\f";
        public const string SectionBreak = "\f";
        public const string Cell = "\a";
        public const char ParagraphBreakChar = '\r';
        public const char PageBreakChar = '\f';
        public const char CellChar = '\a';
    }

    public abstract class Node
    {
        protected Node(DocumentBase doc) { Document = doc; }

        public DocumentBase Document { get; internal set; }

        public abstract NodeType NodeType { get; }

        public CompositeNode ParentNode { get; internal set; }

        public virtual bool IsComposite { get { return false; } }

        public virtual bool HasChildNodes { get { return false; } }

        /// <summary>The node after this one in document order, within the given root; null past its end.</summary>
        public Node NextPreOrder(Node rootNode)
        {
            if (this is CompositeNode composite && composite.FirstChild != null) return composite.FirstChild;
            for (var node = this; node != null && node != rootNode; node = node.ParentNode)
                if (node.NextSibling != null) return node.NextSibling;
            return null;
        }

        public Node PreviousPreOrder(Node rootNode)
        {
            if (this == rootNode) return null;
            var previous = PreviousSibling;
            if (previous == null) return ParentNode;
            while (previous is CompositeNode composite && composite.LastChild != null) previous = composite.LastChild;
            return previous;
        }

        public Node NextSibling
        {
            get
            {
                if (ParentNode == null) return null;
                var list = ParentNode.Children;
                int i = list.IndexOf(this);
                return i >= 0 && i + 1 < list.Count ? list[i + 1] : null;
            }
        }

        public Node PreviousSibling
        {
            get
            {
                if (ParentNode == null) return null;
                var list = ParentNode.Children;
                int i = list.IndexOf(this);
                return i > 0 ? list[i - 1] : null;
            }
        }

        public Range Range { get { return new Range(this); } }

        /// <summary>The node's text, with "\r" ending each paragraph and "\a" each table cell.</summary>
        public virtual string GetText() { return string.Empty; }

        /// <summary>
        /// The format is ignored and the raw text with its control characters comes back, while
        /// Aspose.Words renders the node in the requested format, such as plain text or HTML.
        /// </summary>
        public string ToString(SaveFormat format) { return GetText(); }

        public void Remove()
        {
            if (ParentNode != null) ParentNode.RemoveChild(this);
        }

        public Node Clone(bool isCloneChildren)
        {
            var copy = (Node)MemberwiseClone();
            copy.ParentNode = null;
            copy.CloneParts(this, isCloneChildren);
            return copy;
        }

        /// <summary>Gives a fresh copy its own formatting and, when asked, copies of the children.</summary>
        internal virtual void CloneParts(Node source, bool isCloneChildren) { }

        public CompositeNode GetAncestor(Type ancestorType)
        {
            for (var node = ParentNode; node != null; node = node.ParentNode)
                if (ancestorType.IsInstanceOfType(node)) return node;
            return null;
        }

        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            for (var node = ParentNode; node != null; node = node.ParentNode)
                if (node.NodeType == ancestorType) return node;
            return null;
        }

        public abstract VisitorAction Accept(DocumentVisitor visitor);

        internal IEnumerable<Node> SelfAndDescendants()
        {
            yield return this;
            if (this is CompositeNode composite)
                foreach (var child in composite.Children.ToList())
                    foreach (var node in child.SelfAndDescendants())
                        yield return node;
        }
    }

    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        internal List<Node> Children = new List<Node>();

        protected CompositeNode(DocumentBase doc) : base(doc) { }

        public override bool IsComposite { get { return true; } }

        public NodeCollection ChildNodes { get { return new NodeCollection(this, NodeType.Any, false); } }

        public Node FirstChild { get { return Children.Count > 0 ? Children[0] : null; } }

        public Node LastChild { get { return Children.Count > 0 ? Children[Children.Count - 1] : null; } }

        public override bool HasChildNodes { get { return Children.Count > 0; } }

        /// <summary>Nodes by a "//TypeName" path: every descendant of that node type.</summary>
        public NodeList SelectNodes(string xpath)
        {
            // Only the text after the leading slashes is compared with a node type or class name,
            // so a path such as "//Body/Paragraph" or one with a predicate matches nothing;
            // Aspose.Words evaluates real XPath.
            var name = xpath.TrimStart('/');
            return new NodeList(SelfAndDescendants().Skip(1).Where(n => n.NodeType.ToString() == name || n.GetType().Name == name).ToList());
        }

        public Node SelectSingleNode(string xpath) { return SelectNodes(xpath).FirstOrDefault(); }

        public int Count { get { return Children.Count; } }

        public int IndexOf(Node child) { return Children.IndexOf(child); }

        internal override void CloneParts(Node source, bool isCloneChildren)
        {
            Children = new List<Node>();
            if (isCloneChildren)
                foreach (var child in ((CompositeNode)source).Children)
                    AppendChild(child.Clone(true));
        }

        public override string GetText()
        {
            var text = new StringBuilder();
            foreach (var child in Children) text.Append(child.GetText());
            return text.ToString();
        }

        private Node Adopt(Node node)
        {
            if (node.ParentNode != null) node.ParentNode.Children.Remove(node);
            node.ParentNode = this;
            // A node from another document is taken over here by rewriting its Document, while
            // Aspose.Words throws unless the node was first brought in with ImportNode.
            foreach (var inner in node.SelfAndDescendants()) inner.Document = Document ?? inner.Document;
            return node;
        }

        public Node AppendChild(Node newChild)
        {
            Adopt(newChild);
            Children.Add(newChild);
            return newChild;
        }

        public Node PrependChild(Node newChild)
        {
            Adopt(newChild);
            Children.Insert(0, newChild);
            return newChild;
        }

        public Node InsertAfter(Node newChild, Node refChild)
        {
            if (refChild == null) return PrependChild(newChild);
            Adopt(newChild);
            Children.Insert(Children.IndexOf(refChild) + 1, newChild);
            return newChild;
        }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            if (refChild == null) return AppendChild(newChild);
            Adopt(newChild);
            Children.Insert(Children.IndexOf(refChild), newChild);
            return newChild;
        }

        public Node RemoveChild(Node oldChild)
        {
            Children.Remove(oldChild);
            oldChild.ParentNode = null;
            return oldChild;
        }

        public void RemoveAllChildren()
        {
            foreach (var child in Children) child.ParentNode = null;
            Children.Clear();
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep) { return new NodeCollection(this, nodeType, isDeep); }

        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            var nodes = GetChildNodes(nodeType, isDeep);
            return index < nodes.Count ? nodes[index] : null;
        }

        public IEnumerator<Node> GetEnumerator() { return Children.ToList().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Visits the children in order until one asks to stop.</summary>
        internal VisitorAction AcceptChildren(DocumentVisitor visitor)
        {
            foreach (var child in Children.ToList())
                if (child.Accept(visitor) == VisitorAction.Stop) return VisitorAction.Stop;
            return VisitorAction.Continue;
        }

        internal VisitorAction Visit(DocumentVisitor visitor, VisitorAction start, Func<VisitorAction> end)
        {
            if (start == VisitorAction.Stop) return VisitorAction.Stop;
            if (start == VisitorAction.SkipThisNode) return VisitorAction.Continue;
            if (AcceptChildren(visitor) == VisitorAction.Stop) return VisitorAction.Stop;
            return end() == VisitorAction.Stop ? VisitorAction.Stop : VisitorAction.Continue;
        }
    }

    /// <summary>A live list of a node's children (or descendants) of one type.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly CompositeNode container;
        private readonly NodeType nodeType;
        private readonly bool isDeep;
        private readonly Type only;

        internal NodeCollection(CompositeNode container, NodeType nodeType, bool isDeep, Type only = null)
        {
            this.container = container;
            this.nodeType = nodeType;
            this.isDeep = isDeep;
            this.only = only ?? typeof(Node);
        }

        private List<Node> Items
        {
            get
            {
                var nodes = isDeep ? container.SelfAndDescendants().Skip(1) : container.Children;
                return nodes.Where(n => (nodeType == NodeType.Any || n.NodeType == nodeType) && only.IsInstanceOfType(n)).ToList();
            }
        }

        public int Count { get { return Items.Count; } }

        public Node this[int index]
        {
            get
            {
                var items = Items;
                return items[index < 0 ? items.Count + index : index];
            }
        }

        public void Add(Node node) { container.AppendChild(node); }

        public void Insert(int index, Node node)
        {
            var items = Items;
            if (index >= items.Count) container.AppendChild(node);
            else items[index].ParentNode.InsertBefore(node, items[index]);
        }

        public void Remove(Node node) { node.Remove(); }

        public void RemoveAt(int index) { this[index].Remove(); }

        public void Clear()
        {
            foreach (var node in Items) node.Remove();
        }

        public bool Contains(Node node) { return Items.Contains(node); }

        public int IndexOf(Node node) { return Items.IndexOf(node); }

        public Node[] ToArray() { return Items.ToArray(); }

        public IEnumerator<Node> GetEnumerator() { return Items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class NodeList : IEnumerable<Node>
    {
        private readonly List<Node> nodes;
        internal NodeList(List<Node> nodes) { this.nodes = nodes; }
        public int Count { get { return nodes.Count; } }
        public Node this[int index] { get { return nodes[index]; } }
        public Node[] ToArray() { return nodes.ToArray(); }
        public IEnumerator<Node> GetEnumerator() { return nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return nodes.GetEnumerator(); }
    }

    /// <summary>A typed view of a node's children, such as a body's paragraphs or a row's cells.</summary>
    public class NodeCollection<T> : NodeCollection where T : Node
    {
        private readonly CompositeNode container;
        private readonly bool isDeep;

        internal NodeCollection(CompositeNode container, bool isDeep) : base(container, NodeType.Any, isDeep, typeof(T))
        {
            this.container = container;
            this.isDeep = isDeep;
        }

        private List<T> Items
        {
            get { return (isDeep ? container.SelfAndDescendants().Skip(1) : container.Children).OfType<T>().ToList(); }
        }


        public new T this[int index]
        {
            get
            {
                var items = Items;
                return items[index < 0 ? items.Count + index : index];
            }
        }

        public new int Count { get { return Items.Count; } }

        public void Add(T node) { container.AppendChild(node); }

        public void Insert(int index, T node)
        {
            var items = Items;
            if (index >= items.Count) container.AppendChild(node);
            else items[index].ParentNode.InsertBefore(node, items[index]);
        }

        public void Remove(T node) { node.Remove(); }

        public void RemoveAt(int index) { this[index].Remove(); }

        public new void Clear()
        {
            foreach (var node in Items) node.Remove();
        }

        public bool Contains(T node) { return Items.Contains(node); }

        public int IndexOf(T node) { return Items.IndexOf(node); }

        public new T[] ToArray() { return Items.ToArray(); }


    }

    public class SectionCollection : NodeCollection<Section>
    {
        internal SectionCollection(CompositeNode container) : base(container, false) { }
    }

    public class ParagraphCollection : NodeCollection<Paragraph>
    {
        internal ParagraphCollection(CompositeNode container) : base(container, false) { }
    }

    public class RunCollection : NodeCollection<Run>
    {
        internal RunCollection(CompositeNode container) : base(container, false) { }
    }

    public class TableCollection : NodeCollection<Table>
    {
        internal TableCollection(CompositeNode container) : base(container, false) { }
    }

    public class Section : CompositeNode
    {
        public Section(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Section; } }

        public Body Body { get { return Children.OfType<Body>().FirstOrDefault(); } }

        public HeaderFooterCollection HeadersFooters { get { return new HeaderFooterCollection(this); } }

        public PageSetup PageSetup { get; private set; } = new PageSetup();

        internal override void CloneParts(Node source, bool isCloneChildren)
        {
            base.CloneParts(source, isCloneChildren);
            PageSetup = ((Section)source).PageSetup.Copy();
        }

        public void EnsureMinimum()
        {
            if (Body == null) AppendChild(new Body(Document));
            Body.EnsureMinimum();
        }

        public void ClearContent()
        {
            Body?.RemoveAllChildren();
            Body?.EnsureMinimum();
        }

        public void ClearHeadersFooters() { HeadersFooters.Clear(); }

        /// <summary>Appends copies of another section's body content to this section's body.</summary>
        public void AppendContent(Section sourceSection)
        {
            EnsureMinimum();
            foreach (var node in sourceSection.Body.Children)
                Body.AppendChild(Document.ImportNode(node, true));
        }

        public override string GetText() { return base.GetText().TrimEnd('\f') + "\f"; }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitSectionStart(this), () => visitor.VisitSectionEnd(this));
        }
    }

    /// <summary>A body or a header/footer: a run of paragraphs and tables.</summary>
    public abstract class Story : CompositeNode
    {
        protected Story(DocumentBase doc) : base(doc) { }

        public ParagraphCollection Paragraphs { get { return new ParagraphCollection(this); } }

        public TableCollection Tables { get { return new TableCollection(this); } }

        public Paragraph FirstParagraph { get { return Children.OfType<Paragraph>().FirstOrDefault(); } }

        public Paragraph LastParagraph { get { return Children.OfType<Paragraph>().LastOrDefault(); } }

        public Paragraph AppendParagraph(string text)
        {
            var paragraph = new Paragraph(Document);
            if (!string.IsNullOrEmpty(text)) paragraph.AppendChild(new Run(Document, text));
            AppendChild(paragraph);
            return paragraph;
        }

        public void EnsureMinimum()
        {
            if (FirstParagraph == null) AppendChild(new Paragraph(Document));
        }
    }

    public class Body : Story
    {
        public Body(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Body; } }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitBodyStart(this), () => visitor.VisitBodyEnd(this));
        }
    }

    public enum HeaderFooterType { HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst }

    public class HeaderFooter : Story
    {
        public HeaderFooter(DocumentBase doc, HeaderFooterType headerFooterType) : base(doc) { HeaderFooterType = headerFooterType; }

        public override NodeType NodeType { get { return NodeType.HeaderFooter; } }

        public HeaderFooterType HeaderFooterType { get; }

        public bool IsHeader
        {
            get { return HeaderFooterType == HeaderFooterType.HeaderPrimary || HeaderFooterType == HeaderFooterType.HeaderFirst || HeaderFooterType == HeaderFooterType.HeaderEven; }
        }

        /// <summary>Headers and footers are not part of the main text.</summary>
        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitHeaderFooterStart(this), () => visitor.VisitHeaderFooterEnd(this));
        }
    }

    public class HeaderFooterCollection : NodeCollection<HeaderFooter>
    {
        internal HeaderFooterCollection(Section section) : base(section, false) { }

        public HeaderFooter this[HeaderFooterType headerFooterType]
        {
            get { return this.OfType<HeaderFooter>().FirstOrDefault(h => h.HeaderFooterType == headerFooterType); }
        }
    }

    public class Paragraph : CompositeNode
    {
        public Paragraph(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Paragraph; } }

        public ParagraphFormat ParagraphFormat { get; private set; } = new ParagraphFormat();

        public ListFormat ListFormat { get; private set; } = new ListFormat();

        /// <summary>The formatting of the paragraph mark.</summary>
        public Font ParagraphBreakFont { get; private set; } = new Font();

        public RunCollection Runs { get { return new RunCollection(this); } }

        public bool IsListItem { get { return ListFormat.List != null; } }

        public bool IsEndOfSection
        {
            get { return ParentNode is Body body && body.LastParagraph == this; }
        }

        public Section ParentSection { get { return (Section)GetAncestor(typeof(Section)); } }

        internal override void CloneParts(Node source, bool isCloneChildren)
        {
            base.CloneParts(source, isCloneChildren);
            var paragraph = (Paragraph)source;
            ParagraphFormat = paragraph.ParagraphFormat.Copy();
            ListFormat = paragraph.ListFormat.Copy();
            ParagraphBreakFont = paragraph.ParagraphBreakFont.Copy();
        }

        public override string GetText()
        {
            return base.GetText() + (ParentNode is Cell cell && cell.LastParagraph == this ? "\a" : "\r");
        }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitParagraphStart(this), () => visitor.VisitParagraphEnd(this));
        }
    }

    /// <summary>A node that sits inside a paragraph.</summary>
    public abstract class Inline : Node
    {
        protected Inline(DocumentBase doc) : base(doc) { }

        public Font Font { get; private set; } = new Font();

        public Paragraph ParentParagraph { get { return ParentNode as Paragraph ?? (Paragraph)GetAncestor(typeof(Paragraph)); } }

        internal override void CloneParts(Node source, bool isCloneChildren) { Font = ((Inline)source).Font.Copy(); }
    }

    public class Run : Inline
    {
        public Run(DocumentBase doc) : this(doc, string.Empty) { }

        public Run(DocumentBase doc, string text) : base(doc) { Text = text; }

        public override NodeType NodeType { get { return NodeType.Run; } }

        public string Text { get; set; }

        public override string GetText() { return Text ?? string.Empty; }

        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitRun(this); }
    }

    public class BookmarkStart : Node
    {
        public BookmarkStart(DocumentBase doc, string name) : base(doc) { Name = name; }
        public string Name { get; set; }
        public override NodeType NodeType { get { return NodeType.BookmarkStart; } }
        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitBookmarkStart(this); }
    }

    public class BookmarkEnd : Node
    {
        public BookmarkEnd(DocumentBase doc, string name) : base(doc) { Name = name; }
        public string Name { get; set; }
        public override NodeType NodeType { get { return NodeType.BookmarkEnd; } }
        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitBookmarkEnd(this); }
    }

    /// <summary>Walks a document tree; each Visit method says whether to go on.</summary>
    /// <summary>A comment anchored in a paragraph; its paragraphs are its children. No file read here holds one.</summary>
    public class Comment : CompositeNode
    {
        public Comment(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Comment; } }

        /// <summary>
        /// The comment and its paragraphs are never visited here, while Aspose.Words calls
        /// VisitCommentStart and VisitCommentEnd and walks the comment's content.
        /// </summary>
        public override VisitorAction Accept(DocumentVisitor visitor) { return VisitorAction.Continue; }
    }

    public abstract class DocumentVisitor
    {
        public virtual VisitorAction VisitDocumentStart(Document doc) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitDocumentEnd(Document doc) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSectionStart(Section section) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSectionEnd(Section section) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBodyStart(Body body) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBodyEnd(Body body) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitHeaderFooterStart(HeaderFooter headerFooter) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitHeaderFooterEnd(HeaderFooter headerFooter) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitParagraphStart(Paragraph paragraph) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitParagraphEnd(Paragraph paragraph) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitTableStart(Table table) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitTableEnd(Table table) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRowStart(Row row) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRowEnd(Row row) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCellStart(Cell cell) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCellEnd(Cell cell) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRun(Run run) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldStart(FieldStart fieldStart) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldEnd(FieldEnd fieldEnd) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBookmarkStart(BookmarkStart bookmarkStart) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBookmarkEnd(BookmarkEnd bookmarkEnd) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitShapeStart(Shape shape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitShapeEnd(Shape shape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSmartTagStart(SmartTag smartTag) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSmartTagEnd(SmartTag smartTag) { return VisitorAction.Continue; }
    }
}

namespace Aspose.Words.Tables
{
    public class Table : CompositeNode
    {
        public Table(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Table; } }

        public NodeCollection<Row> Rows { get { return new NodeCollection<Row>(this, false); } }

        public Row FirstRow { get { return Children.OfType<Row>().FirstOrDefault(); } }

        public Row LastRow { get { return Children.OfType<Row>().LastOrDefault(); } }

        public void EnsureMinimum()
        {
            if (FirstRow == null) AppendChild(new Row(Document));
            FirstRow.EnsureMinimum();
        }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitTableStart(this), () => visitor.VisitTableEnd(this));
        }
    }

    public class Row : CompositeNode
    {
        public Row(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Row; } }

        public NodeCollection<Cell> Cells { get { return new NodeCollection<Cell>(this, false); } }

        public Cell FirstCell { get { return Children.OfType<Cell>().FirstOrDefault(); } }

        public Cell LastCell { get { return Children.OfType<Cell>().LastOrDefault(); } }

        public Table ParentTable { get { return ParentNode as Table; } }

        /// <summary>
        /// Row has no CloneParts override, so a cloned row shares this RowFormat object with its
        /// source and a change to one shows in both; Aspose.Words gives the clone its own copy.
        /// </summary>
        public RowFormat RowFormat { get; } = new RowFormat();

        public void EnsureMinimum()
        {
            if (FirstCell == null) AppendChild(new Cell(Document));
            FirstCell.EnsureMinimum();
        }

        public override string GetText() { return base.GetText() + "\a"; }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitRowStart(this), () => visitor.VisitRowEnd(this));
        }
    }

    public class Cell : Story
    {
        public Cell(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Cell; } }

        public CellFormat CellFormat { get; private set; } = new CellFormat();

        public Row ParentRow { get { return ParentNode as Row; } }

        internal override void CloneParts(Node source, bool isCloneChildren)
        {
            base.CloneParts(source, isCloneChildren);
            CellFormat = ((Cell)source).CellFormat.Copy();
        }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitCellStart(this), () => visitor.VisitCellEnd(this));
        }
    }

    public enum CellVerticalAlignment { Top, Center, Bottom }

    public enum CellMerge { None, First, Previous }

    public class CellFormat
    {
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public double Width { get; set; }
        public CellMerge HorizontalMerge { get; set; }
        public CellMerge VerticalMerge { get; set; }
        public bool WrapText { get; set; } = true;
        internal CellFormat Copy() { return (CellFormat)MemberwiseClone(); }
    }

    public class RowFormat
    {
        public double Height { get; set; }
        public bool HeadingFormat { get; set; }
        public bool AllowBreakAcrossPages { get; set; } = true;
    }
}

namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        FieldNone, FieldMergeField, FieldHyperlink, FieldRef, FieldFormTextInput, FieldFormCheckBox,
        FieldFormDropDown, FieldDisplayBarcode, FieldTOC, FieldPage, FieldNumPages, FieldDate,
        CheckBox, ComboBox, Text, MultiLineText
    }

    /// <summary>A field character: the start, separator or end of a field.</summary>
    public abstract class FieldChar : Inline
    {
        protected FieldChar(DocumentBase doc, FieldType fieldType) : base(doc) { FieldType = fieldType; }

        public FieldType FieldType { get; }
    }

    public class FieldStart : FieldChar
    {
        public FieldStart(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType { get { return NodeType.FieldStart; } }
        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitFieldStart(this); }
    }

    public class FieldSeparator : FieldChar
    {
        public FieldSeparator(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType { get { return NodeType.FieldSeparator; } }
        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitFieldSeparator(this); }
    }

    public class FieldEnd : FieldChar
    {
        public FieldEnd(DocumentBase doc, FieldType fieldType) : base(doc, fieldType) { }
        public override NodeType NodeType { get { return NodeType.FieldEnd; } }
        public override VisitorAction Accept(DocumentVisitor visitor) { return visitor.VisitFieldEnd(this); }
    }
}

namespace Aspose.Words.Markup
{
    /// <summary>Marked-up text inside a paragraph; its runs are its children.</summary>
    public class SmartTag : CompositeNode
    {
        public SmartTag(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.SmartTag; } }

        public string Element { get; set; }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitSmartTagStart(this), () => visitor.VisitSmartTagEnd(this));
        }
    }
}
