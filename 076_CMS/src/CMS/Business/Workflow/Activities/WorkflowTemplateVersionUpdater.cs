/*
 * Rewrites a workflow XOML file in place so that it names the current activity library versions
 * and the current activity class names. One shared instance builds a map once, from each ancestor
 * type name of the loaded version-2 activities to that activity's class name.
 * Upgrade(IDocumentInfo) downloads the document to a local path. For files the current user owns
 * on this machine, it first clears the read-only flag, then passes the path to Upgrade(string).
 * That overload reads the file line by line, applies the version and name replacements, and writes
 * the file back only when some pattern matched.
 */
namespace CMS.Business.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Reflection;

    using CMS.Ui.Workflow.Designer;
    using CMS.Ui.Util;
    using CMS.Business.Security;
    using CMS.Ui.Doc;
    using CMS.Ui.Doc.Controller;
    using CMS.Business.Doc;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;

    public class WorkflowTemplateVersionUpdater
    {
        /// <summary>
        /// The character class has no comma, so a match stops at the end of the version text and
        /// leaves any following ", Culture=..." part of an assembly-qualified name untouched.
        /// </summary>
        private static string ACTIVITY_LIBRARY_VERSION_EXPRESSION = "PellaTra, Version=([a-z0-9\\.]+?)+";
        private static string ACTIVITY_BASE_LIBRARY_VERSION_EXPRESSION = "CMSWorkflowActivityBaseLibrary, Version=([a-z0-9\\.]+?)+";

        /// <summary>
        /// Matches a prefixed element name such as "ns2:OldActivity " together with the single
        /// space, dot or closing bracket that ends it; Upgrade strips the prefix and that last
        /// character.
        /// </summary>
        private static string ACTIVITY_EXPRESSION = "ns([0-9])+\\:([a-z0-9])+[ .>]";

        private static string ACTIVITY_LIBRARY_VERSION = "PellaTra, Version={0}";
        private static string ACTIVITY_BASE_LIBRARY_VERSION = "CMSWorkflowActivityBaseLibrary, Version={0}";

        public static WorkflowTemplateVersionUpdater Instance
        {
            get
            {
                return instance;
            }
        }
        
        /// <summary>
        /// Created on first use of the class, so the mappings reflect only the activities
        /// ActivityLoader holds at that moment.
        /// </summary>
        private static readonly WorkflowTemplateVersionUpdater instance = new WorkflowTemplateVersionUpdater();
        private Dictionary<string, string> mappings = new Dictionary<string, string>();

        private WorkflowTemplateVersionUpdater()
        {
            List<IActivityInfo> activities = ActivityLoader.Instance.Activities;
            
            // now we want a map between oldName/prefix and the current name - for updating
            foreach (IActivityInfo item in activities)
            {

                // Only version-2 activity infos with at least one ancestor contribute; names of
                // other activities are left unchanged in the XOML.
                IActivityInfoV2 v2 = item as IActivityInfoV2;
                if ( v2 == null || v2.Ancestry.Count == 0)
                { 
                    continue;
                }
                
                foreach (Type type in v2.Ancestry)
                {
                    // Keys are short type names without namespace; if two activities list the same
                    // ancestor, the one enumerated later wins.
                    mappings[type.Name] = item.GetType().Name;
                }
               
            }
        }

        /// <summary>
        /// update the xoml given by the document to the latest xoml
        /// </summary>
        /// <param name="documentInfo"></param>
        public bool Upgrade(IDocumentInfo documentInfo)
        {
            
            string xoml = DocumentController.DownloadDocument(documentInfo, null);

            // Only a document owned by the logged-on user and located on this machine has its
            // attributes touched; other documents are passed on as they are.
            if (documentInfo.Owner == CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID  && CMS.Business.Doc.FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
			{
				if ((File.GetAttributes(xoml) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					try
					{
						// Setting Normal clears every attribute, not only read-only; if this
						// throws, the error is logged and the upgrade is not attempted.
						File.SetAttributes(xoml, FileAttributes.Normal);
					}
					catch (Exception e)
					{
                        CMSLogger.Logger.Error(e);
						return false;
					}
				}
			}

            return Upgrade(xoml);
        }

        /// <summary>
        /// Returns false only when the file does not exist; otherwise it returns true, whether or
        /// not anything changed.
        /// </summary>
        public bool Upgrade(string xoml)
        {
            if (!FileSystemLayer.FileExists(xoml))
            {
                return false;
            }

            // Both replacement strings carry the version of the assembly containing this class, so
            // every matched library reference is stamped with this build's version.
            string ACTIVITY_LIBRARY_VERSION_UPDATE = string.Format(ACTIVITY_LIBRARY_VERSION, Assembly.GetExecutingAssembly().GetName().Version);
            string ACTIVITY_BASE_LIBRARY_VERSION_UPDATE = string.Format(ACTIVITY_BASE_LIBRARY_VERSION, Assembly.GetExecutingAssembly().GetName().Version);

            TextReader t = new StreamReader(xoml, Encoding.UTF8);
            bool shouldSave = false;
            StringBuilder builder = new StringBuilder();
            string line = t.ReadLine();

            while (line != null)
            {
                
                // replace ActivityLibrary version in a single place
                MatchCollection matches = Regex.Matches(line,
                    ACTIVITY_LIBRARY_VERSION_EXPRESSION, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                
                // Any match sets shouldSave, even when the version found already equals the
                // current one.
                foreach (Match match in matches)
                {
                    line = line.Replace(match.Value, ACTIVITY_LIBRARY_VERSION_UPDATE);
                    shouldSave = true;
                }

                // replace ActivityBaseLibrary version in a single place
                matches = Regex.Matches(line,
                    ACTIVITY_BASE_LIBRARY_VERSION_EXPRESSION, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                
                foreach (Match match in matches)
                {
                    line = line.Replace(match.Value, ACTIVITY_BASE_LIBRARY_VERSION_UPDATE);
                    shouldSave = true;
                }

                // replace all activities in every ActivityLibrary
                matches = Regex.Matches(line, ACTIVITY_EXPRESSION, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Matches are taken from the line before any replacement; this list stops a name
                // that occurs twice in one line from being processed a second time.
                List<string> replaced = new List<string>();
                foreach (Match match in matches)
                {
                    int i = match.Value.IndexOf(':');
                    
                    if (i == -1)
                    {
                        continue;
                    }
                    // Drops the prefix through the colon and the terminating character: for
                    // "ns2:OldActivity " (length 16, colon at 3) it takes 11 characters from index
                    // 4, giving "OldActivity".
                    string activity = match.Value.Substring(i + 1, match.Value.Length - 1 - (i + 1));
                    if (mappings.ContainsKey(activity) && !replaced.Contains(activity))
                    {
                        // String.Replace changes every occurrence of the name in the line, so a
                        // closing tag on the same line is renamed along with the opening one.
                        line = line.Replace(activity, mappings[activity]);
                        replaced.Add(activity);
                        shouldSave = true;
                    }
                }
                // AppendLine writes Environment.NewLine, so a rewritten file gets the platform's
                // line endings.
                builder.AppendLine(line);
                line = t.ReadLine();
            }
            t.Close();

            if (shouldSave)
            {
                // The file is deleted first because FileMode.OpenOrCreate does not truncate;
                // otherwise a shorter new text would leave old bytes at the end.
                FileSystemLayer.DeleteIfExists(xoml);
                // Encoding.UTF8 makes StreamWriter write a byte-order mark at the start of the
                // file.
                TextWriter tw = new StreamWriter(new FileStream(xoml, FileMode.OpenOrCreate), Encoding.UTF8);
                tw.Write(builder.ToString());
                tw.Flush();
                tw.Close();
            }

            return true;
        }

    }
}
