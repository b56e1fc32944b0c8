/*
 * Compiles tag markers inside an Aspose.Words document. It finds which tags occur in a range and
 * hands each one to a compiler chosen by the tag's profile. The file-based Compile opens the file,
 * calls the range-based Compile, and saves only when something changed. The range-based Compile
 * pushes the document info onto the AssembledDocumentFactory stack, collects and sorts the
 * matching tags, and runs an If, Foreach, Table, Choice or Primitive compiler once per occurrence,
 * plus a primitive pass for any alias. The block compilers build a sub-document from the tag's
 * stored bytes, preprocess it, compile it again with this same class, and insert it in place of
 * the marker. Their callbacks handle one match per replace pass and ask Run to search again, while
 * the primitive compiler splits runs and removes the consumed nodes only after the pass ends.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Text;
using log4net;
using log4net.Config;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using Aspose.Words;
using Aspose.Words.Lists;
using Aspose.Words.Replacing;
using Aspose.Words.Tables;
using CMS.Business.Security;
using CMS.Business.Tag.Language.Standard;
using CMS.Config;

namespace CMS.Business.Tag.Language.Interpreters
{
	/// <summary>
	/// 
	/// </summary>
	public class TagDocumentCompiler : ITagCompiler
	{
		#region Fields (3) 

		/// <summary>
		/// 
		/// </summary>
		private static List<string> tagsToExclude = new List<string>() {
		   "signhere", // Remove signhere because it is metadata related
		};

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// 
		/// </summary>
		public TagDocumentCompiler()
		{
		}

		#endregion Constructors 

		#region ITagCompiler Members - Fields (1) 

		/// <summary>
		/// Main compiler entry point  called when compiling on new document
		/// </summary>
		/// <param name="documentInfo"></param>
		/// <param name="tags"></param>
		/// <param name="filename"></param>
		/// <param name="compilerState"></param>
		/// <returns></returns>
		public bool Compile(IDocumentInfo documentInfo, List<ITag> tags, string filename, ref ICompilerState compilerState)
		{
			// Collects whether any compiler changed the document. The file is rewritten only when
			// this ends up true.
			bool dirty = false;
			// The file name is passed by ref, so the later save writes to whatever path
			// OpenDocument leaves in filename.
			Document document = TagDocument.OpenDocument(ref filename);
			Range range = document.Range;
         
			// When no document info is given, one is built from the file name with a fixed ID. The
			// range compiler logs the ID and pushes the info onto the document stack, so it needs
			// a non-null value.
			if (documentInfo == null)
			{
				documentInfo = new DocumentInfo(null, true);
				documentInfo.Name = FileSystemLayer.GetFileName(filename);
				documentInfo.ID = 2000000000;
			}

			// Does all the work on the whole document range. The dirty flag it sets decides
			// whether the save below runs.
			bool ret = Compile(documentInfo, tags, ref range, document, ref compilerState, ref dirty);
			// The save format comes from the extension of documentInfo.Name, not from the
			// extension of filename.
			if (dirty)
				AsposeSaveHelper.AsposeSave(document, filename, FileSystemLayer.GetExtension(documentInfo.Name));

			// The result is the range compiler's success flag and does not reflect whether a save
			// took place.
			return ret;
		}

		/// <summary>
		/// Main compiler entry point called when compiling as part of initial compile, re/assemble, foreach, table, or choices 
		/// </summary>
		/// <param name="documentInfo"></param>
		/// <param name="tags"></param>
		/// <param name="range"></param>
		/// <param name="document"></param>
		/// <param name="compilerState"></param>
		/// <param name="dirty"></param>
		/// <returns></returns>
		public bool Compile(IDocumentInfo documentInfo, List<ITag> tags, ref Range range, Document document, ref ICompilerState compilerState, ref bool dirty)
		{
			// documentInfo must be non-null here: its ID is read before the try block, so a null
			// would throw out of the method instead of returning false.
			TextReplacementLogUtil.Debug(string.Format("Compiling {0}", documentInfo.ID));
         
			try
			{
				// A refused push ends the compile with false. The finally block below pops the
				// info on every exit from the try, this one included.
				if (!AssembledDocumentFactory.SafePushDocumentToStack(documentInfo))
					return false;

				// RangeTags.Find returns the document-level tags plus the tags whose names, or
				// padded block names, appear in the range text.
				RangeTags rangeTags = new RangeTags();
				List<ITag> documentTags = rangeTags.Find(range, tags);
				// A range with no matching tags counts as success. Because this return comes
				// before dirty is reset, the caller's dirty value is left as it was.
				if (documentTags.Count == 0)
					return true;

				// Tags are compiled in the order TagComparer gives, not in the order of the
				// incoming list.
				documentTags.Sort(new TagComparer());
				// The profile compilers get a separate copy of the list, so changes they make to
				// it do not touch the caller's list. The alias pass below is given the original
				// tags.
				List<ITag> assembledTags = new List<ITag>(tags);
				dirty = false;
            
				for (int i = 0; i < documentTags.Count; i++)
				{
					ITag tag = documentTags[i];
					// Counts literal occurrences of the tag's data in the range text, read once
					// before the inner loop. Example: data found 3 times gives 3 compiler runs;
					// data found 0 times still gives 1 run because of the next line.
					int findReplaceCountInit = Regex.Matches(range.Text, Regex.Escape(tag.Data)).Count;
					findReplaceCountInit = findReplaceCountInit > 0 ? findReplaceCountInit : 1;
					for (int findCount = 0; findCount < findReplaceCountInit; findCount++)
					{
						ITagProfileCompiler compiler = null;
						// Profiles not listed here leave compiler null, and that occurrence is
						// skipped.
						switch (tag.Profile)
						{
							case TagProfile.If:
								compiler = new IfCompiler(documentInfo, tag, assembledTags, ref compilerState);
								break;

							case TagProfile.InlineForeach:
								// Inline foreach uses the inline marker pattern. Formatting is
								// retained unless the tag is an ICollectionTag that says
								// otherwise.
								compiler = new ForeachCompiler(documentInfo, tag, assembledTags, ref compilerState, ForeachCompiler.INLINE_FOREACH_EXPRESSION, tag is ICollectionTag ? (tag as ICollectionTag).RetainParentFormatting : true);
								break;

							case TagProfile.Table:
								// Tables are always compiled with parent formatting retention
								// turned off.
								compiler = new TableCompiler(documentInfo, tag, assembledTags, ref compilerState, false);
								break;

							case TagProfile.Simple:
							// Simple and sum tags share the primitive compiler, which replaces the
							// marker text with the tag value.
							case TagProfile.Sum:
								compiler = new PrimitiveCompiler(documentInfo, tag, assembledTags, ref compilerState);
								break;

                     case TagProfile.Choice:
                        compiler = new ChoiceCompiler(documentInfo, tag, assembledTags, ref compilerState);
                        break;

							case TagProfile.Foreach:
								compiler = new ForeachCompiler(documentInfo, tag, assembledTags, ref compilerState, ForeachCompiler.FOREACH_EXPRESSION, tag is ICollectionTag ? (tag as ICollectionTag).RetainParentFormatting : true);
								break;
						}

						if (compiler == null)
							continue;

						// Any non-zero result marks the document changed. Nothing in the loop
						// clears the flag again, so dirty means at least one change happened.
						if (compiler.Run(range) != 0)
							dirty = true;

						// also replace the alias of the tag with its value:
						if (string.IsNullOrEmpty(tag.Alias) == false)
						{
                     // Adhoc Aliased tags have extra '::' which is why the length would be greater than 1
							string opening = tag.Opening.Length == 1 ? tag.Opening : tag.Opening.Substring(0, 1);
							// Only the first character of each delimiter is kept. Example: an
							// opening of "<::" becomes "<"; a one-character opening is used
							// unchanged.
							string closing = tag.Closing.Length == 1 ? tag.Closing : tag.Closing.Substring(0, 1);

                     // Builds a plain marker from the alias. Example: opening "<", alias "total",
                     // closing ">" gives "<total>", and it carries the original tag's value.
                     PrimitiveAliasedTag ptag = new PrimitiveAliasedTag(String.Format("{0}{1}{2}", opening, tag.Alias, closing), opening, closing);
                     ptag.Value = tag.Value;
                     
                     // Formatting is taken from the tag itself when it is an IFormattedTag,
                     // otherwise from a DataDrivenTag's Aggregate, otherwise there is none.
                     IFormattedTag formattedTag = tag is IFormattedTag ? (IFormattedTag)tag : tag is DataDrivenTag ? (((DataDrivenTag)tag).Aggregate as IFormattedTag) : null;
                     if (formattedTag != null)
                     {
                        ptag.Formatting = formattedTag.Formatting;
                     }

							// The alias pass compiles against the caller's original tags list, not
							// the sorted copy.
							compiler = new PrimitiveCompiler(documentInfo, ptag, tags, ref compilerState);
							if (compiler.Run(range) != 0)
								dirty = true;
						}
					}
				}
				// Returns true once every tag and occurrence has been visited, whether or not
				// anything changed.
				return true;
			}
			catch (Exception e)
			{
            // Any exception is logged and reported as false. dirty may already be true for changes
            // made before the failure.
            CMSLogger.Logger.Error(e);
				return false;
			}
			finally
			{
				// Balances the push at the top on every exit path, including early returns and
				// exceptions.
				AssembledDocumentFactory.PopDocumentFromStack(documentInfo);
			}
		}


		#endregion ITagCompiler Members 

		#region Nested Types (8) 

		/// <summary>
		/// 
		/// </summary>
		public abstract class InnerCompilerBase : ITagProfileCompiler
		{
			#region Fields (4) 

			/// <summary>
			/// 
			/// </summary>
			private IDocumentInfo documentInfo = null;

			/// <summary>
			/// 
			/// </summary>
			private ITag tag = null;

			/// <summary>
			/// 
			/// </summary>
			private List<ITag> tags = null;

			/// <summary>
			/// 
			/// </summary>
			private ICompilerState state = null;

			#endregion Fields 

			#region Constructors (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="tags"></param>
			public InnerCompilerBase(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState state)
			{
				// The state field keeps the reference passed in. The object is shared with the
				// caller, but reassigning the caller's ref variable later does not affect this
				// field.
				this.documentInfo = documentInfo;
				this.tag = tag;
				this.tags = tags;
				this.state = state;
			}

			#endregion Constructors 

			#region Properties (4) 

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public IDocumentInfo Document
			{
				// Returns the tag document's info, not the Aspose Document being edited.
				get { return documentInfo; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public List<ITag> Tags
			{
				// The tag list that nested compiles and merges start from. For the alias pass this
				// is the caller's original list.
				get { return tags; }
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public ITag Tag
			{
				get { return tag; }
			}


			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public ICompilerState State
			{
				get { return state; }
			}

			#endregion Properties 

			#region ITagProfileCompiler Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <returns></returns>
			public abstract int Run(Range range);

			#endregion ITagProfileCompiler Members
		}

		/// <summary>
		/// 
		/// </summary>
		internal class RangeTags
		{
			#region Fields (1) 

			/// <summary>
			/// Prefixes that turn a tag Id into a block marker name. Example: Id 7 with ":if" gives
			/// ":if7".
			/// </summary>
			private static readonly List<string> padders = new List<string>() { ":if", ":choice", ":foreach", ":table", ":inlineforeach" };

			#endregion Fields 

			#region Methods (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <param name="allTags"></param>
			/// <returns></returns>
			public List<ITag> Find(Range range, List<ITag> allTags)
			{
				// Document-level tags are added first, whether or not they appear in the range
				// text.
				List<ITag> documentTags = new List<ITag>();
				foreach (ITag tag in allTags)
				{
               if (PrimitiveTagHelper.IsDocumentTag(tag))
                  documentTags.Add(tag);
				}

				PrimitiveTagInterpreter interpreter = new PrimitiveTagInterpreter();
				// Parses the range text to learn which tag names actually occur in it.
				interpreter.Interpret(range.Text);

				// processed keeps every name the interpreter returned, and no step here removes
				// repeats.
				List<ITag> rangeTags = new List<ITag>(interpreter.Tags);
				List<string> processed = new List<string>();
				foreach (ITag tag in rangeTags)
				{
					processed.Add(tag.Name);
				}

				// For each found name, scans all non-document tags for a direct or padded match.
				foreach (string name in processed)
				{
					foreach (ITag tag in allTags)
					{
                  if (PrimitiveTagHelper.IsDocumentTag(tag))
                     continue;

						// A case-insensitive name match adds the tag and keeps scanning, so
						// several tags sharing a name can all be added.
						if (string.Compare(name, tag.Name, true) == 0)
						{
							documentTags.Add(tag);
							continue;
						}

						bool breakflag = false;
						foreach (string padder in padders)
						{
							// A padded match such as ":foreach12" against Id 12 adds that tag. It
							// then stops scanning all tags for this name, so only the first such
							// tag is taken.
							if (string.Compare(name, string.Format("{0}{1}", padder, tag.Id), true) == 0)
							{
								documentTags.Add(tag);
								breakflag = true;
								break;
							}
						}

						if (breakflag)
							break;
					}
				}

				// The result may hold the same tag more than once if it matched through more than
				// one name.
				return documentTags;
			}

			#endregion Methods

			#region Nested Types (1) 

			/// <summary>
			/// 
			/// </summary>
			public class ReplaceEvaluatorHandler : IReplacingCallback
			{
				#region Properties (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public List<string> Tags
				{
					get { return tags; }
				}

				#endregion Properties 

				#region Fields (1) 

				/// <summary>
				/// Distinct cleaned tag names seen during a replace pass, in the order first met.
				/// </summary>
				private List<string> tags = new List<string>();

				#endregion Fields 

				#region IReplacingCallback Members (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
					// Cleans each match down to a bare name: first the format suffix is removed,
					// then the alias suffix, then the default suffix, each searched in the
					// already-shortened text.
					string data = args.Match.Value;

					// if there is a format suffix remove it
					string f = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(data).Value.Trim();
					if (!string.IsNullOrEmpty(f))
						data = data.Replace(f, string.Empty).Trim();

					// if there is an alias suffix remove it
					string a = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(data).Value.Trim();
					if (!string.IsNullOrEmpty(a))
						data = data.Replace(a, string.Empty).Trim();

					// if there is a default value suffix remove it
					string d = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(data).Value.Trim();
					if (!string.IsNullOrEmpty(d))
						data = data.Replace(d, string.Empty).Trim();

					// remove angled braces (<>)
					data = !string.IsNullOrEmpty(data) ? data.Substring(1, data.Length - 2).Trim() : data.Trim();

					// Each cleaned name is recorded once.
					if (!tags.Contains(data))
						tags.Add(data);

					// Skip leaves the document text unchanged; this handler only collects names.
					return ReplaceAction.Skip;
				}

				#endregion
			}

			#endregion Nested Types 
		}

		/// <summary>
		/// 
		/// </summary>
		internal class PrimitiveCompiler : InnerCompilerBase
		{
			#region Constructors (2) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="tags"></param>
			public PrimitiveCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState compilerState) : base(documentInfo, tag, tags, ref compilerState)
			{
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="tag"></param>
			/// <param name="tags"></param>
			public PrimitiveCompiler(ITag tag, List<ITag> tags, ref ICompilerState compilerState) : base(null, tag, tags, ref compilerState)
			{
			}

			#endregion Constructors 

			#region ITagProfileCompiler Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <returns></returns>
			public override int Run(Range range)
			{
				// The search pattern comes from TagHelper.LiterializeExpression applied to the
				// tag, not from the private string helper below.
				string expression = TagHelper.LiterializeExpression(Tag);
				PrimitiveCompiler.ReplaceEvaluatorHandler rh = new PrimitiveCompiler.ReplaceEvaluatorHandler(this);
				// Searches the range backward, and the handler decides each match. The handler
				// queues nodes for deletion instead of removing them while Aspose is still walking
				// the range.
				range.Replace(new Regex(expression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), "", new FindReplaceOptions(FindReplaceDirection.Backward, rh));
				
				// delete all nodes associated with this tag:
				if (rh.DeleteNodes != null && rh.DeleteNodes.Count != 0)
				{
					// Queued nodes are removed only after the replace pass. Nodes that are already
					// detached, having no parent, are left alone.
					foreach (Node node in rh.DeleteNodes)
					{
						if (node.ParentNode != null)
							node.Remove();
					}
				}
				// Reports 1 when the handler changed anything and 0 otherwise, which feeds the
				// caller's dirty flag.
				return rh.Dirty ? 1 : 0;
			}

			#endregion ITagProfileCompiler Members 

			#region Methods (1) 

			// Private Methods (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="expression"></param>
			/// <returns></returns>
			private string LiterializeExpression(string expression)
			{
				// Puts a backslash before each of these eight characters. Example: "a.b*" becomes
				// "a\.b\*". Other characters, including parentheses, pass through unchanged.
				char[] specialRegexCharacters = { '$', '^', '.', '*', '+', '?', '[', ']' };
				StringBuilder sb = new StringBuilder();
				foreach (char s in expression)
				{
					foreach (char r in specialRegexCharacters)
					{
						if (s == r)
						{
							sb.Append('\\');
							break;
						}
					}
					sb.Append(s);
				}
				return sb.ToString();
			}

			#endregion Methods 

			#region Nested Types (1) 

			/// <summary>
			/// 
			/// </summary>
			public class ReplaceEvaluatorHandler : IReplacingCallback
			{
				#region Properties (2) 

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool Dirty
				{
					// Becomes true once any match is processed without an exception, including
					// matches a directive compiler handled.
					get { return dirty; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public List<Node> DeleteNodes
				{
					// Nodes whose text has been consumed or rebuilt elsewhere. The list is passed
					// by ref to the directive manager, so that manager can add entries too.
					get { return deletenodes; }
				}
				#endregion Properties 

				#region Fields (3) 

				/// <summary>
				/// 
				/// </summary>
				private ITagProfileCompiler compiler = null;

				/// <summary>
				/// 
				/// </summary>
				private bool dirty = false;

				/// <summary>
				/// 
				/// </summary>
				private List<Node> deletenodes = new List<Node>();



				#endregion Fields 

				#region Constructors (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="compiler"></param>
				public ReplaceEvaluatorHandler(ITagProfileCompiler compiler)
				{
					// The owning compiler supplies the tag whose name, value and delimiters drive
					// every decision in Replacing.
					this.compiler = compiler;
				}

				#endregion Constructors 

				#region Methods (2) 




				/// <summary>
				/// when does the match need more breaks in the node
				/// </summary>
				/// <param name="text"></param>
				/// <param name="value"></param>
				/// <param name="tag"></param>
				/// <returns></returns>
				private bool ShouldLoop(string text, string value, ITag tag)
				{
					// Decides whether sibling text gathering must go on. It stops once the text
					// holds the match (ignoring case) and keeps going while an opening or closing
					// delimiter is missing or the closing comes first. Example: "<na" keeps going,
					// "x> <" keeps going, "<name>" stops.
					if (text.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) != -1)
						return false;

					int beginpos = text.IndexOf(tag.Opening);
					int endpos = text.IndexOf(tag.Closing);
					if (beginpos == -1 || endpos == -1)
						return true;

					if (endpos <= beginpos)
						return true;

					return false;
				}

				// Public Methods (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
               // Start time in ticks, turned into elapsed milliseconds for the debug log in the
               // finally block.
               long iChrono = DateTime.Now.Ticks;
					if (CMSLogger.Logger.IsDebugEnabled)
               {
						CMSLogger.Logger.Debug(string.Format("The document tag is [{0}:{1}]", compiler.Tag.Name, compiler.Tag.Value));
               }
					// A match whose node an earlier match already queued for deletion is skipped,
					// so the same text is not processed twice.
					foreach (Node node in deletenodes)
					{
						if (node == args.MatchNode)
							return ReplaceAction.Skip;
					}

					// Starts as Replace; each branch below may switch it to Skip after rebuilding
					// the nodes itself.
					ReplaceAction rv = ReplaceAction.Replace;
					try
					{
						// give the tag manager a chance to process the tag
						bool replaceTagManagerHandled = false;
						// The directive manager gets the first chance and may change the action
						// and add nodes for deletion through its ref parameters. When it handles
						// the match, none of the branches below run.
						if (TagDirectiveCompilerManager.Instance.Compile(compiler, args, ref rv, ref deletenodes))
						{
                     replaceTagManagerHandled = true;
						}

						if (replaceTagManagerHandled == false)
						{
							// Branch for a match that starts after the beginning of its run.
							// Example: run "Dear <name>," with match "<name>" at position 5. The
							// run is rebuilt as separate pieces so only the marker piece gets the
							// value.
							if (args.MatchNode.Range.Text.IndexOf(args.Match.Value) > 0 && args.MatchNode.Range.Text.Length > args.Match.Value.Length)
							{
								// if this node has alot of text we need to split it apart into many nodes:
								List<string> splitted = TagHelper.Split(args.Match.Value, args.MatchNode.Range.Text);

								// The pieces are written into a scratch document using the
								// original run's font, then imported into the target document.
								DocumentBuilder builder = new DocumentBuilder();
								TagHelper.SetFont(builder.Font, (args.MatchNode as Run).Font);
								builder.MoveTo(builder.Document.FirstSection.Body.FirstParagraph);
								foreach (string texts in splitted)
								{
									builder.Write(texts);
								}

								NodeImporter importer = new NodeImporter(builder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);

								Node after = args.MatchNode;

								List<Node> ranges = new List<Node>();
								// Each imported node is inserted after the previous one, keeping
								// their order. Pieces whose text equals the match, ignoring case,
								// are collected for value replacement.
								foreach (Node node in builder.Document.FirstSection.Body.FirstParagraph.ChildNodes)
								{
									after = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(node, true), after);
									if (string.Compare(after.Range.Text, args.Match.Value, true) == 0)
									{
										ranges.Add(after);
									}

									Run run = after as Run;
									if (run != null)
									{
										// Each imported run takes the original run's font again
										// after import.
										TagHelper.SetFont(run.Font, (args.MatchNode as Run).Font);
									}
								}

								// The format comes from an aliased tag's own Formatting, otherwise
								// from the format suffix found in the matched text.
								string expression = compiler.Tag is PrimitiveAliasedTag ? (compiler.Tag as PrimitiveAliasedTag).Formatting : new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(args.Match.Value).Value.Trim();
								foreach (Node node in ranges)
								{
									//replace tag with value
									string value = PrimitiveTagHelper.ApplyFormatting(node as Run, expression, compiler.Tag.Value);
									//if there was replacement then we are changed
									if (string.Compare(value, node.Range.Text, false) != 0)
									{
                              //Since the primitive compiler sets the text in the node, we have
                              //to change the text of the node to the last paragraph if that's 
                              //the case so we don't get a '\r' in the value
                              List<string> pars = ToParagraphs(value);
                              // The run keeps only the last line of the value. Earlier lines are
                              // written as paragraphs just before the run. Example: "A\r\nB\r\nC"
                              // leaves "C" in the run, with "A" and "B" as paragraphs before it.
                              Run run = node as Run;

                              run.Text = pars[pars.Count - 1];
		                        try
                              {
                                 DocumentBuilder paragraphBuilder = new DocumentBuilder(args.MatchNode.Document as Document);
                                 if (pars.Count > 1)
                                 {
                                    paragraphBuilder.MoveTo(node);
                                    for (int i = 0; i < pars.Count - 1; i ++)
                                    {
                                       paragraphBuilder.Writeln(pars[i]);
                                    }
                                 }
                              }
                              catch (Exception e)
                              {
                                 // The run gets a visible failure text, and the exception is
                                 // rethrown to the outer catch, which logs it. In that case dirty
                                 // is not set for this match.
                                 run.Text = "///FAILED TO REPLACE TEXT///";
                                 throw e;
                              }
									}
								}

								// The original run is now represented by the split pieces, so it
								// is queued for deletion. Skip stops Aspose from also replacing
								// it.
								if (args.MatchNode.ParentNode != null)
									deletenodes.Add(args.MatchNode);
								rv = ReplaceAction.Skip;
							}
							else if (args.MatchNode.Range.Text.StartsWith(args.Match.Value) || args.MatchNode.Range.Text.IndexOf(args.Match.Value, StringComparison.CurrentCultureIgnoreCase) == -1)
							{
								// the text to do not contain the tag text at the beginning, in this case
								// we iterate the siblings until we find one that does (potentially we have
								// iterated the whole siblings)

								Node node = args.MatchNode;
								StringBuilder sb = new StringBuilder();

								// loop all the siblings that make up the tag:
								while (node != null && ShouldLoop(sb.ToString(), args.Match.Value, compiler.Tag))
								{
									// Nodes already queued are not read again, so their text is
									// never counted twice.
									if (deletenodes.Contains(node) == false)
									{
										sb.Append(node.Range.Text);
										if (node != args.MatchNode)
											deletenodes.Add(node);
									}
									node = node.NextSibling;
								}

								// sometimes the tags are in reverse order:
								if (sb.ToString().IndexOf(args.Match.Value) == -1)
								{
									// If the forward walk did not find the match, text is
									// prepended from earlier siblings until an opening delimiter
									// or the match appears.
									node = args.MatchNode.PreviousSibling;
									while (node != null && sb.ToString().IndexOf(compiler.Tag.Opening) == -1 && sb.ToString().IndexOf(args.Match.Value) == -1)
									{
										if (deletenodes.Contains(node) == false)
										{
											sb.Insert(0, node.Range.Text);
											if (node != args.MatchNode)
												deletenodes.Add(node);
										}
										node = node.PreviousSibling;
									}
								}

								string text = sb.ToString();
								int sblength = text.Length;
								int srclength = args.Match.Length;

								// pos locates the marker inside the combined text of all gathered
								// nodes.
								int pos = text.IndexOf(args.Match.Value);
								if (pos != -1)
								{
									// extra sibling(s) contained extra text, like surrounding spaces
									// insert in place:

									string prefix = pos != 0 ? text.Substring(0, pos) : string.Empty;
									// Splits off surrounding text. Example: text " <name> x" with
									// a 6-character match at pos 1 gives prefix " " and suffix "
									// x".
									string sufix = pos + srclength != sblength ? text.Substring(pos + srclength, sblength - (pos + srclength)) : string.Empty;

									// Rebuilds prefix, marker and suffix in a scratch document
									// with the match node's font, then imports them after the
									// match node.
									DocumentBuilder builder = new DocumentBuilder();
									TagHelper.SetFont(builder.Font, (args.MatchNode as Inline).Font);
									builder.MoveTo(builder.Document.FirstSection.Body.FirstParagraph);

									if (!String.IsNullOrEmpty(prefix))
									{
										builder.Write(prefix);
									}

									builder.Write(args.Match.Value);

									if (!String.IsNullOrEmpty(sufix))
									{
										builder.Write(sufix);
									}

									NodeImporter importer = new NodeImporter(builder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);

									Node after = args.MatchNode;
									foreach (Node child in builder.Document.FirstSection.Body.FirstParagraph.ChildNodes)
									{
										after = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(child, true), after);
										Run run = after as Run;
										if (run != null)
										{
											TagHelper.SetFont(run.Font, (args.MatchNode as Inline).Font);
										}
									}

									// With no prefix, the first inserted sibling is taken as the
									// marker node, otherwise the second. This counts one node per
									// Write above.
									Node range = String.IsNullOrEmpty(prefix) ? args.MatchNode.NextSibling : args.MatchNode.NextSibling.NextSibling;

									// if the args.MatchNode is still there, delete it:
									if (args.MatchNode.ParentNode != null)
										deletenodes.Add(args.MatchNode);

									string expression = compiler.Tag is PrimitiveAliasedTag ? (compiler.Tag as PrimitiveAliasedTag).Formatting : new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(args.Match.Value).Value.Trim();

									//replace tag with value
									string value = PrimitiveTagHelper.ApplyFormatting(range as Inline, expression, compiler.Tag.Value);
									//if there was replacement then we are changed
									if (string.Compare(value, range.Range.Text, false) != 0)
									{			
                              //Since the primitive compiler sets the text in the node, we have
                              //to change the text of the node to the last paragraph if that's 
                              //the case so we don't get a '\r' in the value
                              List<string> pars = ToParagraphs(value);
                              // Same split as the first branch: the last line stays in the run and
                              // earlier lines become paragraphs ahead of it.
                              Run run = range as Run;

                              run.Text = pars[pars.Count - 1];
		                        try
                              {
                                 DocumentBuilder paragraphBuilder = new DocumentBuilder(args.MatchNode.Document as Document);
                                 if (pars.Count > 1)
                                 {
                                    paragraphBuilder.MoveTo(range);
                                    for (int i = 0; i < pars.Count - 1; i ++)
                                    {
                                       paragraphBuilder.Writeln(pars[i]);
                                    }
                                 }
                              }
                              catch (Exception e)
                              {
                                 run.Text = "///FAILED TO REPLACE TEXT///";
                                 throw e;
                              }
									}
									// The marker was already rebuilt by hand, so Aspose must not
									// replace it as well.
									rv = ReplaceAction.Skip;
								}
								else
								{
									// the siblings do not hold the tag text, replace the match with the value:
									string expression = compiler.Tag.Value;
									IFormattedTag formattedTag = compiler.Tag is IFormattedTag ? (compiler.Tag as IFormattedTag) : compiler.Tag is DataDrivenTag ? (((DataDrivenTag)compiler.Tag).Aggregate as IFormattedTag) : null;
									if (formattedTag != null)
									{
										// A format is applied only when the expression is
										// non-empty. Otherwise the raw tag value is used.
										string fexpression = formattedTag is PrimitiveAliasedTag ? (formattedTag as PrimitiveAliasedTag).Formatting : new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(args.Match.Value).Value.Trim();
										if (string.IsNullOrEmpty(fexpression) == false)
											expression = PrimitiveTagHelper.ApplyFormatting(args.MatchNode as Run, fexpression, expression);
									}

									List<string> pars = ToParagraphs(expression);
									// The replacement text is the last line. Earlier lines are
									// written as paragraphs before the match node, and rv stays
									// Replace.
									args.Replacement = pars[pars.Count - 1];
									DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
									builder.MoveTo(args.MatchNode);
									for (int i = 0; i < pars.Count - 1; i++)
									{
										builder.Writeln(pars[i]);
									}
								}
							}
							else
							{
								// Reached when the run neither starts with the match nor holds it
								// at a positive index, yet contains it when case is ignored. The
								// match is then replaced directly by the formatted value.
								string expression = compiler.Tag.Value;
								IFormattedTag formattedTag = compiler.Tag is IFormattedTag ? (compiler.Tag as IFormattedTag) : compiler.Tag is DataDrivenTag ? (((DataDrivenTag)compiler.Tag).Aggregate as IFormattedTag) : null;
								if (formattedTag != null)
								{
									string fexpression = compiler.Tag is PrimitiveAliasedTag ? (compiler.Tag as PrimitiveAliasedTag).Formatting : new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(args.Match.Value).Value.Trim();
									if (string.IsNullOrEmpty(fexpression) == false)
										expression = PrimitiveTagHelper.ApplyFormatting(args.MatchNode as Run, fexpression, expression);
								}
                              
								//Since the primitive compiler sets the text in the node, we have
								//to change the text of the node to the last paragraph if that's 
								//the case so we don't get a '\r' in the value
                              List<string> pars = ToParagraphs(expression);
                              // The last line becomes the Replacement, and Writeln adds the
                              // earlier lines as paragraphs ahead of the match, so no carriage
                              // return ends up inside the run.
                              args.Replacement = pars[pars.Count - 1];
                              DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
                              builder.MoveTo(args.MatchNode);
                              if (pars.Count > 1)
                              {
                                 for (int i = 0; i < pars.Count - 1; i ++)
                                 {
                                    builder.Writeln(pars[i]);
                                 }
                              }
							}
						}
						// Marks the handler dirty on every path that finished without an
						// exception, including the Skip paths.
						dirty = true;
					}
					catch (Exception e)
					{
                  // Exceptions are logged and swallowed so the replace pass goes on. The returned
                  // action is whatever rv held when the exception was thrown.
                  CMSLogger.Logger.Error(e);
					}
					finally
					{
						if (CMSLogger.Logger.IsDebugEnabled)
                  {
							// Logs the elapsed milliseconds for this match whenever debug logging
							// is enabled, even after an exception.
							CMSLogger.Logger.Debug(string.Format("The document tag is [{0}:{1}] time {2}", compiler.Tag.Name, compiler.Tag.Value, new TimeSpan(DateTime.Now.Ticks - iChrono).TotalMilliseconds));
                  }
					}
					return rv;
				}

            /// <summary>
            /// Splits the text into lines, dropping trailing empty lines
            /// </summary>
            /// <param name="text"></param>
            /// <returns></returns>
            private List<string> ToParagraphs(string text)
            {
               // Normalises CRLF and lone LF to CR and then splits on CR, so every line-break
               // style yields the same lines.
               string newText = text.Replace("\r\n", "\r");
               List<string> allText = new List<string>(newText.Replace("\n", "\r").Split('\r'));
               Stack<string> invertedLinesOfText = new Stack<string>();

               bool isPreceedingWhitespaceLine = true;

               // Walks from the end, drops empty lines until the first non-empty one, and pushes
               // the rest. Example: "A\r\nB\r\n\r\n" gives A, B. Empty lines in the middle, as in
               // "A\r\rB", are kept.
               for (int i = allText.Count - 1; i >= 0; i--)
               {
                  if (isPreceedingWhitespaceLine && string.IsNullOrEmpty(allText[i]))
                     continue;
                  else if (isPreceedingWhitespaceLine && string.IsNullOrEmpty(allText[i]) == false)
                     isPreceedingWhitespaceLine = false;

                  invertedLinesOfText.Push(allText[i]);
               }

               List<string> linesOfText = new List<string>();
               // Popping the stack restores the original top-to-bottom order.
               while (invertedLinesOfText.Count != 0)
               {
                  linesOfText.Add(invertedLinesOfText.Pop());
               }

               // An all-empty value gives one empty line, so callers can always read
               // pars[pars.Count - 1].
               if (linesOfText.Count == 0)
                  linesOfText.Add(string.Empty);

               return linesOfText;
            }

				#endregion Methods
			}
			
			#endregion Nested Types 
		}

		/// <summary>
		/// 
		/// </summary>
		private class IfCompiler : InnerCompilerBase
		{
			#region Constructors (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="tags"></param>
			public IfCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref  ICompilerState state) : base(documentInfo, tag, tags, ref state)
			{
			}

			#endregion Constructors 

			#region ITagProfileCompiler Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <returns></returns>
			public override int Run(Range range)
			{
				// The marker is built from Source and Id. Example: Source "x" and Id 5 give
				// "<:xif5>".
				string expression = string.Format("<:{0}if{1}>", this.Tag.Source, this.Tag.Id);

				Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
				IfCompiler.ReplaceEvaluatorHandler rh = new IfCompiler.ReplaceEvaluatorHandler(this);
				// The handler processes one match per pass and stops at the next one. The loop
				// re-runs the search on the changed document until a pass sets no RunAgain.
				range.Replace(regex, "", new FindReplaceOptions(rh));

				while (rh.RunAgain)
				{
					rh.RunAgain = rh.AlreadyReplaced = false;
					range.Replace(regex, "", new FindReplaceOptions(rh));
				}

				// Returns 1 if any pass handled a match.
				return rh.Replaced ? 1 : 0;
			}

			// Nested Types (1) 

			/// <summary>
			/// 
			/// </summary>
			private class ReplaceEvaluatorHandler : IReplacingCallback
			{
				#region Properties (2) 

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool Replaced
				{
					// Stays true across passes once any match was handled; Run uses it for its
					// result.
					get { return replaced; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool RunAgain
				{
					// Set when a second match is met within one pass. Run clears it and searches
					// again.
					get { return runAgain; }
					set { runAgain = value; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool AlreadyReplaced
				{
					// Marks that the current pass already handled a match. Run resets it before
					// each new pass.
					get { return alreadyReplaced; }
					set { alreadyReplaced = value; }
				}

				#endregion Properties 

				#region Fields (4) 

				/// <summary>
				/// 
				/// </summary>
				private ITagProfileCompiler compiler = null;

				/// <summary>
				/// 
				/// </summary>
				private bool replaced = false;

				/// <summary>
				/// 
				/// </summary>
				private bool alreadyReplaced = false;

				/// <summary>
				/// 
				/// </summary>
				private bool runAgain = false;


				#endregion Fields 

				#region Constructors (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="compiler"></param>
				public ReplaceEvaluatorHandler(ITagProfileCompiler compiler)
				{
					this.compiler = compiler;
				}

				#endregion Constructors

				#region IReplacingCallback Members (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
					// Without a tag nothing can be decided, so the match is left untouched.
					if (compiler.Tag == null)
						return ReplaceAction.Skip;

					// Only the first match per pass is processed. Later ones wait for the next
					// pass Run starts.
					if (alreadyReplaced)
					{
						runAgain = true;
						return ReplaceAction.Stop;
					}
					replaced = true;
					alreadyReplaced = true;

					ReplaceAction rv = ReplaceAction.Skip;

					replaced = true;
					args.Replacement = string.Empty;

					// The builder is placed at the match so that its current paragraph is the one
					// holding the marker.
					DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
					builder.MoveTo(args.MatchNode);

					Regex regex = new Regex(SpecialTagConstants.NOLINE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					Match m = regex.Match(compiler.Tag.Value);
					// When the tag value begins with the NOLINE pattern, the whole paragraph
					// holding the marker is removed instead of inserting content.
					if (m.Success && compiler.Tag.Value.StartsWith(m.Value))
					{
						args.Replacement = string.Empty;
						if (args.MatchNode.ParentNode != null)
						{
							builder.CurrentParagraph.Remove();
						}
						return rv;
					}

					IfTag iftag = compiler.Tag as IfTag;
					// Tags that are not IfTag stop here with Skip, leaving the marker text in
					// place.
					if (iftag == null)
						return rv;

					List list = null;

					// Looks at the paragraphs before and after the marker's paragraph for a list,
					// checking the previous one first, so inserted content can join that list.
					Node checkNode = args.MatchNode;

					if (checkNode is Paragraph || checkNode.ParentNode is Paragraph)
					{
						Paragraph para = checkNode is Paragraph ? checkNode as Paragraph : checkNode.ParentNode as Paragraph;
						if (para.PreviousSibling is Paragraph && (para.PreviousSibling as Paragraph).IsListItem)
							list = (para.PreviousSibling as Paragraph).ListFormat.List;
						else if (para.NextSibling is Paragraph && (para.NextSibling as Paragraph).IsListItem)
							list = (para.NextSibling as Paragraph).ListFormat.List;
					}
	
					// show/fetch if tag:
					string errors = string.Empty;
					// The decision picks which stored document is shown: the true branch bytes or
					// the false branch bytes.
					byte[] buffer = iftag.Decision ? iftag.TrueDataEx as byte[] : iftag.FalseDataEx as byte[];
					// The sub-document gets a unique name carrying the parent document's
					// extension.
					string uniqueFilename = Guid.NewGuid().ToString() + FileSystemLayer.GetExtension(compiler.Document.Name);
					IDocumentInfo di = new EmptyDocumentInfo(uniqueFilename, compiler.Document, compiler.Tag, buffer);
					TagDocumentPreprocessorManager processor = new TagDocumentPreprocessorManager();
					string filename = FileSystemLayer.GetTempFileName(".docx");

					// IsPreprocessed may point filename at an existing file. Otherwise the branch
					// bytes are written out through DataExToFilename.
					bool ispreprocessed = TagHelper.IsPreprocessed(di, ref filename);
					// if the file isnt a temp file, get a temp copy:
					if (!ispreprocessed)
					{
						filename = TagHelper.DataExToFilename(buffer);
					}

					// A preprocessing failure is logged and the marker is skipped, left in the
					// document.
					if (!processor.Preprocess(di, ref filename, out errors))
					{
                  CMSLogger.Logger.Error(errors);
						return ReplaceAction.Skip;
					}
					if (!ispreprocessed)
					{
						CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
					}

					Document doc = TagDocument.OpenDocument(ref filename);
					TagDocumentCompiler worker = new TagDocumentCompiler();
					ICompilerState cstate = this.compiler.State;
					bool dirty = false;
					Range range = doc.Range;
					// The sub-document is compiled with the parent's tags and the shared compiler
					// state. A failure is only logged, and insertion still goes ahead.
					if (worker.Compile(di, this.compiler.Tags, ref range, doc, ref cstate, ref dirty) == false)
					{
                  CMSLogger.Logger.ErrorFormat("Problems compiling iterative foreach document for {0}:{1}", this.compiler.Document.Name, this.compiler.Tag.Name);
					}

					foreach (ITag itag in iftag.DecisionTags)
					{
						// Each decision tag is then replaced as a primitive inside the
						// sub-document.
						dirty &= new PrimitiveCompiler(di, itag, this.compiler.Tags, ref cstate).Run(range) != 0;
					}

					List<Node> nodesToRemove = new List<Node>();
					string textToReplace = args.Match.Value;
					List<Run> runs = new List<Run>();
					// Inserts the compiled sub-document in place of the marker text using
					// destination formatting. checkNode and runs are updated through ref
					// parameters.
					replaced = PrimitiveTagHelper.InsertDocument(doc, args.MatchNode.Document as Document, ref checkNode, textToReplace, ref runs, InsertFormatting.UseDestinationFormatting, true, false);

					// When the sub-document starts with a list item, the first inserted paragraph
					// is given the neighbouring list, or its own list if no neighbour list was
					// found.
					if (runs.Count != 0 && runs[0].ParentParagraph != null && doc.Sections[0].Body.FirstParagraph != null && doc.Sections[0].Body.FirstParagraph.IsListItem)
					{
						if (list == null)
						{
							list = runs[0].ParentParagraph.ListFormat.List;
						}
						runs[0].ParentParagraph.ListFormat.List = list;
					}

					// Skip, because the marker text was already dealt with during the insertion.
					return rv;
				}
				#endregion
			}
			
			#endregion Nested Types 
		}

		/// <summary>
		/// Replaces a table marker with a stored table template. The template's last row is cloned
		/// and compiled once per data key.
		/// </summary>
		private class TableCompiler : InnerCompilerBase
		{
			#region Fields (1) 

			/// <summary>
			/// Passed into the constructor from Compile, which always gives false for tables.
			/// </summary>
			bool retainParentFormat = false;

			#endregion Fields 

			#region Constructors (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="tags"></param>
			public TableCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref  ICompilerState state, bool retainParentFormat = false) : base(documentInfo, tag, tags, ref state)
			{
				this.retainParentFormat = retainParentFormat;
			}

			#endregion Constructors 

			#region ITagProfileCompiler Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <returns></returns>
			public override int Run(Range range)
			{
				// Marker pattern such as "<:table3>" when Source is empty and Id is 3.
				string expression = string.Format("<:{0}table{1}>", this.Tag.Source, this.Tag.Id);
				TableCompiler.ReplaceEvaluatorHandler rh = new TableCompiler.ReplaceEvaluatorHandler(this, expression);
				Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
				// Same one-match-per-pass loop as the other block compilers: searching repeats
				// while the handler asks for another pass.
				range.Replace(regex, "", new FindReplaceOptions(rh));

				while (rh.RunAgain)
				{
					rh.RunAgain = rh.AlreadyReplaced = false;
					range.Replace(regex, "", new FindReplaceOptions(rh));
				}

				return rh.Replaced ? 1 : 0;
			}

			// Nested Types (1) 

			/// <summary>
			/// 
			/// </summary>
			private class ReplaceEvaluatorHandler : IReplacingCallback
			{
				#region Properties (3) 

            /// <summary>
            /// Decides whether InsertDocument keeps the parent paragraph formatting. It defaults to
            /// false and can only be changed through this property.
            /// </summary>
            public bool RetainParentFormat
            {
               get
               {
                  return retainParentFormat;
               }
               set
               {
                  retainParentFormat = value;
               }
            }

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool Replaced
				{
					get { return replaced; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool RunAgain
				{
					get { return runAgain; }
					set { runAgain = value; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool AlreadyReplaced
				{
					get { return alreadyReplaced; }
					set { alreadyReplaced = value; }
				}

				#endregion Properties 

				#region Fields (5) 

				/// <summary>
				/// 
				/// </summary>
				private ITagProfileCompiler compiler = null;

				/// <summary>
				/// 
				/// </summary>
				private string expression = string.Empty;

				/// <summary>
				/// 
				/// </summary>
				private bool replaced = false;

				/// <summary>
				/// 
				/// </summary>
				private bool alreadyReplaced = false;

				/// <summary>
				/// 
				/// </summary>
				private bool runAgain = false;

				/// <summary>
				/// 
				/// </summary>
				private bool retainParentFormat = false;


				#endregion Fields 

				#region Constructors (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="compiler"></param>
				public ReplaceEvaluatorHandler(ITagProfileCompiler compiler, string expression)
				{
					this.compiler = compiler;
					this.expression = expression;
				}

				#endregion Constructors 

				#region IReplacingCallback Members (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
					// A second match in the same pass stops the search and asks Run for another
					// pass.
					if (alreadyReplaced)
					{
						runAgain = true;
						return ReplaceAction.Stop;
					}

					replaced = true;
					alreadyReplaced = true;


					DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
					builder.MoveTo(args.MatchNode);

					ReplaceAction rv = ReplaceAction.Skip;

					string errors = string.Empty;
					TagDocumentPreprocessorManager processor = new TagDocumentPreprocessorManager();
               string uniqueFilename = Guid.NewGuid().ToString() + FileSystemLayer.GetExtension(compiler.Document.Name);

					// The table data holds the template document bytes and a dictionary from row
					// key to that row's tags.
					TableDataEx data = ((ITagEx)compiler.Tag).DataEx as TableDataEx;

					IDocumentInfo di = new EmptyDocumentInfo(uniqueFilename, compiler.Document, compiler.Tag, data.Data);
					string filename = FileSystemLayer.GetTempFileName(".docx");
					bool ispreprocessed = TagHelper.IsPreprocessed(di, ref filename);
					// if the file isnt a temp file, get a temp copy:
					if (!ispreprocessed)
					{
						filename = TagHelper.DataExToFilename(data.Data);
					}

					// On a preprocessing failure, Replace makes Aspose swap the marker for the
					// empty replacement text given in Run.
					if (!processor.Preprocess(di, ref filename, out errors))
					{
                  CMSLogger.Logger.Error(errors);
						return ReplaceAction.Replace;
					}
					if (!ispreprocessed)
					{
						CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
					}

					Document doc = TagDocument.OpenDocument(ref filename);
					ICompilerState cstate = this.compiler.State;

					Node checkNode = args.MatchNode;

					List list = null;

					// Records a list from the previous or next paragraph. In this handler the
					// value is not used afterwards.
					if (checkNode is Paragraph || checkNode.ParentNode is Paragraph)
					{
						Paragraph para = checkNode is Paragraph ? checkNode as Paragraph : checkNode.ParentNode as Paragraph;
						if (para.PreviousSibling is Paragraph && (para.PreviousSibling as Paragraph).IsListItem)
							list = (para.PreviousSibling as Paragraph).ListFormat.List;
						else if (para.NextSibling is Paragraph && (para.NextSibling as Paragraph).IsListItem)
							list = (para.NextSibling as Paragraph).ListFormat.List;
					}

					string text = args.MatchNode.Range.Text;

					Paragraph parentParagraph = args.MatchNode.ParentNode as Paragraph;

					// indents[0] holds first-line and left indents for the paragraph before the
					// inserted table, indents[1] for the paragraph after it.
					List<List<double>> indents = new List<List<double>>();

					bool needsParagraph = false;

					// Run text equal to the marker: indents apply only where neighbours exist. A
					// first sibling gets 0 first-line indent; a paragraph without a previous or
					// next sibling gets 0 for that side.
					if (String.Compare(args.Match.Value, text, StringComparison.OrdinalIgnoreCase) == 0)
					{
						double firstLineIndent = args.MatchNode.PreviousSibling == null ? 0 : parentParagraph.ParagraphFormat.FirstLineIndent;
						double leftIndent = parentParagraph.PreviousSibling == null ? 0 : parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						firstLineIndent = parentParagraph.NextSibling == null ? 0 : parentParagraph.ParagraphFormat.FirstLineIndent;
						leftIndent = parentParagraph.NextSibling == null ? 0 : parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });
					}
					else if (text.Contains(args.Match.Value) && !text.StartsWith(args.Match.Value) && !text.EndsWith(args.Match.Value))
					{
						double firstLineIndent = parentParagraph.ParagraphFormat.FirstLineIndent;
						double leftIndent = parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						firstLineIndent = parentParagraph.ParagraphFormat.FirstLineIndent;
						leftIndent = parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						needsParagraph = true;
					}
					else if (text.StartsWith(args.Match.Value))
					{
						double firstLineIndent = args.MatchNode.PreviousSibling == null ? 0 : parentParagraph.ParagraphFormat.FirstLineIndent;
						double leftIndent = parentParagraph.PreviousSibling == null ? 0 : parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						firstLineIndent = parentParagraph.ParagraphFormat.FirstLineIndent;
						leftIndent = parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						needsParagraph = true;
					}
					else if (text.EndsWith(args.Match.Value))
					{
						double firstLineIndent = parentParagraph.ParagraphFormat.FirstLineIndent;
						double leftIndent = parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });

						firstLineIndent = parentParagraph.NextSibling == null ? 0 : parentParagraph.ParagraphFormat.FirstLineIndent;
						leftIndent = parentParagraph.NextSibling == null ? 0 : parentParagraph.ParagraphFormat.LeftIndent;
						indents.Add(new List<double>() { firstLineIndent, leftIndent });
					}
					else
					{
						// When the marker is not found in the run text as a whole, nothing is
						// inserted.
						return ReplaceAction.Skip;
					}

					// insert the table document in place of the tag:
					List<Run> runs = new List<Run>();
					List<Node> nodesToRemove = new List<Node>();
					// Inserts the template using source formatting. Nodes the helper reports in
					// nodesToRemove are then searched for the table.
					replaced = PrimitiveTagHelper.InsertDocument(doc, args.MatchNode.Document as Document, ref checkNode, args.Match.Value, ref runs, ref nodesToRemove, InsertFormatting.UseSourceFormatting, retainParentFormat, false);

					if (replaced)
					{
						Table additionalTable = null;

						// The first Table among the reported nodes is treated as the inserted
						// table.
						foreach (Node removednode in nodesToRemove)
						{
							if (removednode is Aspose.Words.Tables.Table)
							{
								additionalTable = removednode as Aspose.Words.Tables.Table;
								break;
							}
						}

						// When the configuration flag is off (the default), the captured indents
						// are applied to the paragraphs next to the table.
						if (additionalTable != null && !CMSConfigurationSettings.GetConfigBoolean("cms.cre2193.feature.locked", false))
						{
							Paragraph previousPara = additionalTable.PreviousSibling as Paragraph;
							if (previousPara != null)
							{
								previousPara.ParagraphFormat.FirstLineIndent = indents[0][0];
								previousPara.ParagraphFormat.LeftIndent = indents[0][1];
							}

							Paragraph nextPara = additionalTable.NextSibling as Paragraph;
							if (nextPara != null)
							{
								nextPara.ParagraphFormat.FirstLineIndent = indents[1][0];
								nextPara.ParagraphFormat.LeftIndent = indents[1][1];

								if (needsParagraph)
								{
									DocumentBuilder pbuilder = new DocumentBuilder(nextPara.Document as Document);
									pbuilder.MoveTo(nextPara);
									// Writes a paragraph break at the start of the following
									// paragraph, adding an empty paragraph after the table.
									pbuilder.Writeln();
								}
							}
						}

						// compile each row separately (at a 2nd stage):
						if (additionalTable != null)
						{
							Dictionary<int, List<ITag>> keyvalues = data.Tags;
							TagDocumentCompiler worker = new TagDocumentCompiler();
							Dictionary<int, Row> inserted = new Dictionary<int, Row>();
							// The last row is the template. All clones are appended before any is
							// compiled, so each one starts from the untouched template text.
							Row copy = additionalTable.LastRow;
							foreach (int key in keyvalues.Keys)
							{
								inserted[key] = additionalTable.AppendChild(TagHelper.CloneNode(copy, true)) as Row;
							}

							foreach (int key in keyvalues.Keys)
							{
								// Each row gets a fresh compiler state and the parent tags merged
								// with that key's tags. Only that row's range is compiled, and the
								// result is not checked.
								ICompilerState state = new CompilerState();
								List<ITag> currenttags = TagHelper.Add(compiler.Tags, keyvalues[key], false);
								bool dirty = false;
								Range range = inserted[key].Range;
								worker.Compile(di, currenttags, ref range, inserted[key].Document as Document, ref state, ref dirty);
							}

							// finally delete the dummy row we used for authentic copy:
							copy.Remove();
						}
					}

					// The marker text is cleared and Skip is returned, since the table insertion
					// already replaced it.
					args.Replacement = string.Empty;
					return rv;
				}
				#endregion
			}
			
			#endregion Nested Types 
		}

		/// <summary>
		/// Compiler for out of the box choice tags
		/// </summary>
		private class ChoiceCompiler : InnerCompilerBase
      {
         #region Constructors (1)

         /// <summary>
         /// 
         /// </summary>
         /// <param name="documentInfo"></param>
         /// <param name="tag"></param>
         /// <param name="tags"></param>
         public ChoiceCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState state)
            : base(documentInfo, tag, tags, ref state)
         {
         }

         #endregion Constructors

         #region ITagProfileCompiler Members (1)

         /// <summary>
         /// 
         /// </summary>
         /// <param name="range"></param>
         /// <returns></returns>
         public override int Run(Range range)
         {
            // Marker pattern such as "<:choice2>" when Source is empty and Id is 2.
            string expression = string.Format("<:{0}choice{1}>", this.Tag.Source, this.Tag.Id);
            Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            ChoiceCompiler.ReplaceEvaluatorHandler rh = new ChoiceCompiler.ReplaceEvaluatorHandler(this, expression);
            // The handler keeps the whole working range so the chosen component's tags can later
            // be compiled over all of it, not just the match.
            rh.Range = range;
            range.Replace(regex, "", new FindReplaceOptions(rh));

            // Passes repeat while the handler stops early on a second match.
            while (rh.RunAgain)
            {
               rh.RunAgain = rh.AlreadyReplaced = false;
               range.Replace(regex, "", new FindReplaceOptions(rh));
            }

            return rh.Replaced ? 1 : 0;
         }

         // Nested Types (1) 

         /// <summary>
         /// 
         /// </summary>
         private class ReplaceEvaluatorHandler : IReplacingCallback
         {
            #region Properties (3)

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public bool Replaced
            {
               get { return replaced; }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public bool RunAgain
            {
               get { return runAgain; }
               set { runAgain = value; }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public bool AlreadyReplaced
            {
               get { return alreadyReplaced; }
               set { alreadyReplaced = value; }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public Range Range
            {
               // The range the decision's tags are compiled over, set by Run before the first
               // pass.
               get { return range; }
               set { range = value; }
            }

            #endregion Properties 

            #region Fields (4)

            /// <summary>
            /// 
            /// </summary>
            private ITagProfileCompiler compiler = null;

            /// <summary>
            /// 
            /// </summary>
            private string expression = string.Empty;

            /// <summary>
            /// 
            /// </summary>
            private bool replaced = false;

            /// <summary>
            /// 
            /// </summary>
            private bool alreadyReplaced = false;

            /// <summary>
            /// 
            /// </summary>
            private bool runAgain = false;

            /// <summary>
            /// 
            /// </summary>
            private Range range = null;

            #endregion Fields 

            #region Constructors (1)

            /// <summary>
            /// 
            /// </summary>
            /// <param name="compiler"></param>
            public ReplaceEvaluatorHandler(ITagProfileCompiler compiler, string expression)
            {
               this.compiler = compiler;
               this.expression = expression;
            }

            #endregion Constructors 

				#region IReplacingCallback Members (1)

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
					// Processes at most one match per pass and signals Run to search again.
					if (alreadyReplaced)
					{
						runAgain = true;
						return ReplaceAction.Stop;
					}

					ReplaceAction rv = ReplaceAction.Skip;

					replaced = true;
					alreadyReplaced = true;

					// The marker is cleared by default. The value path below overrides this with
					// the tag value.
					args.Replacement = string.Empty;

					Node matchNode = args.MatchNode;
					List list = null;

					// A neighbouring list is found in the previous or next paragraph so inserted
					// list items can be joined to it.
					if (matchNode is Paragraph || matchNode.ParentNode is Paragraph)
					{
						var para = matchNode is Paragraph ? matchNode as Paragraph : matchNode.ParentNode as Paragraph;
						if (para.PreviousSibling is Paragraph && (para.PreviousSibling as Paragraph).IsListItem)
							list = (para.PreviousSibling as Paragraph).ListFormat.List;
						else if (para.NextSibling is Paragraph && (para.NextSibling as Paragraph).IsListItem)
							list = (para.NextSibling as Paragraph).ListFormat.List;
					}

					DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
					builder.MoveTo(args.MatchNode);
					// show the tag we chose to show:
					if (compiler.Tag is ChoiceTag && (compiler.Tag as ChoiceTag).Decision != null && (compiler.Tag as ChoiceTag).Decision is ITagEx && ((compiler.Tag as ChoiceTag).Decision as ITagEx).DataEx != null)
					{
						string errors = string.Empty;
						string uniqueFilename = Guid.NewGuid().ToString() + FileSystemLayer.GetExtension(compiler.Document.Name);
						byte[] buffer = ((compiler.Tag as ChoiceTag).Decision as ITagEx).DataEx as byte[];
						IDocumentInfo di = new EmptyDocumentInfo(uniqueFilename, compiler.Document, compiler.Tag, buffer);
						string filename = FileSystemLayer.GetTempFileName(".docx");
						bool ispreprocessed = TagHelper.IsPreprocessed(di, ref filename);
						// if the file isnt a temp file, get a temp copy:
						if (!ispreprocessed)
						{
							filename = TagHelper.DataExToFilename(buffer);
						}

						TagDocumentPreprocessorManager processor = new TagDocumentPreprocessorManager();
						// A preprocessing failure is logged and the marker is skipped.
						if (!processor.Preprocess(di, ref filename, out errors))
						{
                     CMSLogger.Logger.Error(errors);
							return ReplaceAction.Skip;
						}
						if (!ispreprocessed)
						{
							CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
						}

						Document doc = TagDocument.OpenDocument(ref filename);

						// since we are dealing with nodes on a potentially new page, simply insert our document on the document list from this point on:
						Regex regexNoLine = new Regex(SpecialTagConstants.NOLINE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
						// Here the NOLINE pattern is tested on the chosen document's text. When
						// that text starts with it, the marker's paragraph is removed.
						Match m = regexNoLine.Match(doc.Range.Text);
						if (m.Success && doc.Range.Text.StartsWith(m.Value))
						{
							args.Replacement = string.Empty;
							if (args.MatchNode.ParentNode != null)
							{
								builder.CurrentParagraph.Remove();
							}
						}
						else
						{
							List<Run> runs = new List<Run>();
							// With the configuration flag on, insertion uses source formatting
							// without the two extra options. Otherwise both are turned on.
							if (CMSConfigurationSettings.GetConfigBoolean("cms.cre2193.feature.locked", false))
							{
								replaced = PrimitiveTagHelper.InsertDocument(doc, args.MatchNode.Document as Document, ref matchNode, args.Match.Value, ref runs, InsertFormatting.UseSourceFormatting, false, false);
							}
							else
							{
								// With CRE2193 we will use the surrounding paragraph formatting.
								replaced = PrimitiveTagHelper.InsertDocument(doc, args.MatchNode.Document as Document, ref matchNode, args.Match.Value, ref runs, InsertFormatting.UseSourceFormatting, true, true);

								if (runs.Count != 0 && runs[0].ParentParagraph != null)
								{
									var runParagraph = runs[0].ParentParagraph;
									var bodyParagraph = doc.FirstSection.Body.FirstParagraph;

									// Only when the inserted document starts with a list item: if
									// a neighbouring list was found, the first inserted paragraph
									// joins it.
									if (doc.FirstSection.Body.FirstParagraph.IsListItem)
									{
										if (list == null)
										{
											list = runParagraph.ListFormat.List;
										}
										else
										{
											runParagraph.ListFormat.List = list;
										}
									}
								}
							}

							// now remove the unload:
							matchNode.Range.Replace(new Regex(expression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), string.Empty, new FindReplaceOptions(new SimpleTextReplacementHandler(string.Empty)));
						}
					}
					else
					{
						// Without a document decision the marker text is simply replaced by the
						// tag value.
						args.Replacement = compiler.Tag.Value;
						rv = ReplaceAction.Replace;
					}

					// compile the tags of the chosen component over the working range:
					if (compiler.Tag is ChoiceTag && (compiler.Tag as ChoiceTag).Decision != null && (compiler.Tag as ChoiceTag).Decision.Tags.Count != 0)
					{
						List<ITag> decisionTags = TagHelper.Add(compiler.Tags, (compiler.Tag as ChoiceTag).Decision.Tags, false);
						decisionTags.RemoveAll(t => tagsToExclude.Any(s => t.Data.Contains(s)));
						TagHelper.Remove(compiler.Tag, decisionTags);

						TagDocumentCompiler worker = new TagDocumentCompiler();
						bool dirty = false;
						Range choiceRange = range;
						ICompilerState state = compiler.State;
						// Compiles over the saved working range in the parent document, sharing
						// the compiler state.
						worker.Compile(compiler.Document, decisionTags, ref choiceRange, builder.Document, ref state, ref dirty);
						// If the nested compile changed anything, Skip discards the value
						// replacement chosen above.
						if (dirty && rv != ReplaceAction.Skip)
						{
							rv = ReplaceAction.Skip;
						}
					}

					return rv;
				}
				#endregion
            }

			#endregion Nested Types 
		}

		/// <summary>
		/// 
		/// </summary>
		private class ForeachCompiler : InnerCompilerBase
		{
			#region Fields (5) 

			/// <summary>
			/// A format string with Source and Id placeholders, chosen between the block and inline
			/// marker patterns.
			/// </summary>
			private string expression = string.Empty;

			private bool retainParentFormat = true;

			/// <summary>
			/// Block foreach marker pattern. Example: Source "a" and Id 9 give
			/// "&lt;:aforeach9&gt;".
			/// </summary>
			public static readonly string FOREACH_EXPRESSION = "<:{0}foreach{1}>";
			public static readonly string INLINE_FOREACH_EXPRESSION = "<:{0}inlineforeach{1}>";

			/// <summary>
			/// Separator keywords. A separator made only of repeats of one keyword, in any case,
			/// becomes line breaks, page breaks or tab characters.
			/// </summary>
			private static readonly string NEWLINE = "newline";
			private static readonly string NEWPAGE = "newpage";
			private static readonly string TAB = "tab";
			private static readonly string SEPARATOR = "separator";

			private static readonly string TABTEXT = "\t";

			#endregion Fields 

			#region Constructors (2) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="assembledTags"></param>
			public ForeachCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState state, bool retainParentFormat = false) : this(documentInfo, tag, tags, ref state, FOREACH_EXPRESSION, false)
			{
				// Chains to the main constructor with the block pattern, then overwrites the
				// retention flag with this argument.
				this.retainParentFormat = retainParentFormat;
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="documentInfo"></param>
			/// <param name="tag"></param>
			/// <param name="assembledTags"></param>
			public ForeachCompiler(IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState state, string expression, bool retainParentFormat = false) : base(documentInfo, tag, tags, ref state)
			{
				this.expression = expression;
				this.retainParentFormat = retainParentFormat;
			}

			#endregion Constructors 

			#region ITagProfileCompiler Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="range"></param>
			/// <returns></returns>
			public override int Run(Range range)
			{
				// Fills the stored pattern with this tag's Source and Id to get the marker to
				// search for.
				string expression = string.Format(this.expression, this.Tag.Source, this.Tag.Id);

				Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
				// The handler receives the retention flag, which is passed on to every
				// InsertDocument call.
				ForeachCompiler.ReplaceEvaluatorHandler rh = new ForeachCompiler.ReplaceEvaluatorHandler(this, retainParentFormat);
				range.Replace(regex, "", new FindReplaceOptions(rh));

				// Each pass handles one marker and stops at the next; the loop repeats until a
				// pass needs no rerun.
				while (rh.RunAgain)
				{
					rh.RunAgain = rh.AlreadyReplaced = false;
					range.Replace(regex, "", new FindReplaceOptions(rh));
				}

				return rh.Replaced ? 1 : 0;
			}

			// Nested Types (1) 

			/// <summary>
			/// 
			/// </summary>
			private class ReplaceEvaluatorHandler : IReplacingCallback
			{
				#region Properties (4) 

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool Replaced
				{
					get { return replaced; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool RunAgain
				{
					get { return runAgain; }
					set { runAgain = value; }
				}

				/// <summary>
				/// 
				/// </summary>
				/// <returns></returns>
				public bool AlreadyReplaced
				{
					get { return alreadyReplaced; }
					set { alreadyReplaced = value; }
				}

				public bool RetainParentFormatting
				{
					get
					{
						return retainParentFormatting;
					}
					set
					{
						retainParentFormatting = value;
					}
				}

				#endregion Properties 

				#region Fields (5) 

				/// <summary>
				/// 
				/// </summary>
				private ITagProfileCompiler compiler = null;

				/// <summary>
				/// 
				/// </summary>
				private bool replaced = true;

				/// <summary>
				/// 
				/// </summary>
				private bool alreadyReplaced = false;

				/// <summary>
				/// 
				/// </summary>
				private bool runAgain = false;

				/// <summary>
				/// 
				/// </summary>
				private bool retainParentFormatting = false;

				#endregion Fields 

				#region Constructors (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="compiler"></param>
				public ReplaceEvaluatorHandler(ITagProfileCompiler compiler, bool retainParentFormatting)
				{
					this.compiler = compiler;
					this.retainParentFormatting = retainParentFormatting;
				}

				#endregion Constructors 
				#region IReplacingCallback Members (1) 

				/// <summary>
				/// 
				/// </summary>
				/// <param name="args"></param>
				/// <returns></returns>
				public ReplaceAction Replacing(ReplacingArgs args)
				{
					// A second match in one pass stops the search and sets RunAgain.
					if (alreadyReplaced)
					{
						runAgain = true;
						return ReplaceAction.Stop;
					}

					replaced = true;
					alreadyReplaced = true;

					DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
					builder.MoveTo(args.MatchNode);
					// its outdated, but needed to support:
					ForeachDataEx edata = ((ITagEx)compiler.Tag).DataEx as ForeachDataEx;
					// With no usable template bytes, the marker is replaced by the tag's plain
					// value.
					if (edata == null || edata.Data == null || edata.Data.Length == 0 || TagHelper.DataExToDocument(edata.Data) == null)
					{
						args.Replacement = compiler.Tag.Value;
						return ReplaceAction.Replace;
					}

					Dictionary<int, List<ITag>> keyvalues = edata.Tags;
					// An empty item collection removes the marker entirely.
					if (keyvalues == null || keyvalues.Count == 0)
					{
						args.Replacement = string.Empty;
						return ReplaceAction.Replace;
					}

					// The parent's state is used only for the inline primitive passes. Each item's
					// full compile gets its own fresh state.
					ICompilerState parentState = compiler.State;

					Node matchNode = args.MatchNode;

					List list = null;

					if (matchNode is Paragraph || matchNode.ParentNode is Paragraph)
					{
						var para = matchNode is Paragraph ? matchNode as Paragraph : matchNode.ParentNode as Paragraph;
						if (para.PreviousSibling is Paragraph && (para.PreviousSibling as Paragraph).IsListItem)
							list = (para.PreviousSibling as Paragraph).ListFormat.List;
						else if (para.NextSibling is Paragraph && (para.NextSibling as Paragraph).IsListItem)
							list = (para.NextSibling as Paragraph).ListFormat.List;
					}

					// Inline tags carry their separator directly. Block tags read a "separator"
					// variable from the tag name through TagHelper.GetVariable.
					string separator = compiler.Tag is InlineForeachTag ? ((InlineForeachTag)compiler.Tag).Separator : TagHelper.GetVariable(SEPARATOR, compiler.Tag.Name);
					int index = -1;
					// index counts every key, including items whose preprocessing fails, so
					// separator placement still follows collection positions.
					foreach (int key in keyvalues.Keys)
					{
						index++;

						string errors = string.Empty;
						string uniqueFilename = Guid.NewGuid().ToString() + FileSystemLayer.GetExtension(compiler.Document.Name);
						// Each item gets its own fresh copy of the same template, so items never
						// share edited nodes.
						IDocumentInfo di = new EmptyDocumentInfo(uniqueFilename, compiler.Document, compiler.Tag, edata.Data);
						string filename = FileSystemLayer.GetTempFileName(".docx");

						bool ispreprocessed = TagHelper.IsPreprocessed(di, ref filename);
						// if the file isnt a temp file, get a temp copy:
						if (!ispreprocessed)
						{
							filename = TagHelper.DataExToFilename(edata.Data);
						}

						TagDocumentPreprocessorManager processor = new TagDocumentPreprocessorManager();
						if (!processor.Preprocess(di, ref filename, out errors))
						{
                     CMSLogger.Logger.Error(errors);
							// An item whose preprocessing fails is logged and left out, but index
							// has already moved past it.
							continue;
						}
						if (!ispreprocessed)
						{
							CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
						}

						Document doc = TagDocument.OpenDocument(ref filename);

						// compile all sub tags of this item in the sub document:
						TagDocumentCompiler worker = new TagDocumentCompiler();
						ICompilerState state = new CompilerState();
						// Item tags are merged into the parent tags, so the item's values apply in
						// its sub-document.
						List<ITag> currenttags = TagHelper.Add(compiler.Tags, keyvalues[key], false);
						bool dirty = false;
						Range range = doc.Range;
						if (worker.Compile(di, currenttags, ref range, doc, ref state, ref dirty) == false)
						{
                     CMSLogger.Logger.ErrorFormat("Problems compiling iterative foreach document for {0}:{1}", compiler.Document.Name, compiler.Tag.Name);
						}

						if (compiler.Tag is InlineForeachTag)
						{
							List<ITag> inlinetags = new List<ITag>();
							// Inline foreach also replaces each item tag as a primitive over the
							// sub-document range.
							foreach (ITag itag in keyvalues[key])
							{
								dirty &= new PrimitiveCompiler(di, itag, currenttags, ref parentState).Run(range) != 0;
							}
						}

						List<Node> nodesToRemove = new List<Node>();
						string textToReplace = args.Match.Value;
						// Every item after the first first gets a separator. Its insertion target
						// becomes the removal marker written with that separator, since the
						// original marker text was consumed by the first item.
						if (index != 0)
						{
							string separator2 = separator;
							// Spaces are ignored when comparing. With three items and the
							// comma-and form, item 1 gets ", " and item 2 gets " and ", giving "A,
							// B and C". Positions are counted against edata.Collection.Count.
							if(string.Compare(separator.Replace(" ", string.Empty), SpecialTagConstants.COMMA_AND, true) == 0)
							{
								separator2 = (index == edata.Collection.Count - 1) ? " and " : ", ";
							}
							else if(string.Compare(separator.Replace(" ", string.Empty), SpecialTagConstants.COMMA_OR, true) == 0)
							{
								separator2 = (index == edata.Collection.Count - 1) ? " or " : ", ";
							}

							// Remembers the last run of the current composite node so an inline
							// separator can take the same font.
							Run seprunlast = matchNode is CompositeNode ? (matchNode as CompositeNode).ChildNodes[(matchNode as CompositeNode).Count - 1] as Run : null;
							AppendSeparator(builder, separator2, ref matchNode);
							
							if(compiler.Tag is InlineForeachTag)
							{
								// The run just before the new insertion point holds the separator
								// text and takes the remembered font.
								Run seprunlast1 = matchNode != null ? matchNode.PreviousSibling as Run : null;
								if(seprunlast != null && seprunlast1 != null)
								{
									TagHelper.SetFont(seprunlast1.Font, seprunlast.Font);
								}
							}

							textToReplace = SpecialTagConstants.TOBEREMOVEDMARKER;
						}

						List<Run> runs = new List<Run>();
						List<Node> removedNodes = new List<Node>();
						// Remembers the insertion point so the code can tell whether
						// InsertDocument moved it.
						Node before = matchNode;
						// Inserts the compiled item in place of textToReplace. matchNode, runs and
						// removedNodes are updated through ref parameters.
						replaced = PrimitiveTagHelper.InsertDocument(doc, args.MatchNode.Document as Document, ref matchNode, textToReplace, ref runs, ref removedNodes, InsertFormatting.UseSourceFormatting, retainParentFormatting, true);

						if (runs.Count != 0 && runs[0].ParentParagraph != null)
						{
							var runParagraph = runs[0].ParentParagraph;
							var bodyParagraph = doc.FirstSection.Body.FirstParagraph;

							// List items in the item body join the neighbouring list if one was
							// found. Otherwise the first item's list is remembered for later
							// items.
							if (doc.FirstSection.Body.FirstParagraph.IsListItem)
							{
								if (list == null)
								{
									list = runParagraph.ListFormat.List;
								}
								else
								{
									runParagraph.ListFormat.List = list;
								}
							}

							// If the body paragraph has leftindentation we must check to see if we should use 
							// it and not the run paragraph's indentation
							// This only applies to one liner foreach bodies... tbd multiline bodies though
							if (!CMSConfigurationSettings.GetConfigBoolean("cms.cre2193.feature.locked", false))
							{
								// since this has the potential to mess up presigned documents, allow only when
								// retainparent formatting is false (only when the body itself doesnt contain
								// paragraph): 
								if (retainParentFormatting == false)
								{
									runParagraph.ParagraphFormat.FirstLineIndent = bodyParagraph.ParagraphFormat.FirstLineIndent;
									runParagraph.ParagraphFormat.LeftIndent = bodyParagraph.ParagraphFormat.LeftIndent;
								}
							}
						}

						// If the insertion point did not move but nodes were removed, the next
						// item continues after the last removed node, as long as the sub-document
						// was not empty.
						if (matchNode != null && before == matchNode && removedNodes.Count != 0)
						{
							// in case we got empty runs, dont delete all of them since the
							// function above would start inserting the next document at the
							// begining:
							if (AsposeSaveHelper.IsEmpty(doc) == false)
							{
								// more appropriate for iterative since a lot of the
								// time node would be an empty run:
								matchNode = removedNodes[removedNodes.Count - 1];
							}
						}
					}

					// Every page-break marker in the whole document is collected without changing
					// the text.
					PageBreakReplacementHandler rh = new PageBreakReplacementHandler();
					args.MatchNode.Document.Range.Replace(new Regex(SpecialTagConstants.PAGEBREAKTOBEREMOVEDMARKER_REGEX, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), string.Empty, new FindReplaceOptions(rh));
					Document document = args.MatchNode.Document as Document;
					DocumentBuilder builder1 = new DocumentBuilder(document);
					// A real page break is inserted at each collected marker. The markers are
					// removed in a second loop, only after all breaks are placed.
					foreach (Node node in rh.matches)
					{
						builder1.MoveTo(node);
						builder1.InsertBreak(BreakType.PageBreak);
					}
					foreach (Node node in rh.matches)
					{
						node.Remove();
					}

					// Removes the first sibling whose text is exactly the removal marker left by
					// the last separator.
					if (matchNode.ParentNode != null)
					{
						foreach (Node node in matchNode.ParentNode)
						{
							if (string.Compare(node.Range.Text, SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
							{
								node.Remove();
								break;
							}
						}
					}

					// Everything was inserted by hand, so the marker is cleared and Skip keeps
					// Aspose from replacing anything more.
					args.Replacement = string.Empty;
					return ReplaceAction.Skip;
				}
				#endregion

				/// <summary>
				/// Inserts a separator into a paragraph and returns its last node. Empty, newline,
				/// newpage, tab and plain-text separators are handled in that order. Marker runs
				/// written into empty paragraphs are added to removeNodes.
				/// </summary>
				private Node AppendSeparator(DocumentBuilder builder, string separator, ref CompositeNode insertParagraph, ref List<Node> removeNodes)
				{
					if (String.IsNullOrEmpty(separator))
					{
						builder.MoveTo(insertParagraph);
						// An empty separator becomes a new paragraph. If that paragraph has no
						// children, a removal marker is written into it so it still has content.
						insertParagraph = builder.InsertParagraph();
						// Always ensure that the paragraphs has the marker as it could be deleted if the 'foreach' has no content
						// There appears to be a problem NOT adding the NewLine marker if it's a horizontal foreach...
						if (insertParagraph.ChildNodes.Count == 0)
						{
							builder.MoveTo(insertParagraph);
							builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
							removeNodes.Add(insertParagraph.LastChild);
						}
						return insertParagraph.LastChild;
					}

					Regex regex = new Regex(NEWLINE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int newlinecount = regex.Matches(separator).Count;
					// Counts case-insensitive keyword hits and requires them to make up the whole
					// text. Example: "newlinenewline" gives two paragraphs, while "newline x"
					// fails the length test and is treated as text.
					if (newlinecount != 0 && newlinecount * NEWLINE.Length == separator.Length)
					{
						for (int i = 0; i < newlinecount; i++)
						{
							this.AppendSeparator(builder, String.Empty, ref insertParagraph, ref removeNodes);
						}
						// Always ensure that the paragraphs has the marker as it could be deleted if the 'foreach' has no content
						// There appears to be a problem NOT adding the NewLine marker if it's a horizontal foreach...
						if (insertParagraph.ChildNodes.Count == 0)
						{
							builder.MoveTo(insertParagraph);
							builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
							removeNodes.Add(insertParagraph.LastChild);
						}
						return insertParagraph.LastChild;
					}

					regex = new Regex(NEWPAGE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int newpagecount = regex.Matches(separator).Count;
					if (newpagecount != 0 && newpagecount * NEWPAGE.Length == separator.Length)
					{
						for (int i = 0; i < newpagecount; i++)
						{
							// Each page break is built in a scratch document, imported, and
							// inserted after the current paragraph. The insertion point then moves
							// to the following sibling when there is one.
							DocumentBuilder inner = new DocumentBuilder();
							inner.InsertBreak(BreakType.PageBreak);
							Node imp = inner.Document.FirstSection.Body.FirstParagraph.FirstChild;
							NodeImporter breakImporter = new NodeImporter(inner.Document, builder.Document, ImportFormatMode.UseDestinationStyles);
							imp = breakImporter.ImportNode(imp, true);
							builder.MoveTo(insertParagraph);
							insertParagraph = insertParagraph.InsertAfter(imp, insertParagraph) as CompositeNode;

							if (insertParagraph.NextSibling != null)
							{
								//let the lowlevel code identify the intended next node
								insertParagraph = insertParagraph.NextSibling as CompositeNode;
							}
						}
						// Always ensure that the paragraphs has the marker as it could be deleted if the 'foreach' has no content
						// There appears to be a problem NOT adding the NewLine marker if it's a horizontal foreach...
						if (insertParagraph.ChildNodes.Count == 0)
						{
							builder.MoveTo(insertParagraph);
							builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
							removeNodes.Add(insertParagraph.LastChild);
						}
						return insertParagraph.LastChild;
					}

					regex = new Regex(TAB, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int tabcount = regex.Matches(separator).Count;
					// "tabtab" has length 6, which equals 2 hits times 3 characters, so it becomes
					// two tab characters.
					if (tabcount != 0 && tabcount * TAB.Length == separator.Length)
					{
						string newseparator = string.Empty;
						for (int i = 0; i < tabcount; i++)
						{
							newseparator += TABTEXT;
						}
						separator = newseparator;
					}

					// if we came here it means that the separator is no newline, or newpage so it is probably text with spaces:
					DocumentBuilder b = new DocumentBuilder();
					// Plain text is written in a scratch document with the paragraph's last run
					// font, or the builder's font, then its first node is imported and appended.
					CloneFont(ref b, (insertParagraph.LastChild is Run ? (insertParagraph.LastChild as Run).Font : builder.Font));
					b.Write(separator);
					Node node = (b.Document.Sections[0].Body.FirstChild as CompositeNode).FirstChild;
					NodeImporter importer = new NodeImporter(b.Document, builder.Document, ImportFormatMode.UseDestinationStyles);
					node = importer.ImportNode(node, true);
					return insertParagraph.AppendChild(node);
				}

				private void AppendSeparator(DocumentBuilder builder, string separator, ref Node insertNode)
				{
					// Nothing is inserted when the insertion point is a table.
					if (insertNode is Table)
					{
						return;
					}
					if (String.IsNullOrEmpty(separator))
					{
						// if insertnode (document matchnode) is in a table, then
						// moving to the next node might to throw an InvalidOperationException
						// so try to determine the range:
						try
						{
							// The insertion point may not accept the cursor. The catch moves to
							// the next inline or paragraph sibling, and otherwise to the end of
							// the document.
							builder.MoveTo(insertNode);
						}
						catch (Exception)
						{
							// we might need to add a paragraph, there is no more space for this range (fails):
							if (insertNode.NextSibling is Inline || insertNode.NextSibling is Paragraph)
							{
								builder.MoveTo(insertNode.NextSibling);
							}
							else if (insertNode.NextSibling is Paragraph)
							{
								builder.MoveTo(insertNode.ParentNode);
							}
							else
							{
								builder.MoveToDocumentEnd();
							}
						}

						// A new paragraph separates items. An empty one gets a removal marker, and
						// the insertion point becomes its last child.
						Paragraph p = builder.InsertParagraph();
						// Always ensure that the paragraphs has the marker as it could be deleted if the 'foreach' has no content
						// There appears to be a problem NOT adding the NewLine marker if it's a horizontal foreach...
						if (p.ChildNodes.Count == 0)
						{
							builder.MoveTo(p);
							builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
						}
						insertNode = p.LastChild;
						return;
					}

					Regex regex = new Regex(NEWLINE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int newlinecount = regex.Matches(separator).Count;
					// "newline" repeated n times inserts n paragraphs, through the empty-separator
					// path each time.
					if (newlinecount != 0 && newlinecount * NEWLINE.Length == separator.Length)
					{
						for (int i = 0; i < newlinecount; i++)
						{
							this.AppendSeparator(builder, string.Empty, ref insertNode);
						}
						return;
					}

					regex = new Regex(NEWPAGE, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int newpagecount = regex.Matches(separator).Count;
					if (newpagecount != 0 && newpagecount * NEWPAGE.Length == separator.Length)
					{
						for (int i = 0; i < newpagecount; i++)
						{
							// Each "newpage" writes the page-break marker as separator text. The
							// Replacing method later turns those markers into real page breaks.
							AppendSeparator(builder, SpecialTagConstants.PAGEBREAKTOBEREMOVEDMARKER, ref insertNode);
						}
						return;
					}

					regex = new Regex(TAB, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
					int tabcount = regex.Matches(separator).Count;
					// Tab keywords are swapped for the same number of tab characters and then
					// written like any other text.
					if (tabcount != 0 && tabcount * TAB.Length == separator.Length)
					{
						string newseparator = string.Empty;
						for (int i = 0; i < tabcount; i++)
						{
							newseparator += TABTEXT;
						}
						separator = newseparator;
					}

					// if we came here it means that the separator is no newline, or newpage so it is probably text with spaces:
					CompositeNode insertParent = insertNode.ParentNode;
					// Writes the separator at the insertion point. If that point was the previous
					// removal marker, the marker is removed, and a new marker is written after the
					// separator.
					builder.MoveTo(insertNode);
					builder.Write(separator);
					// clean previous:
					if (string.Compare(insertNode.Range.Text, SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
					{
						insertNode.Remove();
					}
					// The TOBEREMOVEDMARKER is removed at the node replacement level (two or more logic paths use it in this class)
					builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
					// The insertion point moves to the new marker: the last child of a composite
					// node, or the first sibling whose text contains the marker.
					if (insertNode is CompositeNode)
					{
						CompositeNode cn = insertNode as CompositeNode;
						insertNode = cn.LastChild;
					}
					else if (insertParent != null)
					{
						foreach (Node node in insertParent.ChildNodes)
						{
							if (node.Range.Text.IndexOf(SpecialTagConstants.TOBEREMOVEDMARKER, StringComparison.CurrentCultureIgnoreCase) != -1)
							{
								insertNode = node;
								break;
							}
						}
					}
				}

				/// <summary>
				/// Copies the font properties one by one onto the builder's font. Used to give
				/// scratch separator text the neighbouring run's look.
				/// </summary>
				private void CloneFont(ref DocumentBuilder current, Font copy)
				{
					current.Font.AllCaps = copy.AllCaps;
					current.Font.Bidi = copy.Bidi;
					current.Font.Bold = copy.Bold;
					current.Font.BoldBi = copy.BoldBi;
					current.Font.Color = copy.Color;
					current.Font.ComplexScript = copy.ComplexScript;
					current.Font.DoubleStrikeThrough = copy.DoubleStrikeThrough;
					current.Font.Emboss = copy.Emboss;
					current.Font.Engrave = copy.Engrave;
					current.Font.Hidden = copy.Hidden;
					current.Font.HighlightColor = copy.HighlightColor;
					current.Font.Italic = copy.Italic;
					current.Font.ItalicBi = copy.ItalicBi;
					current.Font.Kerning = copy.Kerning;
					current.Font.LocaleId = copy.LocaleId;
					current.Font.LocaleIdBi = copy.LocaleIdBi;
					current.Font.LocaleIdFarEast = copy.LocaleIdFarEast;
					current.Font.Name = copy.Name;
					current.Font.NameAscii = copy.NameAscii;
					current.Font.NameBi = copy.NameBi;
					current.Font.NameFarEast = copy.NameFarEast;
					current.Font.NameOther = copy.NameOther;
					current.Font.NoProofing = copy.NoProofing;
					current.Font.Outline = copy.Outline;
					current.Font.Position = copy.Position;
					current.Font.Scaling = copy.Scaling;
					current.Font.Shadow = copy.Shadow;
					current.Font.Size = copy.Size;
					current.Font.SizeBi = copy.SizeBi;
					current.Font.SmallCaps = copy.SmallCaps;
					current.Font.Spacing = copy.Spacing;
					current.Font.StrikeThrough = copy.StrikeThrough;
					// A user-defined style identifier is not copied.
					if (copy.StyleIdentifier != StyleIdentifier.User) current.Font.StyleIdentifier = copy.StyleIdentifier;
					// The style name is copied only when the builder's document defines a style
					// with that name.
					if (current.Document.Styles[copy.StyleName] != null) current.Font.StyleName = copy.StyleName;
					current.Font.Subscript = copy.Subscript;
					current.Font.Superscript = copy.Superscript;
					current.Font.TextEffect = copy.TextEffect;
					current.Font.Underline = copy.Underline;
					current.Font.UnderlineColor = copy.UnderlineColor;
				}

				// Nested Types (1) 

				/// <summary>
				/// 
				/// </summary>
				private class PageBreakReplacementHandler : IReplacingCallback
				{
					#region Methods (1) 

					/// <summary>
					/// 
					/// </summary>
					/// <param name="args"></param>
					/// <returns></returns>
					public ReplaceAction Replacing(ReplacingArgs args)
					{
						// Only matches in Run nodes are recorded. Skip leaves the text as it is
						// for the caller to handle.
						if (args.MatchNode is Run)
						{
							matches.Add(args.MatchNode as Run);
						}
						return ReplaceAction.Skip;
					}
					#endregion

					/// <summary>
					/// Runs holding page-break markers, in the order the replace pass found them.
					/// </summary>
					public List<Run> matches = new List<Run>();
				}
			}

			#endregion Nested Types 
		}

		/// <summary>
		/// 
		/// </summary>
		public class SimpleTextReplacementHandler : IReplacingCallback
		{
			#region Fields (2) 

			/// <summary>
			/// The fixed text every match is replaced with.
			/// </summary>
			private string value = string.Empty;
			/// <summary>
			/// Pattern built on first use and cached for all instances. A new Regex object is still
			/// built on each read of ReplaceAllRegex.
			/// </summary>
			private static string illegalReplaceAllCharactersExpression;

			#endregion Fields

			/// <summary>
			/// 
			/// </summary>
			/// <param name="value"></param>
			public SimpleTextReplacementHandler(string value)
			{
				this.value = value;
			}

			#region IReplacingCallback Members (1) 

			/// <summary>
			/// 
			/// </summary>
			/// <param name="args"></param>
			/// <returns></returns>
			public ReplaceAction Replacing(ReplacingArgs args)
			{
				// Every match is replaced by the same value regardless of what it matched.
				args.Replacement = value;
				return ReplaceAction.Replace;
			}

			public static Regex ReplaceAllRegex
			{
				get
				{
					// Builds a pattern of the form "[^X]*", where X is the configured character
					// list. Example: a list "ab" matches any stretch of characters other than a
					// and b, including an empty stretch.
					if (illegalReplaceAllCharactersExpression == null) { illegalReplaceAllCharactersExpression = string.Format(@"[^{0}]*", CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.aspose.illegal.regex.characters", "\u000C")); }
					return new Regex(illegalReplaceAllCharactersExpression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
				}
			}

			#endregion
		}
		#endregion Nested Types
	}
}
