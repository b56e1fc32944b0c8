/*
 * Finds the tags in an Aspose.Words document by running every registered interpreter plugin over
 * its paragraphs. Interpret(filename) opens the file, refreshes fields when configured, removes
 * macros and saves a temporary copy. It wraps that copy in a TagDocument, walks each section's
 * body and headers and footers, and deletes the copy at the end. The recursive walk collects
 * non-paragraph composite nodes as context, passes them with each paragraph's text to the
 * interpreters, then clears them. Tags, CompilerOutput and Visited merge what the interpreters
 * gathered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

using CMS.Config;
using CMS.Data;
using CMS.Security;
using CMS.Search;
using CMS.Business.Word;
using CMS.Business.Archive;
using CMS.Business.Tag;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Business.Doc;
using CMS.Business.Security;

namespace CMS.Business.Tag.Language
{
    public class TagDocumentInterpreterManager
    {
        /// <summary>
        /// Shared by all instances and created by the first constructor call. It supplies the types
        /// that implement ITagDocumentInterpreter.
        /// </summary>
        private static PluginManager interpreterPlugins = null;

        private List<ITagDocumentInterpreter> interpreters = null;
        private TagDocument tagDocument = null;
        private IDocumentInfo documentInfo = null;

        private static readonly string MERGEFIELDFIX = "{0}\\{1}.docx";

        public List<ITag> Tags
        {
            get
            {
                // A new list is built on every read, with TagHelper.Add merging each interpreter's
                // tags into it.
                List<ITag> aggregateTags = new List<ITag>();
                foreach (ITagDocumentInterpreter interpreter in interpreters)
                {
                    TagHelper.Add(interpreter.Tags, aggregateTags);
                }
                return aggregateTags;
            }
        }

        public List<CMS.Business.Archive.ICompilerOutput> CompilerOutput
        {
            get
            {
                List<CMS.Business.Archive.ICompilerOutput> aggregateOutput = new List<CMS.Business.Archive.ICompilerOutput>();
                foreach (ITagDocumentInterpreter interpreter in interpreters)
                {
                    foreach (CMS.Business.Archive.ICompilerOutput output in interpreter.CompilerOutput)
                    {
                        // Output reported by several interpreters is kept once, as judged by
                        // Contains.
                        if (aggregateOutput.Contains(output)) continue;
                        aggregateOutput.Add(output);
                    }
                }
                return aggregateOutput;
            }
        }

        private List<ITagDocumentInterpreter> Interpreters
        {
            get
            {
                List<ITagDocumentInterpreter> pluginSet = new List<ITagDocumentInterpreter>();
                ICollection plugins = interpreterPlugins.GetPlugins(); // Activator.CreateInstance(type) for each else new types
                // Each plugin only supplies a type. A fresh instance is made through its
                // parameterless constructor, so every manager holds interpreter objects of its
                // own.
                foreach (ITagDocumentInterpreter i in plugins) pluginSet.Add(Activator.CreateInstance(i.GetType()) as ITagDocumentInterpreter);
                return pluginSet;
            }
        }

        public List<int> Visited
        {
            get
            {
                // Gathers the ids known to every StandardTagInterpreter without duplicates. It
                // then adds this manager's document id when one is set and valid.
                List<int> visited = new List<int>();
                foreach (ITagDocumentInterpreter interpreter in interpreters)
                {
                    if (interpreter is StandardTagInterpreter)
                    {
                        foreach (int id in (interpreter as StandardTagInterpreter).AlreadyInterpreted.Keys) if (!visited.Contains(id)) visited.Add(id);
                    }
                }
                if (documentInfo != null && documentInfo.ID != InfoBase.INVALID_ID && !visited.Contains(documentInfo.ID)) visited.Add(documentInfo.ID);
                return visited;
            }            
        }

        public TagDocumentInterpreterManager()
        {
            // Plugin loading errors are logged and swallowed; if reading Interpreters throws,
            // interpreters stays null.
            try
            {
                if (interpreterPlugins == null)
                {
                    interpreterPlugins = new PluginManager();
                    interpreterPlugins.PluginType = typeof(ITagDocumentInterpreter);
                    interpreterPlugins.InterfacePlugin = true;
                }
                interpreters = this.Interpreters;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public TagDocumentInterpreterManager(Dictionary<int, List<ITag>> alreadyInterpreted, IDocumentInfo documentInfo) : this()
        {
            // The alreadyInterpreted map and the document info are passed to each
            // StandardTagInterpreter; other interpreter types get neither.
            this.documentInfo = documentInfo;
            foreach (ITagDocumentInterpreter interpreter in interpreters)
            {
                if (interpreter is StandardTagInterpreter)
                {
                    (interpreter as StandardTagInterpreter).AlreadyInterpreted = alreadyInterpreted;
                    (interpreter as StandardTagInterpreter).Document = this.documentInfo;
                }
            }
        }

        public List<ITag> Interpret(string filename)
        {
            TextReplacementLogUtil.Debug(String.Format("TagDocumentInterpreterManager Interpret:{0}", filename));
            string originalFilename = filename;
            try
            {
                Aspose.Words.Document document = TagDocument.OpenDocument(ref filename);
                // From here filename names the temporary copy. The finally block deletes it
                // whenever it differs from the name passed in.
                filename = FileSystemLayer.GetTempFileName(".docx");

                try
                {
                    // Field refresh is on unless the configuration turns it off, and failures here
                    // are ignored.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.document.refresh.tags", true))
                    {
                        AsposeWordHelper.Instance.UpdateFields(document);
                    }
                }
                catch (Exception) { } // Not a problem if this fails, main function still works at the right times.

                try
                {
                    document.RemoveMacros();
                }
                catch (Exception) { }

                document.Save(filename);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

                // Interpretation runs on the saved temporary copy, reopened as a TagDocument, not
                // on the document object opened above.
                tagDocument = new TagDocument(filename);

                // A single context list serves every section, body and headers and footers alike.
                // Only the paragraph branch empties it.
                List<IDocumentNode> contextNodes = new List<IDocumentNode>();
                foreach (Aspose.Words.Section section in tagDocument.Document.Sections)
                {
                    foreach (Aspose.Words.Node node in section.Body)
                    {
                        Interpret(node, ref contextNodes);
                    }
                    foreach (Aspose.Words.Node node in section.HeadersFooters)
                    {
                        Interpret(node, ref contextNodes);
                    }
                }                
            }
            catch(Exception ex) {CMSLogger.Logger.Error(ex);}
            finally { if (filename != originalFilename) FileSystemLayer.TryDeleteIfExists(filename); }

            // Any failure above is logged, and the tags gathered up to that point are still
            // returned.
            return this.Tags;
        }

        /// <summary>
        /// Composite nodes other than paragraphs join the context list before their children are
        /// walked. A paragraph's children are never walked. Example: table, row, cell, then a
        /// paragraph give the first call [table, row, cell, paragraph], while the next paragraph in
        /// that cell gets only itself.
        /// </summary>
        private void Interpret(Aspose.Words.Node node, ref List<IDocumentNode> nodes)
        {
            
            if (node.IsComposite && !(node is Aspose.Words.Paragraph))
            {
                nodes.Add(tagDocument.Get(node));
                foreach (Aspose.Words.Node child in (node as Aspose.Words.CompositeNode).ChildNodes)
                {
                    Interpret(child, ref nodes);
                }
            }

            if (node is Aspose.Words.Paragraph)
            {
                List<ITag> tags = new List<ITag>(); //this is a discard pile, because a tag knows its own id.
                foreach (ITagDocumentInterpreter interpreter in interpreters)
                {
                    List<Aspose.Words.Paragraph> paragraphs = new List<Aspose.Words.Paragraph>();
                    //we are collapsing paragraphs at the location of a paragraph break in a document,
                    //and interpreting all contextNodes at once, from the beginning of the paragraph to the end of it.
                    TagDocument.CollapseParagraphs(node as Aspose.Words.Paragraph, paragraphs);
                    for (int k = 0; k < paragraphs.Count; k++)
                    {                        
                        IDocumentNode iln = tagDocument.Get(paragraphs[k]);
                        if (iln == null) continue;
                        // Only the first collapsed paragraph carries the accumulated context, and
                        // it gets a copy so the next interpreter sees the same list. Later
                        // paragraphs are interpreted alone.
                        List<IDocumentNode> newNodes = k == 0 ? new List<IDocumentNode>(nodes) : new List<IDocumentNode>();
                        newNodes.Add(iln);
                        interpreter.Interpret(ToText(paragraphs[k]), newNodes, tagDocument, ref tags);
                    }
                }
                // The list is emptied only after every interpreter has run, so context never
                // reaches past one paragraph.
                nodes.Clear();
            }
        }

        /// <summary>
        /// Counts nested FieldStart and FieldEnd nodes and skips every other child while the depth
        /// is above zero, so nothing inside a field adds text. Example: text, FieldStart, run,
        /// FieldEnd, text yields only the two outer texts.
        /// </summary>
        private string ToText(Aspose.Words.Paragraph paragraph)
        {
            StringBuilder concatenatedText = new StringBuilder();
            int fieldDepth = 0;
            foreach (Aspose.Words.Node child in paragraph.ChildNodes)
            {
                if (child is Aspose.Words.Fields.FieldStart) fieldDepth++;
                else if (child is Aspose.Words.Fields.FieldEnd) fieldDepth--;
                else
                {
                    if (fieldDepth > 0) continue; // By not doing anything here, we automatically omit the Data='..' Value='..' from below our Merge Field during preprocessing.
                    Aspose.Words.Inline inline = child as Aspose.Words.Inline;
                    if (inline == null) concatenatedText.Append(child.Range.Text);
                    else concatenatedText.Append(TagHelper.ToText(inline)); // Note this method does not handle fields in an intelligent way.  It does its job though.
                }
            }
            return concatenatedText.ToString();
        }
    }
}
