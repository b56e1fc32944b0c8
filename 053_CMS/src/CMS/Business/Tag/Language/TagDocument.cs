/*
 * TagDocument loads a Word document and flattens every node of each section's headers, footers and
 * body into a list of DocumentNode entries with sequential integer keys, so callers can find a
 * node by key or by Aspose node. DocumentNode records a node's inlines and a font signature for
 * each inline through DocumentNodeFont. AAsposeWordsTagDocumentPreprocessor is a DocumentVisitor
 * that walks the document, gathers run text and matching index entries per paragraph, hands each
 * finished paragraph to PreprocessSentence for derived classes, and then saves the result through
 * AsposeSaveHelper and stores a preprocessed copy. CollapseParagraphs turns table contents into
 * plain paragraphs so the visitor can read them as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Fields;
using CMS.Business.Util;
using CMS.Business.Doc;
using Aspose.Words.Markup;
using CMS.Business.Archive;

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Not thread safe
    /// </summary>
    public class TagDocument : ITagDocument
    {
        private Document document = null;
        public Document Document
        {
            get { return document; }
            // Every assignment rebuilds the index from scratch with keys restarting at 0 and
            // continuing across sections. For one section whose header has a paragraph with one
            // run and whose body has a paragraph with one run, the keys are HeaderFooter 0, its
            // paragraph 1, its run 2, body paragraph 3, body run 4.
            set
            {
                document = value;
                nodes = new List<IDocumentNode>();
                
                int key = 0;
                foreach (Section section in document.Sections)
                {
                    Map(ref key, section.HeadersFooters);
                    Map(ref key, section.Body.ChildNodes);
                }
            }
        }
        /// <summary>
        /// Kept so Clone can reopen the same file.
        /// </summary>
        private string filename = null;

        private List<IDocumentNode> nodes = new List<IDocumentNode>();
        public List<IDocumentNode> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }

        /// <summary>
        /// With isContent true, value is ignored and a blank Document is used; otherwise value is a
        /// path loaded from disk.
        /// </summary>
        public TagDocument(string value, bool isContent)
        {
		if (isContent)
		{
			filename = string.Empty;
			Document = new Document();
		}
		else
		{
            filename = value;
            Document = OpenDocument(ref filename);
		}
        }

        public TagDocument(string filename)
        {
            this.filename = filename;
            Document = OpenDocument(ref this.filename);
        }

        /// <summary>
        /// Linear scan that returns the first entry with the key, or null when none has it.
        /// </summary>
        public IDocumentNode Get(int key)
        {
            foreach (IDocumentNode node  in nodes)
            {
                if (node.Key == key)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Matches by reference, so a node imported into another document never matches its source
        /// entry.
        /// </summary>
        public IDocumentNode Get(Node node)
        {
            foreach (IDocumentNode n in nodes)
            {
                if (n.Node == node)
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Reloads the file from disk instead of copying the in-memory document, so changes not yet
        /// saved are not carried over.
        /// </summary>
        public ITagDocument Clone()
        {
            return new TagDocument(filename);
        }

        /// <summary>
        /// Reassigning the same document reruns the setter, renumbering the index after nodes have
        /// been added or removed.
        /// </summary>
        public void Refresh()
        {
            Document = document;
        }

        /// <summary>
        /// Pre-order: each node gets its key before its children; key is passed by ref so numbering
        /// carries on across sections and collections.
        /// </summary>
        private void Map(ref int key, NodeCollection nodes)
        {
            foreach (Node node in nodes)
            {
                this.nodes.Add(new DocumentNode(key++, node));
                if (node is CompositeNode)
                {
                    Map(ref key ,(node as CompositeNode).ChildNodes);
                }
            }
        }

        /// <summary>
        /// Collapses all paragraphs to a single paragraph, except tables, rows and cells remain unchanged
        /// </summary>
        public static bool CollapseParagraphs(CompositeNode composite, List<Paragraph> paragraphs)
        {
            // result turns true once any child composite yields paragraphs; such children are
            // remembered so their content is not copied again into a rebuilt parent.
            bool result = false;
            var nodesToRemove = new List<Node>();
            foreach (Node n in composite.ChildNodes)
            {
                if (n is CompositeNode)
                {
                    bool b = CollapseParagraphs(n as CompositeNode, paragraphs);
                    if (!result)
                        result = b;
                    if (b)
                        nodesToRemove.Add(n);
                }
            }

            // A paragraph with no paragraph-bearing child is returned as it is. Tables, rows and
            // cells never add themselves, only what their descendants yield, e.g. table, row,
            // cell, paragraph gives just that paragraph.
            if (!result && composite is Paragraph)
            {
                paragraphs.Add(composite as Paragraph);
                result = true;
            }
            else if (result && composite is Paragraph)
            {
                // A paragraph that itself holds nested paragraphs is rebuilt from its other
                // children in a new blank document, so the paragraph added below does not belong
                // to the source document.
                DocumentBuilder builder = new DocumentBuilder();

                // Copies nodes across documents while keeping their source formatting.
                NodeImporter importer = new NodeImporter(composite.Document, builder.Document, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
                builder.MoveTo(builder.Document.Sections[0].Body.FirstParagraph);

                bool ok = false;
                foreach (Node n in composite.ChildNodes)
                {
                    // Skips children whose paragraphs were already emitted and children without
                    // text.
                    if (!nodesToRemove.Contains(n) && !string.IsNullOrEmpty(n.Range.Text))
                    {
                        if (n is Inline)
                            TagHelper.SetFont(builder.Font, (n as Inline).Font);
                        try
                        {
                            // For smart tags the runs are imported one by one instead of the tag
                            // node itself.
                            if (n is SmartTag)
                            {
                                SmartTag smartTag = n as SmartTag;
                                var runs = smartTag.GetChildNodes(NodeType.Run, true);
                                foreach (Run run in runs)
                                {
                                    Node importedNode = importer.ImportNode(run, true);

                                    builder.InsertNode(importedNode);
                                    if (importedNode is Inline && run != null)
                                        TagHelper.SetFont((importedNode as Inline).Font, run.Font);
                                }

                            }
                            else
                            {
                                var node = importer.ImportNode(n, true);
                                builder.InsertNode(node);
                            }
                            
                            ok = true;
                        }
                        catch (Exception e)
                        {
                            // If importing a smart tag fails, the original node is inserted
                            // directly; any other failure is logged and that child is left out.
                            if (n is SmartTag)
                            {
                                try
                                {
                                    builder.InsertNode(n);
                                    ok = true;
                                }
                                catch (Exception e2)
                                {
                                    CMSLogger.Logger.Error(e2);
                                }
                            }
                            else
                            {
                                CMSLogger.Logger.Error(e);

                            }
                        }
                    }
                }

                // If nothing could be inserted, no paragraph is added, yet result stays true.
                if (ok)
                {
                    paragraphs.Add(builder.Document.Sections[0].Body.FirstParagraph);
                }
            }

            return result;
        }

        /// <summary>
        /// Interning makes equal path strings the same object, so the lock serialises loads of the
        /// same path within the process while different paths, including ones differing only in
        /// case, do not wait on each other. The ref parameter is never reassigned.
        /// </summary>
        public static Document OpenDocument(ref string filename)
        {
            String fname = String.Intern(filename);
            lock (fname)
            {
                return new Document(fname);
            }
        }
    }

    public class DocumentNodeFont : IDocumentNodeFont
    {
        private string id = string.Empty;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public DocumentNodeFont()
        {
        }

        /// <summary>
        /// Builds a space-separated id of name, size, bold, underline as its enum integer,
        /// strike-through, all caps and small caps, with flags as 1 or 0; Arial 12 bold with no
        /// strike or caps gives "Arial 12 1 u 0 0 0" where u is the underline value. Italic is not
        /// included.
        /// </summary>
        public DocumentNodeFont(Font font)
        {
            id = string.Format("{0} {1} {2} {3} {4} {5} {6}", new object[] { font.Name, font.Size, Convert(font.Bold), System.Convert.ToString((int)font.Underline), Convert(font.StrikeThrough), Convert(font.AllCaps), Convert(font.SmallCaps) });
        }

        public override string ToString()
        {
            return id;
        }

        private string Convert(bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// Derived from the id, so fonts with the same id hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }

    public class DocumentNode : IDocumentNode
    {
        private int key = -1;
        public int Key
        {
            get { return key; }
            set { key = value; }
        }

        private Node node = null;
        public Node Node
        {
            get { return node; }
            // Setting the node recomputes its font list: inline and paragraph nodes get one entry
            // per inline in document order, any other node an empty list. NodeFonts stays null
            // until a node is set.
            set 
            {
                node = value;
                nodeFonts = new List<IDocumentNodeFont>();
                if (node is Inline || node is Paragraph)
                {
                    foreach (Inline i in Inlines)
                    {
                        nodeFonts.Add(new DocumentNodeFont(i.Font));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read by walking the node's descendants, so adding to the returned list
        /// does not change the node.
        /// </summary>
        public List<Inline> Inlines 
        { 
            get 
            {
                List<Inline> inlines = new List<Inline>();
                GetInlines(node, inlines);

                return inlines;
            } 
        }

        private List<IDocumentNodeFont> nodeFonts = null;
        public List<IDocumentNodeFont> NodeFonts
        {
            get { return nodeFonts; }
        }

        public DocumentNode()
        {
        }

        public DocumentNode(int key, Node node)
        {
            Key = key;
            Node = node;
        }

        public override string ToString()
        {
            // Falls back to the key when no node is set.
            return node != null ? node.Range.Text : key.ToString();
        }

        /// <summary>
        /// Depth-first: inlines are collected as leaves, composites are descended, any other node
        /// is skipped.
        /// </summary>
        private void GetInlines(Node node, List<Inline> inlines)
        {
            if (node == null)
            {
                return;
            }
            if (node is Inline)
            {
                inlines.Add(node as Inline); 
            }
            else if (node is CompositeNode)
            {
                foreach (Node n in (node as CompositeNode).ChildNodes)
                {
                    GetInlines(n, inlines);
                }          
            }
        }
    }

    /// <summary>
    /// An abstract class representing a visitor that preprocesses tags in a Dcoument
    /// </summary>
    public abstract class AAsposeWordsTagDocumentPreprocessor : DocumentVisitor, ITagPreprocessor
    {
        protected TagId CurrentToken
        {
            get
            {
                // TagId.Empty when no token is on the stack.
                return tokenStack.Count == 0 ? TagId.Empty : tokenStack.Peek();
            }
        }
        protected Stack<TagId> tokenStack = new Stack<TagId>();

        protected string msg = string.Empty;
        protected bool result = false;
        protected ITagInterpreter interpreter = null;

        /// <summary>
        /// Holds the text while visiting<br/>
        /// Appends Run text<br/>
        /// TextBlock is cleared on encountering paragraph and table nodes
        /// </summary>
        protected StringBuilder textblock = new StringBuilder();
        /// <summary>
        /// Holds the internal TagDocument document basically allows adressing by key or node
        /// </summary>
        protected ITagDocument tagDocument = null;
        /// <summary>
        /// Holds the current set of nodes to handle the tag value
        /// </summary>
        protected List<IDocumentNode> nodes = null;
        /// <summary>
        /// continue or reset processing
        /// </summary>
        protected bool ignore = false;
        protected IDocumentInfo documentInfo = null;
        //<summary>
        // Hold visited Nodes
        //</summary>
        protected List<Paragraph> visitedParagraphs = new List<Paragraph>();
        /// <summary>
        /// Depth of fields entered by the Aspose visitor; runs are only taken while it is zero, so
        /// text inside fields is skipped.
        /// </summary>
        protected int fields = 0;
        protected Run tokenRun = null;

        public AAsposeWordsTagDocumentPreprocessor()
        {
        }

        /// <summary>
        /// Loads the file, visits it and writes the result back to the same path, returning false
        /// with a message when the file is missing.
        /// </summary>
        public virtual bool Preprocess(IDocumentInfo documentInfo, ref string filename, out string msg)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                msg = "Document is not valid";
                return false;
            }
            string preprocessedFilename = string.Empty;
            if (documentInfo != null)
            {
                preprocessedFilename = TagHelper.PreprocessedFilename(documentInfo);
                // A cached preprocessed version is copied over the file and returned at once; the
                // case-insensitive check stops the cache from being deleted when both paths are
                // the same.
                if (TagHelper.IsPreprocessed(documentInfo, ref preprocessedFilename))
                {
                    if (string.Compare(filename, preprocessedFilename, true) != 0)
                    {
                        FileSystemLayer.DeleteIfExists(filename);
                        FileSystemLayer.FileCopy(preprocessedFilename, filename);
                    }
                    msg = string.Empty;
                    return true;
                }
                else
                    this.documentInfo = documentInfo;
            }
            else
            {
                // Without document info a stand-alone info is made with the file's name and a
                // fixed ID, so the save below can still take its extension from the name.
                this.documentInfo = new Doc.Impl.DocumentInfo(null, true);
                this.documentInfo.Name = FileSystemLayer.GetFileName(filename);
                this.documentInfo.ID = 2000000000;
            }
            // Checks the parameter, not the field, so the stand-alone info never triggers a purge.
            if (documentInfo != null && !(documentInfo is EmptyDocumentInfo))
            {
                AssembledDocumentFactory.PurgePreprocessedFiles(documentInfo.ID);
            }
            // Nothing in this class clears result; if it is false after visiting, neither the save
            // nor the cache copy happens.
            result = true;
            nodes = new List<IDocumentNode>();

            // Hook for derived classes, run before the document is loaded.
            this.Prepare();

            tagDocument = new TagDocument(filename);

            textblock = new StringBuilder();
            // Drives the Visit overrides below over the whole document.
            tagDocument.Document.Accept(this);

            if (result)
                AsposeSaveHelper.AsposeSave(tagDocument.Document, filename, FileSystemLayer.GetExtension(this.documentInfo.Name));
            if (result && !string.IsNullOrEmpty(preprocessedFilename))
            {
                // Only when document info was given is the result also stored as the preprocessed
                // copy.
                FileSystemLayer.FileCopy(filename, preprocessedFilename);
            }
            msg = this.msg;
            return result;
        }

        /// <summary>
        /// Manual walk used for collapsed paragraphs, with its own field counter. For FieldStart,
        /// code run, separator, result run, FieldEnd, run "x", the counter is 1 for the middle
        /// three, so only "x" is visited. Nested paragraphs get their end handling after their
        /// children.
        /// </summary>
        private void VisitComposite(CompositeNode composite)
        {
            int numOfOpenFields = 0;
            foreach (Node node in composite.ChildNodes)
            {
                if (node is FieldStart)
                {
                    numOfOpenFields += 1;
                }
                else if (node is FieldEnd)
                {
                    numOfOpenFields -= 1;
                }
                else
                {
                    if (numOfOpenFields > 0)
                    {
                        continue;
                    }
                    if (node is Run)
                        VisitRun(node as Run);
                    else if (node is CompositeNode)
                    {
                        VisitComposite(node as CompositeNode);
                        if (node is Paragraph)
                            VisitParagraphEnd(node as Paragraph);
                    }
                    else
                    {
                        CMSLogger.Logger.DebugFormat("Ignoring Node of type '{0}' with text '{1}'", node.NodeType, node.Range.Text);
                    }
                }
            }
        }

        public override VisitorAction VisitBodyEnd(Body visit)
        {
            return base.VisitBodyEnd(visit);
        }

        public override VisitorAction VisitBookmarkEnd(BookmarkEnd visit)
        {
            return base.VisitBookmarkEnd(visit);
        }

        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            fields++;
            return base.VisitFieldStart(fieldStart);
        }

        public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
        {
            fields--;
            return base.VisitFieldEnd(fieldEnd);
        }

        /// <summary>
        /// Runs already appended; the same run can be reached through both the table collapse and
        /// the normal traversal.
        /// </summary>
        List<Run> visited = new List<Run>();
        public override VisitorAction VisitRun(Run run)
        {

            if (!(fields == 0 && !ignore) || visited.Contains(run))
                return VisitorAction.Continue;

            // All-caps text is appended upper-cased and small-caps text lower-cased, e.g. "Name"
            // in all caps becomes "NAME".
            textblock.Append(run.Font.AllCaps ? run.Range.Text.ToUpper(): (run.Font.SmallCaps?run.Range.Text.ToLower() : run.Range.Text));
            visited.Add(run);

            // Runs from a rebuilt paragraph belong to another document and have no index entry, so
            // only their text is added.
            IDocumentNode node = tagDocument.Get(run);
            if (node != null)
                nodes.Add(node);

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableStart(Table table)
        {

            IDocumentNode node = tagDocument.Get(table);
            // The table is kept as a context node only while a token is open.
            if (!ignore && node != null && CurrentToken != TagId.Empty)
                nodes.Add(node);

            List<Paragraph> paragraphs = new List<Paragraph>();
            // The table's paragraphs are visited here; returning Continue lets Aspose also descend
            // into the table, where the visited lists stop unchanged paragraphs and their runs
            // from being processed twice.
            TagDocument.CollapseParagraphs(table, paragraphs);
            foreach (Paragraph p in paragraphs)
            {
                VisitComposite(p);
                VisitParagraphEnd(p);
            }
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Each paragraph is handled once. When it has text, the gathered text and nodes go to
        /// PreprocessSentence with the paragraph's index entry, which is null for a rebuilt
        /// paragraph, and both buffers are reset.
        /// </summary>
        public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
        {
            if (ignore || visitedParagraphs.Contains(paragraph))
                return VisitorAction.Continue;
            visitedParagraphs.Add(paragraph);
            // Read before PreprocessSentence runs, so the deletion below depends on the token
            // state on entering the paragraph.
            TagId currentToken = this.CurrentToken;
            if (!string.IsNullOrEmpty(paragraph.Range.Text))
            {
                IDocumentNode textnode = tagDocument.Get(paragraph);
                PreprocessSentence(textblock.ToString(), new List<IDocumentNode> { textnode }, nodes);
                textblock = new StringBuilder();
                nodes = new List<IDocumentNode>();
            }
            if (currentToken != TagId.Empty)
            {
                // Paragraphs met while a token is open are removed from the document.
                paragraph.Range.Delete();
            }
            return VisitorAction.Continue;
        }

        protected virtual void Prepare()
        {
        }

        /// <summary>
        /// Hook that receives a paragraph's text, its index entry and the runs and tables gathered
        /// for it; empty here.
        /// </summary>
        protected virtual void PreprocessSentence(string text, List<IDocumentNode> textnode, List<IDocumentNode> contextnodes)
        {
        }


        /// <summary>
        /// Scans from the end and returns the last tag with the profile, or null.
        /// </summary>
        protected ITag GetLastTag(List<ITag> tags, TagProfile profile)
        {
            for (int i = tags.Count - 1; i != -1; i--)
            {
                if (tags[i].Profile == profile)
                    return tags[i];
            }
            return null;
        }

        /// <summary>
        /// Scans from the start and returns the first tag with the profile, or null.
        /// </summary>
        protected ITag GetFirstTag(List<ITag> tags, TagProfile profile)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].Profile == profile)
                    return tags[i];
            }
            return null;
        }

        /// <summary>
        /// Writes the value into the run of the last node and deletes the others; for runs A, B, C
        /// and value "X", A and B are deleted, C's text becomes "X" and C is returned. Null is
        /// returned for an empty list or when no run is found.
        /// </summary>
        protected Run SetRuns(string value, List<IDocumentNode> nodes)
        {
            if (nodes.Count == 0)
                return null;

            Run run = null;
            if (nodes[nodes.Count - 1].Node is Run)
                run = nodes[nodes.Count - 1].Node as Run;
            //Assignments to a table is possible by crating a paragraph above or below
            else if (nodes[nodes.Count - 1].Node is Table)
            {
                // The paragraph before the table is preferred, then the one after; if neither
                // exists the table stays and run remains null, though the earlier nodes are still
                // deleted.
                Paragraph p = nodes[nodes.Count - 1].Node.PreviousSibling as Paragraph;
                if (p == null)
                    p = nodes[nodes.Count - 1].Node.NextSibling as Paragraph;
                
                if (p != null)
                {
                    DocumentBuilder builder = new DocumentBuilder(p.Document as Document);
                    builder.MoveTo(p);
                    builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                    Table table = nodes[nodes.Count - 1].Node as Table;
                    // The last entry is repointed to the paragraph's last child before the table
                    // is removed; run is set only if that child is a run.
                    nodes[nodes.Count - 1].Node = p.LastChild;
                    table.Remove();
                    run = nodes[nodes.Count - 1].Node as Run;
                }

            }
            else if (nodes[nodes.Count - 1].Node is CompositeNode)
                run = (nodes[nodes.Count - 1].Node as CompositeNode).FirstChild as Run;
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                nodes[i].Node.Range.Delete();
            }
            if (run != null)
                SetRunValue(run, value);

            // Renumbers the index after deletions, so keys held from before may no longer match.
            tagDocument.Refresh();

            return run;
        }

        protected void SetRunValue(Run run, string value)
        {
            // Replaces the run's whole text and keeps its formatting.
            run.Text = value;
        }

        /// <summary>
        /// Replacing callback that substitutes a fixed value for every match.
        /// </summary>
        private class RunTextReplacementHandler : Aspose.Words.Replacing.IReplacingCallback
        {
            private string value = string.Empty;

            public RunTextReplacementHandler(string value)
            {
                this.value = value;
            }

            public Aspose.Words.Replacing.ReplaceAction Replacing(Aspose.Words.Replacing.ReplacingArgs args)
            {
                args.Replacement = value;
                return Aspose.Words.Replacing.ReplaceAction.Replace;
            }
        }

        protected bool SameFonts(Font a, Font b)
        {
            // Compares bold, italic, underline, strike-through and name only; size and caps are
            // ignored, unlike the DocumentNodeFont id, which leaves out italic.
            return a.Bold == b.Bold && a.Italic == b.Italic && a.Underline == b.Underline && a.StrikeThrough == b.StrikeThrough && a.Name == b.Name;
        }
    }
}
