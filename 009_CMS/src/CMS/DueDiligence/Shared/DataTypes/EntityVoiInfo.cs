/*
 * Wraps one data-driven entity so its VOI and PEP child records read as plain statuses, documents
 * and an expiry. Each child record is the first element of a one-to-many attribute on the entity.
 * The private voiInfo and pepInfo accessors read that element. Their setters create or update the
 * child through EntityUtil's session, put the saved copy back, flag the attribute dirty and update
 * the entity. VoiDocuments resolves document links through the site document session, and the
 * main-document properties choose from that list.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Linq;
namespace CMS.DueDiligence.Shared.DataTypes
{
    /// <summary>
    /// Pairs a fetched document with whether its identity-document record marked it as main;
    /// VoiDocuments is what builds these.
    /// </summary>
    [Serializable]
    public class VoiDocumentInfo
    {
        public IDocumentInfo DocInfo { get; set; }
        public bool IsMainDocument { get; set; }

        public VoiDocumentInfo(IDocumentInfo docinfo, bool isMainDocument)
        {
            DocInfo = docinfo;
            IsMainDocument = isMainDocument;
        }
    }

    [Serializable]
    public class EntityVoiInfo : IEntityVoiInfo
    {
        /// <summary>
        /// The wrapped entity; every VOI, PEP and name read goes through its attributes, and the
        /// setters write it back through the session.
        /// </summary>
        private IDataDrivenInfo entityInfo;

        private string parentName;

        private string roleName;

        /// <summary>
        /// Held only in memory; EntityAggregatedVoiInfo.UpdateExclusions sets it from a list of
        /// entity IDs.
        /// </summary>
        private bool excluded;

        /// <summary>
        /// This will wrap information about the active voi check for a given entity on a given client
        /// </summary>
        /// <param name="info">The entity to wrap the voi info round</param>
        /// <param name="parentName">The name of the parent of the entity def (generally the client name in current tho)</param>
        public EntityVoiInfo(IDataDrivenInfo info, string parentName)
        {
            this.entityInfo = info;
            this.parentName = parentName;
        }

        public int EntityID
        {
            get { return entityInfo.ID; }
        }

        /// <summary>
        /// This will set or return the friendly (i.e Director) name for the structural role the person has for the client
        /// </summary>
        public string RoleName
        {
            get
            {
                return roleName;
            }
            set
            {
                roleName = value;
            }
        }

        public string ParentName
        {
            get
            {
                return parentName ?? string.Empty;
            }
        }

        public string EntityName
        {
            get
            {
                return entityInfo == null ? string.Empty : entityInfo.GetAttributeForRole("name").Value.ToString();
            }
        }

        private IDataDrivenInfo voiInfo
        {
            get
            {
                // Null when there is no entity or the attribute value is not a
                // OneToManyCollection, which also covers a missing attribute through the
                // null-conditional.
                if (entityInfo == null || entityInfo.GetAttributeForRole("oe.ent.voiinfo")?.Value is not OneToManyCollection)
                {
                    return null;
                }
                OneToManyCollection collection = entityInfo.GetAttributeForRole("oe.ent.voiinfo").Value as OneToManyCollection;
                // An empty collection gets a fresh unsaved oe.identity instance appended, so a
                // read changes the in-memory entity and later reads return that same instance.
                if (collection.Count == 0)
                {
                    collection.Add(DDMdlCache.Instance.MakeInstance("oe.identity", false));
                }
                return collection[0];
            }
            set
            {
                IDataDrivenInfo saved;
                // An ID of -1 marks a record not yet stored, so it is created; any other ID is
                // updated. The saved copy, not the passed value, goes into the collection.
                if (value.ID == -1)
                {
                    EntityUtil.Instance.Session.Create(value, out saved);
                }
                else
                {
                    EntityUtil.Instance.Session.Update(value, out saved);
                }
                OneToManyCollection collection = entityInfo.GetAttributeForRole("oe.ent.voiinfo").Value as OneToManyCollection;
                if (collection.Count == 0)
                {
                    collection.Add(saved);
                }
                else
                {
                    collection[0] = saved as IDataDrivenOneToManyInfo;
                }
                // The attribute is flagged dirty, then the entity is updated by ref, which lets
                // the session replace entityInfo with its returned copy.
                entityInfo.GetAttributeForRole("oe.ent.voiinfo").IsDirty = true;
                EntityUtil.Instance.Session.Update(ref entityInfo);
            }
        }

        /// <summary>
        /// Mirrors voiInfo for the oe.ent.pepdetails attribute, appending an oe.pepdetails instance
        /// when the collection is empty.
        /// </summary>
        private IDataDrivenInfo pepInfo
        {
            get
            {
                if (entityInfo == null || entityInfo.GetAttributeForRole("oe.ent.pepdetails")?.Value is not OneToManyCollection)
                {
                    return null;
                }
                OneToManyCollection collection = entityInfo.GetAttributeForRole("oe.ent.pepdetails").Value as OneToManyCollection;
                if (collection.Count == 0)
                {
                    collection.Add(DDMdlCache.Instance.MakeInstance("oe.pepdetails", false));
                }
                return collection[0];
            }
            set
            {
                IDataDrivenInfo saved;
                if (value.ID == -1)
                {
                    EntityUtil.Instance.Session.Create(value, out saved);
                }
                else
                {
                    EntityUtil.Instance.Session.Update(value, out saved);
                }
                OneToManyCollection collection = entityInfo.GetAttributeForRole("oe.ent.pepdetails").Value as OneToManyCollection;
                if (collection.Count == 0)
                {
                    collection.Add(saved);
                }
                else
                {
                    collection[0] = saved as IDataDrivenOneToManyInfo;
                }
                entityInfo.GetAttributeForRole("oe.ent.pepdetails").IsDirty = true;
                EntityUtil.Instance.Session.Update(ref entityInfo);
            }
        }

        /// <summary>
        /// Assigning here saves the child and then the entity straight away, so one set makes two
        /// session writes.
        /// </summary>
        public IDataDrivenInfo PepInfo
        {
            get { return pepInfo; }
            set { pepInfo = value; }
        }

        public string PepStatus
        {
            get
            {
                if (PepInfo == null)
                {
                    return string.Empty;
                }
                // Any non-empty pepCheck string counts as Done; a null, empty or non-string value
                // gives Not Evaluated. An empty result means no PEP record could be reached.
                if (!string.IsNullOrEmpty(PepInfo.GetAttributeForRole("pepCheck").Value as string))
                {
                    return "Done";
                }
                return "Not Evaluated";
            }
        }

        public IDataDrivenInfo VoiInfo
        {
            get { return voiInfo; }
            set { voiInfo = value; }
        }

        public string VoiStatus
        {
            get
            {
                if (voiInfo == null)
                {
                    return string.Empty;
                }
                // Complete only when verificationcomplete holds a boxed bool true; false, null or
                // a non-bool gives Incomplete. AllCompleted needs exactly Complete, so an entity
                // with no VOI collection counts as unfinished unless excluded.
                return voiInfo.GetAttributeForRole("verificationcomplete")?.Value is bool boolValue && boolValue == true ? "Complete" : "Incomplete";
            }
        }

        public string VoiType
        {
            get
            {
                if (voiInfo == null)
                {
                    return string.Empty;
                }
                // The value's text, or None when the attribute or its value is missing.
                return voiInfo.GetAttributeForRole("verificationtype")?.Value?.ToString() ?? "None";
            }
        }

        private IList<VoiDocumentInfo> _voiDocuments;

        /// <summary>
        /// This will return all the voi docs that are on the active voi attribute
        /// </summary>
        public IList<VoiDocumentInfo> VoiDocuments
        {
            get
            {
                // Rebuilt on every read, fetching each document again; the field keeps only the
                // last result.
                _voiDocuments = new List<VoiDocumentInfo>();
                if (voiInfo == null || voiInfo.GetAttributeForRole("identitydocuments")?.Value is not OneToManyCollection)
                {
                    return _voiDocuments;
                }
                foreach (var info in voiInfo.GetAttributeForRole("identitydocuments").Value as OneToManyCollection)
                {
                    // A null link gives -1 and is skipped; otherwise the text is parsed, so "42"
                    // fetches document 42. Non-numeric text makes int.Parse throw. Links whose
                    // lookup returns null are dropped.
                    int docId = info.GetAttributeForRole("documentlink").Value == null ? -1 : int.Parse(info.GetAttributeForRole("documentlink").Value.ToString());
                    if (docId > -1)
                    {
                        IDocumentInfo doc = CMS.Business.Doc.DocumentMgmtSessionSingleton.SiteSession.GetDocument(docId,null);
                        if (doc != null)
                        {
                            // A null maindocument means not main; otherwise bool.Parse reads the
                            // text, accepting "True" or "false" in any case and throwing on other
                            // text.
                            bool isPrimary = info.GetAttributeForRole("maindocument").Value != null && bool.Parse(info.GetAttributeForRole("maindocument").Value.ToString());
                            _voiDocuments.Add(new VoiDocumentInfo(doc, isPrimary));
                        }
                    }
                }
                return _voiDocuments;
            }
        }

        /// <summary>
        /// This will return the name of the doc marked as the 'main' doc.
        /// This will just return the first doc if there are multiple without a main
        /// This will return string.empty if there are no docs
        /// </summary>
        public string VoiMainDocumentName
        {
            get
            {
                if (VoiDocuments.Count == 0)
                {
                    return string.Empty;
                }
                // The first document flagged main wins: with A (not main), B (main), C (main) this
                // gives B, and with none flagged it falls back to A. Each VoiDocuments access
                // rebuilds the list.
                var doc = VoiDocuments.FirstOrDefault(v => v.IsMainDocument);
                if (doc != null)
                {
                    return doc.DocInfo.Name;
                }
                return VoiDocuments[0].DocInfo.Name;
            }
        }

        public int VoiMainDocumentID
        {
            get
            {
                if (VoiDocuments.Count == 0)
                {
                    return -1;
                }
                // Same choice as VoiMainDocumentName, with -1 when there are no documents.
                var doc = VoiDocuments.FirstOrDefault(v => v.IsMainDocument);
                if (doc != null)
                {
                    return doc.DocInfo.ID;
                }
                return VoiDocuments[0].DocInfo.ID;
            }
        }

        public DateTime VoiExpires
        {
            get
            {
                if (voiInfo == null)
                {
                    return DateTimeUtil.MIN_VALUE;
                }
                // DateTimeUtil.MIN_VALUE stands for no expiry; it is returned with no VOI record
                // or when cddexpiry does not hold a DateTime.
                return voiInfo.GetAttributeForRole("cddexpiry")?.Value is DateTime expiryDate ? expiryDate : DateTimeUtil.MIN_VALUE;
            }
        }

        /// <summary>
        /// Setting this persists the new entity at once through Update by ref, which may swap in
        /// the session's returned copy.
        /// </summary>
        public IDataDrivenInfo EntityInfo { get { return entityInfo; } set { entityInfo = value; EntityUtil.Instance.Session.Update(ref entityInfo); } }

        public bool Excluded { get { return excluded; } set { excluded = value; } }
    }
}
