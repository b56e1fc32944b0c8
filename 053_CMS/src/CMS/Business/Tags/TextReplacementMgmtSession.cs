using System;
using System.Collections.Generic;
using System.IO;
using CMS.Business.Archive;
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Tag;
using CMS.Business.Util;
using CMS.Data.Archive;

namespace CMS.Business.Tags
{
    /// <summary>
    /// Server session "TextReplacementMgmtSession": the text replacements of a record built by
    /// TextReplacementManager, the full set of a record kept in 036's TextReplacementPersistence
    /// cache (when cms.cached.textreplacements is on), and the answers saved for a record as the
    /// "{infoId}.answers" document in the root folder of the answer-templates library.
    /// </summary>
    public class TextReplacementMgmtSession : AMgmtSession, ITextReplacementMgmtSession
    {
        private readonly TextReplacementManager manager = new TextReplacementManager();

        public override string Name { get { return TextReplacementConstants.SESSION; } }

        /// <summary>
        /// The server builds text replacements itself, as TextReplacementUtil expects of it.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            TextReplacementUtil.Instance.TextReplacementManager = manager;
            return true;
        }

        public byte[] GetTextReplacementObjectRaw(IInfo info)
        {
            return GetRaw(info as IDataDrivenInfo, null, null);
        }

        public byte[] GetTextReplacementObjectRaw(IDDInfoDescriptor infoDes)
        {
            return GetTextReplacementObjectSubsetRaw(infoDes, null, null);
        }

        public byte[] GetTextReplacementObjectRaw(IDDInfoDescriptor infoDes, byte[] documentTagsRaw)
        {
            return GetTextReplacementObjectSubsetRaw(infoDes, null, documentTagsRaw);
        }

        public byte[] GetTextReplacementObjectSubsetRaw(IDDInfoDescriptor infoDes, IDDInfoDescriptor subInfoDes, byte[] documentTagsRaw)
        {
            return GetRaw(Find(infoDes), Find(subInfoDes), documentTagsRaw);
        }

        public TextReplacementObject GetTextReplacementObject(IDDInfoDescriptor infoDes)
        {
            return GetTextReplacementObject(Find(infoDes));
        }

        public TextReplacementObject GetTextReplacementObject(IInfo info)
        {
            byte[] raw = GetRaw(info as IDataDrivenInfo, null, null);
            return raw == null ? null : ZipUtil.DecompressSerialisedBytes<TextReplacementObject>(raw);
        }

        /// <summary>
        /// Reads the "key:value" lines of the record's answers document; keys compare without
        /// regard to case. No library, root folder or document gives no answers.
        /// </summary>
        public Dictionary<string, string> LoadAnswers(InfoLite info)
        {
            var answers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindByName(StandardLibraryNames.ANSWER_TEMPLATES);
            if (libraries.Count == 0)
            {
                return answers;
            }
            List<IFolderInfo> roots = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(libraries[0].ID);
            if (roots.Count != 1)
            {
                return answers;
            }
            foreach (IDocumentInfo doc in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(string.Format("{0}.answers", info.infoId)))
            {
                if (doc.FolderID != roots[0].ID)
                {
                    continue;
                }
                foreach (string line in File.ReadAllLines(AssembledDocumentFactory.DownloadDocument(doc)))
                {
                    int index = line.IndexOf(':');
                    if (index != -1)
                    {
                        answers[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
                break;
            }
            return answers;
        }

        public void PurgeTextReplacementObject(IDDInfoDescriptor infoDes)
        {
            TextReplacementPersistence.Instance.Delete(infoDes.ID, infoDes.ModelId);
        }

        public void PurgeTextReplacementObject(IInfo info)
        {
            TextReplacementPersistence.Instance.Delete(info.ID, info.ModelId);
        }

        /// <summary>
        /// The compressed replacements of a record. Only a record's full set (no sub-record, no
        /// document tags) is read from and saved to the cache, with the records it holds values
        /// of as its dependencies.
        /// </summary>
        private byte[] GetRaw(IDataDrivenInfo info, IDataDrivenInfo subInfo, byte[] documentTagsRaw)
        {
            if (info == null)
            {
                return null;
            }
            bool whole = subInfo == null && documentTagsRaw == null;
            byte[] cached = whole ? TextReplacementPersistence.Instance.Find(info.ID, info.ModelId) : null;
            if (cached != null)
            {
                return cached;
            }
            TextReplacementObject replacements = manager.GetTextReplacements(info, subInfo, null, documentTagsRaw, LoadAnswers(InfoLite.Instance(info)));
            if (replacements == null)
            {
                return null;
            }
            return whole
                ? TextReplacementPersistence.Instance.Save(info.ID, info.ModelId, replacements, replacements.DependencyList)
                : ZipUtil.SerialiseAndCompressToBytes(replacements);
        }

        /// <summary>
        /// The record a descriptor names: a case or client through their sessions, any other
        /// model through the entity session.
        /// </summary>
        private static IDataDrivenInfo Find(IDDInfoDescriptor infoDes)
        {
            if (infoDes == null)
            {
                return null;
            }
            if (infoDes is ICaseInfoDescriptor)
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID) as IDataDrivenInfo;
            }
            if (infoDes is IClientInfoDescriptor)
            {
                return ClientMgmtSessionSingleton.Session.GetClientByID(infoDes.ID);
            }
            return EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID);
        }
    }
}
