/*
 * Resolves one attribute value for a workflow branch from a data-driven source object, reading it
 * from the related client, case or document, from a text-replacement tag, or from the object
 * itself, depending on the dependency kind. GetValue dispatches on Dependency to one private
 * Calculate method. Each of these obtains the entity it needs through SourceObjectBroker.Broker
 * and reads the attribute with EntityUtil, and any exception on the way becomes a null result. An
 * empty Attribute forces the dependency to Tag in both the setter and the getter.
 * BranchAttributeCollection holds an array of these and joins their attribute names with commas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.Tag;
using CMS.Util;
using CMS.Business.Util;
using CMS.Business.Tag.Language;
using CMS.Business.Doc;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    public class BranchAttribute
    {
        [Serializable]
        public enum DependencyType
        {
            Client = 0,
            Case = 1,
            Document = 2,
            Tag = 3
        };

        /// <summary>
        /// Status-id-to-name map shared by all instances; the first Status lookup in
        /// CalculateDocument fills it and later lookups reuse it, and a null load is retried on the
        /// next lookup.
        /// </summary>
        private static Dictionary<int, string> documentStatuses = null;

        private DependencyType dependency = DependencyType.Tag;
        public DependencyType Dependency
        {
            // An empty attribute reports Tag whatever the field holds, so the constructor's order
            // (attribute, then dependency) cannot leave a non-Tag dependency on an empty
            // attribute.
            get { return (String.IsNullOrEmpty(attribute)) ? DependencyType.Tag : dependency; }
            set { dependency = value; }
        }

        private string attribute = string.Empty;
        public string Attribute
        {
            get { return attribute; }
            set
            {
                attribute = value;
                // Clearing the attribute also resets the stored dependency, so a later non-empty
                // attribute starts from Tag unless Dependency is set again.
                if (String.IsNullOrEmpty(attribute))
                    dependency = DependencyType.Tag;
            }
        }

        public BranchAttribute()
        {
        }

        public BranchAttribute(string attribute, DependencyType dependency)
        {
            Attribute = attribute;
            Dependency = dependency;
        }

        public override string ToString()
        {
            return String.IsNullOrEmpty(attribute) ? EnumUtil.GetDescription(DependencyType.Tag) :
                string.Format("{0} ({1})", attribute, EnumUtil.GetDescription(dependency)).Trim();
        }

        public object GetValue(IDDInfoDescriptor so, Guid instanceId)
        {
            if (so == null)
                return null;

            try
            {
                // Switches on the property, not the field, so an empty attribute always takes the
                // Tag branch; default is reached only by values outside the four named members.
                switch (this.Dependency)
                {
                    case DependencyType.Client:
                        return CalculateClient(so);
                    case DependencyType.Case:
                        return CalculateCase(so);
                    case DependencyType.Document:
                        return CalculateDocument(so);
                    case DependencyType.Tag:
                        return CalculateTag(so, instanceId);
                    default:
                        return CalculateInfo(so);
                }
            }
            catch (Exception)
            {
                // Broker or lookup failures are swallowed, so callers see null exactly as for a
                // missing attribute.
                return null;
            }
        }

        public bool IsSupported(IDDInfoDescriptor sourceObject)
        {
            return true;
        }

        /// <summary>
        /// The document check comes first, then case, then client; any other descriptor kind leaves
        /// ci null and returns null. The attribute is read from the client and, failing that, from
        /// its aggregated entity.
        /// </summary>
        private object CalculateClient(IDDInfoDescriptor so)
        {
            IClientInfo ci = null;
            if (so is IDocumentInfoDescriptor)
            {
                // Only the document's FSID is needed here, so no attribute list is requested.
                IDocumentInfo di = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(so, null, false);
                if (di == null)
                    return null;

                ci = SourceObjectBroker.Broker.Obtain<IClientInfo>(
                    new ClientInfoDescriptor(KnownDataDrivenEntities.CLIENT, di.FSID, String.Empty, InfoBase.INVALID_ID, String.Empty, false),
                    new List<string>() { Attribute }, false);
            }
            else if (so is ICaseInfoDescriptor)
            {
                ci = SourceObjectBroker.Broker.Obtain<IClientInfo>(
                    new ClientInfoDescriptor(KnownDataDrivenEntities.CLIENT, ((ICaseInfoDescriptor)so).ClientId, String.Empty, InfoBase.INVALID_ID, String.Empty, false),
                    new List<string>() { Attribute }, false);
            }
            else if (so is IClientInfoDescriptor)
                ci = SourceObjectBroker.Broker.Obtain<IClientInfo>(so, new List<string>() { Attribute }, false);

            if (ci == null)
                return null;

            IDataDrivenAttribute att = EntityUtil.GetAttribute(Attribute, ci);
            if (att != null)
                return att.Value;

            IDataDrivenInfo idd = EntityUtil.GetAggregatedEntity(ci);
            if (idd == null)
                return null;

            att = EntityUtil.GetAttribute(Attribute, idd);
            return att != null ? att.Value : null;
        }

        /// <summary>
        /// A document maps to its case through its InfoID and FSID, and a case descriptor loads
        /// directly; any other kind returns null.
        /// </summary>
        private object CalculateCase(IDDInfoDescriptor so)
        {
            ICaseInfo ci = null;
            if (so is IDocumentInfoDescriptor)
            {
                IDocumentInfo di = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(so, null, false);
                if (di == null)
                    return null;

                ci = SourceObjectBroker.Broker.Obtain<ICaseInfo>(
                    new CaseInfoDescriptor(KnownDataDrivenEntities.CASE, di.InfoID, di.FSID, String.Empty, String.Empty, false),
                    new List<string>() { Attribute }, false);
            }
            else if (so is ICaseInfoDescriptor)
            {
                ci = SourceObjectBroker.Broker.Obtain<ICaseInfo>(so, new List<string>() { Attribute }, false);
                if (ci == null)
                    return null;
            }

            if (ci == null)
                return null;

            IDataDrivenAttribute att = EntityUtil.GetAttribute(Attribute, ci as IDataDrivenInfo);
            return att != null ? att.Value : null;
        }

        /// <summary>
        /// A data-driven attribute of the given name wins. Otherwise a few built-in names are
        /// matched ignoring case (Name, Create/Creation Date, Modify/Modification Date, Size,
        /// Status), and any other name returns null.
        /// </summary>
        private object CalculateDocument(IDDInfoDescriptor so)
        {
            if (!(so is IDocumentInfoDescriptor))
                return null;

            IDocumentInfo di = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(so, new List<string>() { Attribute }, false);
            if (di == null)
                return null;

            IDataDrivenAttribute att = EntityUtil.GetAttribute(Attribute, di);
            if (att != null)
                return att.Value;

            if (string.Compare(Attribute, "Name", true) == 0)
                return di.Name;
            else if (string.Compare(Attribute, "Create Date", true) == 0 ||
                CaseInsensitiveComparer.Default.Compare(Attribute, "Creation Date") == 0)
                return di.Created;
            else if (string.Compare(Attribute, "Modify Date", true) == 0 ||
                string.Compare(Attribute, "Modification Date", true) == 0)
                return di.Modified;
            else if (string.Compare(Attribute, "Size", true) == 0)
                return di.Size;
            else if (string.Compare(Attribute, "Status", true) == 0)
            {
                if (documentStatuses == null)
                    documentStatuses = DocumentMgmtSessionSingleton.MasterSession.GetDocumentStatuses();

                // Status yields its display name; an unknown id or a failed load gives an empty
                // string rather than null.
                return documentStatuses != null && documentStatuses.ContainsKey(di.Status) ? documentStatuses[di.Status] : String.Empty;
            }

            return null;
        }

        /// <summary>
        /// Reached only through GetValue's default branch.
        /// </summary>
        private object CalculateInfo(IDDInfoDescriptor so)
        {
            IDataDrivenInfo idd = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(so, new List<string>() { Attribute }, false);
            if (idd == null)
                return null;

            IDataDrivenAttribute att = EntityUtil.GetAttribute(Attribute, idd);
            return att != null ? att.Value : null;
        }

        private object CalculateTag(IDDInfoDescriptor so, Guid instanceId)
        {
            // An empty attribute gives an empty string here, not null.
            if (String.IsNullOrEmpty(Attribute))
                return String.Empty;

            TextReplacementObject TRO = SourceObjectBroker.Broker.GetTextReplacementObject(so, instanceId);
            if (TRO == null)
                return String.Empty;

            // Drops the first and last characters, so an attribute of length 7 yields the 5
            // characters between them; a one-character attribute makes Substring throw, and
            // GetValue turns that into null.
            string tag = Attribute.Substring(1, Attribute.Length - 2); /* remove leading and trailing symbols */
            // Returns the first value stored for the key. An unknown tag returns the raw attribute
            // text, while a missing replacement object returns an empty string.
            return TRO.Values.ContainsKey(tag) ? TRO.Values[tag][0].Value : Attribute;
        }

        /// <summary>
        /// Returns the first name that exists on info. Example: "Client.Address.City" first tries
        /// the whole string, then "City", "Address" and "Client", and returns null if none match.
        /// </summary>
        public static string ResolveAttribute(string attribute, IDataDrivenInfo info)
        {
            if (EntityUtil.GetAttribute(attribute, info, true) != null)
                return attribute;

            // look for alternate sources of the same attribute
            string[] alternates = attribute.Split('.');

            for (int i = alternates.Length - 1; i >= 0; i-- )
            {
                if (EntityUtil.GetAttribute(alternates[i], info, true) != null)
                    return alternates[i];
            }

            return null;
        }
    }

    [Serializable]
    public class BranchAttributeCollection
    {
        /// <summary>
        /// Starts empty so that ToString works on a freshly constructed instance.
        /// </summary>
        private BranchAttribute[] collection = new BranchAttribute[0];
        public BranchAttribute[] Collection
        {
            get { return collection; }
            set { collection = value; }
        }

        public BranchAttributeCollection() {}

        public BranchAttributeCollection(List<BranchAttribute> collection)
        {
            Collection = collection.ToArray();
        }

        public override string ToString()
        {
            StringBuilder attributeText = new StringBuilder();
            // Uses each branch's raw Attribute, not its ToString, so no dependency labels appear.
            // Attributes "A" and "B" give "A, B", and an empty collection gives an empty string.
            foreach (BranchAttribute branch in collection)
            {
                if (attributeText.Length > 0)
                    attributeText.Append(", ");

                attributeText.Append(branch.Attribute);
            }
            return attributeText.ToString();
        }
    }
}
