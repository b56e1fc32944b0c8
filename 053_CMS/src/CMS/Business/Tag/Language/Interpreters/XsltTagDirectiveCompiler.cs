using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Linq;

using CMS.Business.Doc;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Util;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;

namespace CMS.Business.Tag.Language.Interpreters {
    /// <summary>
    /// Handles tags in the Simple profile whose data carries the XSLT directive; the tag value is
    /// read as the case ID to render.
    /// </summary>
    public class XsltTagDirectiveCompiler : ITagDirectiveCompiler {
        const string DIRECTIVE = "XSLT:";

        public TagProfile Profile {
            get { return TagProfile.Simple; }
        }

        public string Directive {
            get { return DIRECTIVE; }
        }

        /// <summary>
        /// Returns true once it has claimed the tag, even when the transform fails, so later
        /// compilers in the manager never see an XSLT tag.
        /// </summary>
        public bool Compile(ITagProfileCompiler compiler, Aspose.Words.Replacing.ReplacingArgs e, ref Aspose.Words.Replacing.ReplaceAction action, ref List<Aspose.Words.Node> deletenodes) {
            // HACK: only operate on simple XSLT directives of the format {content=XSLT:...}
            if (compiler.Tag.Data.IndexOf(DIRECTIVE, StringComparison.InvariantCulture) != 2) return false;

            var builder = new Aspose.Words.DocumentBuilder((Aspose.Words.Document)e.MatchNode.Document);
            builder.MoveTo(e.MatchNode);

            try {
                // Throws on a non-numeric tag value; the catch below turns that into inline error
                // text rather than an exception.
                var caseId = Convert.ToInt32(compiler.Tag.Value);
                var caseMgmtSession = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(typeof (IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession");
                var caseInfo = (IDataDrivenCaseInfo)caseMgmtSession.GetCaseByCaseID(caseId);

                XmlReader xsltReader = null;
                xsltReader = GetXsltReader(e.MatchNode);                

                var dataDoc = BuildDataDoc(caseInfo);
                var result = TransformDoc(dataDoc, xsltReader);

                xsltReader.Close();
                builder.InsertHtml(result);

                return true;
            } catch (Exception ex) {
                // The exception text is written into the document itself, so a failure shows up
                // where the tag was.
                builder.InsertHtml(string.Format("<span style='color: red'>Failed to run XSL transform document: [{0}]</span>", ex));
                return true;
            }
        }

        /// <summary>
        /// Get an XSLT Reader from the XsltMatchNode - the XsltMatchNode may retrieve a Document ID or the 
        /// XSLT Content from inside XSLT tag.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private XmlReader GetXsltReader(Aspose.Words.Node node) {
            var visitor = new LookAheadVisitor();
            node.Accept(visitor);
            
            // assert the XSLT node content if it exists
            if (string.IsNullOrEmpty(visitor.XsltContent)) throw new ApplicationException("Failed to determine document ID of the XSLT template.");

            // try to determine if the XSLT content is a valid document ID
            int xsltDocId;
            // A content that parses as an integer is always treated as a stored document ID, never
            // as inline stylesheet text.
            if (int.TryParse(visitor.XsltContent, out xsltDocId)) {
                var docInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(xsltDocId);
                var xsltDocFile = AssembledDocumentFactory.DownloadDocument(docInfo);
                if (!File.Exists(xsltDocFile)) throw new ApplicationException("Failed to obtain XSLT for transformation.");
                // CloseInput makes closing the reader also close the file stream it wraps.
                return XmlReader.Create(new StreamReader(xsltDocFile), new XmlReaderSettings() { CloseInput = true });
            }

            // Try build the string content as an XSLT stylesheet
            try {
                // XmlReader.Create does not parse yet, so malformed inline XSLT usually fails
                // later in Load, not in this catch.
                return XmlReader.Create(new StringReader(visitor.XsltContent));
            } catch (Exception ex) {
                throw new ApplicationException("The XSLT content does not specify a valid document ID nor a valid XSLT stylesheet.", ex);
            }
        }

        private string TransformDoc(XDocument dataDoc, XmlReader template) {
            var xslt = new XslCompiledTransform();
            xslt.Load(template, XsltSettings.Default, null);
            // The reader is closed here once loaded; the second Close in Compile is then a
            // repeated call on a closed reader.
            template.Close();

            var ms = new MemoryStream();
            dataDoc.WriteTo(XmlWriter.Create(ms));

            // stream the transformed result into a string
            var  sw = new StringWriter();
            // Transforms from the in-memory XDocument; the MemoryStream written above plays no
            // part in the result.
            xslt.Transform(dataDoc.CreateReader(), null, sw);

            return sw.ToString();
        }

        private XDocument BuildDataDoc(IDataDrivenInfo info) {
            var rootDoc = new XDocument();
            rootDoc.Add(new XElement("IDataDrivenInfo"));
            var root = rootDoc.Root;

            // build the root node
            BuildDataNode(info, root);

            // Ticks make the file name unique per call; each call writes one debug copy of the
            // data XML to the temp folder and removes it once logged.
            var tempPath = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), "XsltTagDirectiveCompiler." + DateTime.Now.Ticks + ".xml");
            rootDoc.Save(tempPath);
            CMSLogger.Logger.Debug(string.Format("{0} - Created temp file '{1}'", MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name, tempPath));
            File.Delete(tempPath);

