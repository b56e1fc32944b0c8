/*
 * Converts between the CMS's ways of referring to an entity: a bare integer id, a descriptor, or a
 * full info object. It loads from the case, client, document or generic entity sessions as needed.
 * A bare id carries no type, so lookups try each kind in turn and record in static lists which
 * kind a found id belonged to. Later lookups of that id then go straight to the right session.
 * These lists are shared by all callers and only grow.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;

namespace CMS.Business.Util
{
    public static class ConvertUtil
    {
        /// <summary>
        /// Ids known to be clients, matters or documents; an id is added after a probing lookup
        /// finds it, and entries are never removed.
        /// </summary>
        private static List<int> ClientIds = new List<int>();
        private static List<int> MatterIds = new List<int>();
        private static List<int> DocumentIds = new List<int>();

        //convert objects to id
        public static int ToID(object obj)
        {
            // An int is taken as the id itself; anything unrecognised, including null, gives
            // InfoBase.INVALID_ID.
            if (obj is int)
            {
                return (int)obj;
            }
            else if (obj is IDDInfoDescriptor)
            {
                return (obj as IDDInfoDescriptor).ID;
            }
            else if (obj is IInfo)
            {
                return (obj as IInfo).ID;
            }

            return InfoBase.INVALID_ID;
        }

        //convert objects to DD info descriptor
        public static IDDInfoDescriptor ToDescriptor(this object obj)
        {
            // Checks run in order and the first match wins, so an object implementing several of
            // these interfaces gets the earliest one's descriptor; null matches none and returns
            // null.
            if (obj is int)//id
            {
                return FindDescriptorByPrimaryKey((int)obj);
            }
            else if (obj is IDDInfoDescriptor)//descriptor
            {
                return (obj as IDDInfoDescriptor);
            }
            else if (obj is IDataDrivenCaseInfo)//matter
            {
                return new CaseInfoDescriptor(obj as IDataDrivenCaseInfo);
            }
            else if (obj is IClientInfo)//client
            {
                // Client descriptors also need the unique id parsed from the client info.
                Guid clientUniqueId = EntityUtil.ParseClientUniqueId(obj as IClientInfo);
                return new ClientInfoDescriptor(obj as IClientInfo, clientUniqueId);
            }
            else if (obj is IDocumentInfo)
            {
                return new DocumentInfoDescriptor(obj as IDocumentInfo);
            }
            else if (obj is IDataDrivenInfo)//standard info
            {
                return new DataDrivenEntityInfoDescriptor(obj as IDataDrivenInfo);
            }
            else if (obj is IInfo && ((obj as IInfo).ID != -1 && (obj as IInfo).ID != 0))//very bad fallback
            {
                // Any other info with an id other than -1 or 0 falls back to probing by bare id,
                // which does not use the object's own type.
                return FindDescriptorByPrimaryKey((obj as IInfo).ID);
            }

            return null;
        }

        //convert objects to infos
        public static IInfo ToInfo(string modelId, int id)
        {
            // Unknown model ids return null. Otherwise the model's type picks the session, and
            // document and document shortcut ids, compared ignoring case, both load the document
            // itself.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
            if (model == null)
                return null;
            if (model is IDataDrivenCaseModel)
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(id);
            }
            else if (model is IDataDrivenClientModel)
            {
                return ClientMgmtSessionSingleton.Session.GetClientByID(id);
            }
            else if (String.Compare(model.ID, KnownDataDrivenEntities.DOCUMENT, true) == 0 ||
                        String.Compare(model.ID, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) == 0)
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);
            }

            return EntityUtil.Instance.Session.FindByPrimaryKey(model.ID, id);
        }

        public static IInfo ToInfo(object obj)
        {
            if (obj is int)
            {
                // A bare int is looked up by probing, a descriptor is loaded according to its own
                // type, and an info is returned as is.
                return FindInfoByPrimaryKey((int)obj);
            }
            else if (obj is IDDInfoDescriptor)
            {
                return FindInfoByDescriptor((IDDInfoDescriptor)obj);
            }
            else if (obj is IInfo)
            {
                return (IInfo)obj;
            }

            return null;
        }

        /// <summary>
        /// Probes case, then client, then document; the first hit is returned and its id recorded
        /// in the matching list. For example, an id once found as a matter goes straight to the
        /// case session on every later call.
        /// </summary>
        private static IDDInfoDescriptor FindDescriptorByPrimaryKey(int key)
        {
            IDDInfoDescriptor match = null;

            //was here at least once to lookup clients - and failed to find
            //sort search - so just get client
            if (ClientIds.Contains(key))
            {
                match = ClientMgmtSessionSingleton.Session.GetClientDescriptor(key);
            }
            //was here at least once to lookup matter - and failed to find
            //sort search - so just get matter
            else if (MatterIds.Contains(key))
            {
                match = DDCaseMgmtSession.Session.GetCaseDescriptorById(key);
            }
            else if (DocumentIds.Contains(key))
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(key);
                if (doc != null)
                {
                    match = new DocumentInfoDescriptor(doc);
                }
            }
            else
            {
                //try sort search
                match = DDCaseMgmtSession.Session.GetCaseDescriptorById(key);
                if (match == null)
                {
                    match = ClientMgmtSession.Session.GetClientDescriptor(key);
                    if (match == null)
                    {
                        IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(key);
                        if (doc != null)
                        {
                            match = new DocumentInfoDescriptor(doc);
                            // Only this descriptor lookup records document ids;
                            // FindInfoByPrimaryKey does not.
                            DocumentIds.Add(doc.ID);
                        }
                    }
                    else
                    {
                        ClientIds.Add(match.ID);
                    }
                }
                else
                {
                    MatterIds.Add(match.ID);
                }
            }

            return match;
        }

        /// <summary>
        /// Works like FindDescriptorByPrimaryKey, but an unrecorded id is probed as client, then
        /// case, then document, so an id shared by a client and a matter can resolve differently
        /// here. The invalid id is rejected with a warning before any lookup.
        /// </summary>
        private static IInfo FindInfoByPrimaryKey(int key)
        {
            IInfo match = null;

            if (key == InfoBase.INVALID_ID)
            {
                CMSLogger.Logger.Warn("ConvertUtil cannot lookup info with -1 id");
                return match;
            }
            //was here at least once to lookup clients - and failed to find
            //sort search - so just get client
            if (ClientIds.Contains(key))
            {
                return ClientMgmtSessionSingleton.Session.GetClientByID(key);
            }
            //was here at least once to lookup matter - and failed to find
            //sort search - so just get matter
            else if (MatterIds.Contains(key))
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(key);
            }
            else if (DocumentIds.Contains(key))
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument(key);
            }
            else
            {
                //try sort search
                match = ClientMgmtSession.Session.GetClientByID(key);
                if (match == null)
                {
                    match = DDCaseMgmtSession.Session.GetCaseByCaseID(key);
                    if (match == null)
                    {
                        // A document found here is returned but not recorded, so the next call for
                        // this id probes client and case again.
                        match = DocumentMgmtSessionSingleton.MasterSession.GetDocument(key);
                    }
                    else
                    {
                        MatterIds.Add(match.ID);
                    }
                }
                else
                {
                    ClientIds.Add(match.ID);
                }

                return match;
            }
        }

        /// <summary>
        /// The descriptor's type decides the session; any other descriptor is loaded through the
        /// generic entity session by its ModelId and ID.
        /// </summary>
        private static IInfo FindInfoByDescriptor(IDDInfoDescriptor desc)
        {
            //try to go to the db

            if (desc is ICaseInfoDescriptor)
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(desc.ID);
            }
            else if (desc is IClientInfoDescriptor)
            {
                return ClientMgmtSession.Session.GetClientByID(desc.ID);
            }
            else if (desc is IDocumentInfoDescriptor)
            {
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument(desc.ID);
            }

            return EntityUtil.Instance.Session.FindByPrimaryKey(desc.ModelId, desc.ID);
        }
    }
}