            return rootDoc;
        }

        /// <summary>
        /// Each attribute becomes an element named by its model name; one-to-many attributes nest
        /// one child element per record, recursively.
        /// </summary>
        private void BuildDataNode(IDataDrivenInfo info, XElement parent) {
            foreach (var attr in info.Attributes) {
                // ToXmlName keeps only letters and digits, so "Case No." becomes "CaseNo"; two
                // names that differ only in punctuation give duplicate element names.
                var attrElement = new XElement(attr.Model.Name.ToXmlName());

                // check if this is an child element
                var isOneToMany = attr.Model.SqlClass != null
                      && !string.IsNullOrEmpty(attr.Model.SqlClass.ClassName)
                      && attr.Model.SqlClass.ClassName.Contains("OneToManySqlTypeFactory");

                // check if this attribute is a OneToMany list
                if (isOneToMany) {
                    // Assumes a one-to-many value is exactly a List of IDataDrivenOneToManyInfo;
                    // anything else throws InvalidCastException.
                    var values = ((List<IDataDrivenOneToManyInfo>)attr.Value).Cast<IDataDrivenInfo>();

                    // iterate through each child record & add it as an element
                    foreach (var child in values) {
                        // add the element as a child of this node
                        var childElement = new XElement((string)attr.Model.SqlClass.Attributes["model"]);
                        attrElement.Add(childElement);

                        // process the value as a IDataDrivenInfo instance by recursion
                        BuildDataNode(child, childElement);
                    }
                }
                else {
                    // A null value gives an empty element rather than no element, so the XSLT can
                    // rely on it being present.
                    attrElement.Value = attr.Value == null ? "" : attr.Value.ToString();
                }

                parent.Add(attrElement);
            }
        }

        /// <summary>
        /// Examines the node after the {content=XSLT:...} document node - deletes any nodes that represent
        /// an XSLT reference that has been inserted by Aspose Words and map content to be processed later.
        /// </summary>
        internal class LookAheadVisitor : Aspose.Words.DocumentVisitor {
            const string ClosingDirective = "</XSLT>";
            StringBuilder texts = new StringBuilder();
            string _xsltContent;

            public string XsltContent { get { return _xsltContent; } }

            /// <summary>
            /// Collects text from the siblings after the tag run, moving on to the next node in
            /// document order until the closing tag shows up.
            /// </summary>
            public override Aspose.Words.VisitorAction VisitRun(Aspose.Words.Run run) {
                var next = run.NextSibling;
                var deleteNodes = new List<Aspose.Words.Node>();
                
                while (Examine() == Aspose.Words.VisitorAction.Continue && next != null) {
                    Aspose.Words.Node p = null;
                    while (next != null) {
                        texts.Append(next.Range.Text);
                        deleteNodes.Add(next);
                        p = next.NextPreOrder(run.Document);
                        next = next.NextSibling;
                    }
                    next = p;
                }

                // remove the inserted nodes matched in the look ahead
                if (!string.IsNullOrEmpty(_xsltContent)) {
                    // Stops at index 2, so the first two collected nodes stay in place and only
                    // the rest are removed; nothing is removed when no content was found.
                    for (var i = deleteNodes.Count - 1; i >= 2; i--) deleteNodes[i].Remove();
                }

                return Aspose.Words.VisitorAction.SkipThisNode;
            }
            
            private Aspose.Words.VisitorAction Examine() {
                var txt = texts.ToString();
                
                if (txt.Contains(ClosingDirective)) {
                    Finalise();
                    return Aspose.Words.VisitorAction.SkipThisNode;
                }

                return Aspose.Words.VisitorAction.Continue;
            }

            private void Finalise() {
                // Singleline lets the content span paragraphs; the greedy match starts after the
                // first '>' and ends at the last closing tag.
                var m = System.Text.RegularExpressions.Regex.Match(texts.ToString(), ">(.*)" + System.Text.RegularExpressions.Regex.Escape(ClosingDirective), System.Text.RegularExpressions.RegexOptions.Singleline);
                if (m.Success) _xsltContent = m.Groups[1].Value; 
            }
        }

    }
    
    public static class StringExtensions {
        /// <summary>
        /// Convert name into a XML-safe name that contains only alphanumeric values - may be subset of Unicode name chartypes
        /// though for these purposes it can be considered an alphanumeric-only output.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToXmlName(this string value) {
            var builder = new StringBuilder();
            foreach (var c in value.ToCharArray()) {
                if (char.IsLetterOrDigit(c)) builder.Append(c);
            }

            var xname = builder.ToString();

            // A name with no letters or digits, such as "--", cannot form an element name and is
            // rejected.
            if (string.IsNullOrEmpty(xname))
                throw new System.ArgumentException(string.Format("The given value '{0}' cannot be converted to a XML name", value), "value");
            
            return xname;
        }
    }
}
