/*
 * Represents a client record built on the data-driven model, reading and writing its values
 * through attribute roles instead of fixed fields. Display text comes from the display-name role,
 * then from surname and first name, then from Name. The same role map drives the closed flag,
 * reference, e-mail and phone lookups. ToXML and FromXML carry the attributes through an offline
 * XML form. FromXML also adds attribute models, roles and groups to the shared model as it reads
 * them. Equality and hash code depend only on ID.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using CMS.Business.DataDriven;
using CMS.Business.Util;


namespace CMS.Business.Client
{

    [Serializable]
    public class ClientInfo : ADataDrivenInfo, IClientInfo
    {
        /// <summary>
        /// Backing value for Closed; the setter keeps it in step with the attribute mapped to the
        /// "closed" role.
        /// </summary>
        protected bool closed = false;
        /// <summary>
        /// Second alias whose naming attributes are added by NamingAttributes; it is empty when the
        /// model's alias matches the category.
        /// </summary>
        private string replacementAlias = null;

        #region Constructor

        public ClientInfo(IDataDrivenClientModel ddModel, bool setDefaults = true, bool isPreview = false)
            : base(ddModel, setDefaults, isPreview)
        {
            // An empty model category falls back to ClientConstants.CLIENT, the same default
            // NamingAttributes uses.
            var category = string.IsNullOrEmpty(this.Model.Category) ? ClientConstants.CLIENT : this.Model.Category;
            // The alias is kept only if it is non-null and differs from the category. If the alias
            // equals the category or is null, the result is string.Empty, so NamingAttributes does
            // not add the same five names twice.
            this.ReplacementAlias = ddModel.Alias != null && category != ddModel.Alias ? ddModel.Alias : string.Empty;
        }



        #endregion Constructor

        #region Method.Overriden.ADataDrivenInfo

        public override string ModelId
        {
            get
            {
                return "oe.client";
            }
        }

        /// <summary>
        /// Builds display text in priority order. First comes a non-null value in the "displayname"
        /// role. Next comes "Surname, Firstname" when both roles exist. Last comes Name. For
        /// example, surname " Smith " and first name "Anna" give "Smith, Anna", while a blank
        /// surname gives just "Anna".
        /// </summary>
        public override string ToString()
        {
            if (Model.AttributeRoles.ContainsKey("displayname"))
            {
                var attr = this[Model.AttributeRoles["displayname"]];
                if (attr != null && attr.Value != null)
                    return attr.Value.ToString();
            }

            // Any exception while reading the name attributes is logged, and the result is an
            // empty string rather than an error.
            try
            {
                if (Model.AttributeRoles.ContainsKey(ClientAttributeRoles.FIRST_NAME) &&
                    Model.AttributeRoles.ContainsKey(ClientAttributeRoles.SUR_NAME))
                {
                    var surname = this[Model.AttributeRoles[ClientAttributeRoles.SUR_NAME]];
                    var firstname = this[Model.AttributeRoles[ClientAttributeRoles.FIRST_NAME]];

                    var surnameValue = string.Empty;
                    if (surname != null && surname.Value != null)
                        surnameValue = surname.Value.ToString();

                    var firstnameValue = string.Empty;
                    if (firstname != null && firstname.Value != null)
                        firstnameValue = firstname.Value.ToString();

                    var sb = new StringBuilder();
                    if (!String.IsNullOrEmpty(surnameValue))
                        sb.Append(surnameValue.Trim());

                    // The comma is written only when a surname has already been appended and a
                    // first name follows, so a single part never has a stray separator.
                    if (sb.Length > 0 && !String.IsNullOrEmpty(firstnameValue))
                        sb.Append(", ");

                    if (!String.IsNullOrEmpty(firstnameValue))
                        sb.Append(firstnameValue.Trim());

                    // When both name values are empty, this falls back to Name, which reads the
                    // "name" role.
                    return sb.Length == 0 ? Name : sb.ToString();
                }
                else
                    return Name;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return string.Empty;
            }
        }

        #endregion Method.Overriden.ADataDrivenInfo

        #region Method.Overriden.InfoBase

        /// <summary>
        /// Builds a new list on each call, with five attribute names per alias. With category
        /// "Client", the list starts "ClientFirstname", "ClientSurname" and so on. A distinct
        /// ReplacementAlias adds five more names with that prefix.
        /// </summary>
        public override ArrayList NamingAttributes
        {
            get
            {
                var category = string.IsNullOrEmpty(this.Model.Category) ? ClientConstants.CLIENT : this.Model.Category;
                var nameAttributes = new ArrayList();
                AddNamingAttributes(category, nameAttributes);
                if (!string.IsNullOrEmpty(ReplacementAlias) && !ReplacementAlias.Equals(category))
                    AddNamingAttributes(ReplacementAlias, nameAttributes);

                return nameAttributes;
            }
        }

        /// <summary>
        /// Yields one soft-delete UPDATE for each key of ModelAttributeTable whose alias resolves
        /// to a cached model; aliases missing from DDMdlCache are skipped. Every command sets
        /// [deleted]=1 on this model's table for this ID, and nothing is executed here.
        /// </summary>
        public override List<SqlCommand> DeleteCommands
        {
            get
            {
                var cmds = new List<SqlCommand>();

                foreach (string alias in this.Model.ModelAttributeTable.Keys)
                {
                    var ddModel = DDMdlCache.Instance.GetModel(alias);
                    if (ddModel == null) continue;

                    var cmd = new SqlCommand();
                    cmd.CommandText = string.Format("UPDATE {0} SET [deleted]=1 where id={1}",
                    this.Model.SqlName, ID);
                    cmds.Add(cmd);
                }

                return cmds;
            }
        }

        /// <summary>
        /// Appends the names in a fixed order: Firstname, Surname, Name, FormalName, FriendlyName.
        /// Subclasses can override this to change the set.
        /// </summary>
        protected virtual void AddNamingAttributes(string alias, ArrayList namingAttributes)
        {
            namingAttributes.Add(alias + "Firstname");
            namingAttributes.Add(alias + "Surname");
            namingAttributes.Add(alias + "Name");
            namingAttributes.Add(alias + "FormalName");
            namingAttributes.Add(alias + "FriendlyName");
        }

        #endregion Method.Overriden.InfoBase

        #region Property.Common

        public virtual string ReplacementAlias
        {
            get { return replacementAlias; }
            set { replacementAlias = value; }
        }


        #endregion Property.Common

        #region Method.Implementation.IOfflineSynchronise

        /// <summary>
        /// Writes an &lt;attributes&gt; element. Grouped attributes that have a UI control class
        /// come first, in group order, with group details. Every attribute not written that way
        /// follows without group details. The caller's writer is used and left positioned after the
        /// closing tag.
        /// </summary>
        public virtual void ToXML(ref XmlTextWriter w)
        {
            w.WriteStartElement("attributes");

            // Tracks names still waiting to be written. Each grouped write removes one occurrence,
            // so the last loop only writes leftovers.
            var attrArray = new ArrayList();
            foreach (var ddAttribute in this.attributes.Values)
            {
                attrArray.Add(ddAttribute.Model.Name);
            }

            foreach (var group in this.Model.Groups)
            {
                for (var i = 0; i < group.DDAttributes.Count; i++)
                {
                    var ddAttributeModel = group.DDAttributes[i];
                    // Attributes with no UI control or an empty class name are not written here.
                    // They remain in attrArray and are written ungrouped below.
                    if (ddAttributeModel == null || ddAttributeModel.UiControl == null ||
                        ddAttributeModel.UiControl.ClassName == string.Empty)
                    {
                        continue;
                    }

                    WriteAttributeToXML(ref w, this[ddAttributeModel.Name], group);
                    attrArray.Remove(ddAttributeModel.Name);
                }

            }

            foreach (string name in attrArray)
            {
                WriteAttributeToXML(ref w, this[name], null);
            }

            w.WriteEndElement();
        }

        /// <summary>
        /// Writes a single &lt;attribute&gt; element. Attributes that are null or have no
        /// "offlinekey" model setting are skipped entirely, so they cannot be restored by FromXML.
        /// </summary>
        private void WriteAttributeToXML(ref XmlTextWriter w, IDataDrivenAttribute ddAttribute, IDataDrivenAttributeGroup group)
        {
            if (ddAttribute == null)
                return;
            var offlineKey = ddAttribute.Model.Attributes["offlinekey"];
            if (string.IsNullOrEmpty(offlineKey))
                return;

            w.WriteStartElement("attribute");
            w.WriteAttributeString("offlinekey", offlineKey);

            if (ddAttribute.Model.UiControl != null && !string.IsNullOrEmpty(ddAttribute.Model.UiControl.ClassName))
            {
                // DateTime values are labelled with the string renderer instead of their own
                // control class, and their value is written through ToString below.
                if (ddAttribute.Value is DateTime)
                    w.WriteAttributeString("uicontrol",
                                           "CMS.Ui.DataDriven.Render.StringTypeRenderer");
                else
                    w.WriteAttributeString("uicontrol", ddAttribute.Model.UiControl.ClassName);
            }

            if (group != null)
            {
                w.WriteAttributeString("group", group.Name);
                w.WriteAttributeString("groupindex", group.Index.ToString());
            }

            // The outer loop checks case-sensitively whether any role maps to this attribute. The
            // inner loop then writes the first role key whose mapping matches case-insensitively,
            // so at most one role attribute is written.
            foreach (var v in this.Model.AttributeRoles.Values)
            {
                if (String.Compare(v, ddAttribute.Model.Name) == 0)
                {
                    foreach (var k in this.Model.AttributeRoles.Keys)
                    {
                        if (String.Compare(this.Model.AttributeRoles[k], ddAttribute.Model.Name, true) == 0)
                        {
                            w.WriteAttributeString("role", k);
                            break;
                        }
                    }

                    break;
                }
            }

            w.WriteStartElement("name");
            w.WriteValue(ddAttribute.Model.Name);
            w.WriteEndElement();

            // A null value becomes an empty <value> element. FromXML reads an empty element back
            // as string.Empty.
            var distListValue = ddAttribute.Value != null ? ddAttribute.Value.ToString() : null;
            if (distListValue == null)
                distListValue = String.Empty;

            w.WriteStartElement("value");
            w.WriteValue(distListValue);
            w.WriteEndElement();

            w.WriteEndElement();
        }

        /// <summary>
        /// Reads the format written by ToXML and stops at the closing &lt;/attributes&gt; tag. Each
        /// &lt;attribute&gt; end tag commits the pending attribute to the attributes table and the
        /// model's attribute list. It also records the attribute's role mapping and, if a group is
        /// named, its group, creating that group on first use. Attribute values come back as
        /// strings. Any exception is logged and ends the read without rethrowing, so attributes
        /// committed before it remain.
        /// </summary>
        public virtual void FromXML(XmlTextReader reader)
        {
            try
            {
                string offlineKey = null;
                string role = null;
                string uicontrol = null;
                string group = null;
                // Not reset between attributes, so a missing or unparseable groupindex leaves the
                // index from the previous attribute.
                var groupIndex = 0;

                // Placeholder attribute that the <name> and <value> elements fill in; a new one is
                // created after each commit.
                var ddAttribute =
                    new DataDrivenAttribute(new DummyDataDrivenAttributeModel(), null);
                ddAttribute.Value = string.Empty;

                while (reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "attributes":
                            {
                                if (reader.NodeType == XmlNodeType.EndElement)
                                    return;
                                break;
                            }
                        case "attribute":
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    role = reader.GetAttribute("role");
                                    offlineKey = reader.GetAttribute("offlinekey");
                                    uicontrol = reader.GetAttribute("uicontrol");
                                    group = reader.GetAttribute("group");
                                    try
                                    {
                                        // A missing or non-numeric groupindex throws here and is
                                        // ignored by the empty catch.
                                        groupIndex = Int32.Parse(reader.GetAttribute("groupindex"));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else if (reader.NodeType == XmlNodeType.EndElement)
                                {
                                    if (!string.IsNullOrEmpty(role))
                                        this.Model.AttributeRoles[role] = ddAttribute.Model.Name;

                                    if (!string.IsNullOrEmpty(uicontrol))
                                        ddAttribute.Model.UiControl = new OfflineUIControl(uicontrol);

                                    if (!string.IsNullOrEmpty(group))
                                    {
                                        // The group is looked up by name in GroupPairs; only a
                                        // null result causes a new group to be made with the
                                        // parsed index.
                                        IDataDrivenAttributeGroup ddgroup = this.Model.GroupPairs[group];
                                        if (ddgroup == null)
                                        {
                                            ddgroup = new DataDrivenAttributeGroup();
                                            ddgroup.Name = group;
                                            ddgroup.Description = "This form displays the Offline client information";
                                            ddgroup.Index = groupIndex;
                                            this.Model.GroupPairs[group] = ddgroup;
                                        }

                                        ddgroup.DDAttributes.Add(ddAttribute.Model);
                                    }

                                    attributes[ddAttribute.Model.Name] = ddAttribute;
                                    // Restores the offline key and marks every imported attribute
                                    // as searchable, whatever it was when exported.
                                    ddAttribute.Model.Attributes["offlinekey"] = offlineKey;
                                    ddAttribute.Model.Attributes["searchable"] = bool.TrueString;
                                    this.Model.AttributeModels.Add(ddAttribute.Model);
                                    // Clears the per-attribute state so values from this attribute
                                    // do not leak into the next one.
                                    uicontrol = null;
                                    group = null;
                                    offlineKey = null;

                                    role = null;
                                    ddAttribute =
                                        new DataDrivenAttribute(new DummyDataDrivenAttributeModel(), null);
                                    ddAttribute.Value = string.Empty;
                                }

                                break;
                            }
                        case "name":
                            {
                                if (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    // Advances from the <name> start tag to its text node to read
                                    // the attribute name.
                                    reader.Read();
                                    ddAttribute.Model.Name = reader.Value;
                                }

                                break;
                            }
                        case "value":
                            {
                                if (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    // An empty <value/> keeps the default string.Empty; otherwise
                                    // the reader moves to the text node.
                                    if (!reader.IsEmptyElement)
                                    {
                                        reader.Read();
                                        ddAttribute.Value = reader.Value;
                                    }
                                }

                                break;
                            }
                        default:
                            {
                                // Nodes with any other name, including unnamed text and whitespace
                                // nodes, are logged and skipped.
                                CMSLogger.Logger.Error("Doing nothing [" + reader.Name + "]");
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }


        #endregion Method.Implementation.IOfflineSynchronise

        #region Method.Overriden.Object

        public override int GetHashCode()
        {
            return ID;
        }

        #endregion Method.Overriden.Object

        #region Property.Common

        /// <summary>
        /// Setting this writes both the field and the attribute under the "closed" role, so that
        /// role must be mapped.
        /// </summary>
        public bool Closed
        {
            get { return closed; }
            set
            {
                closed = value;
                this[Model.AttributeRoles["closed"]].Value = value;
            }
        }



        /// <summary>
        /// Reads the ID and closed flag from keys made of the model's SqlName and the column name,
        /// before passing the row to the base setter. With SqlName "dd_client", the keys are
        /// "dd_client.id" and "dd_client.closed".
        /// </summary>
        public override ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                ID = (int)value[string.Format("{0}.{1}", Model.SqlName, "id")];
                Closed = (bool)value[string.Format("{0}.{1}", Model.SqlName, "closed")];
                base.InfoReader = value;
            }
        }

        /// <summary>
        /// Re-reads the "name" role on every call and caches it in the name field, turning a null
        /// or non-string value into string.Empty.
        /// </summary>
        public override string Name
        {
            get
            {
                name = this[Model.AttributeRoles["name"]].Value as string;
                if (name == null)
                    name = string.Empty;
                return name;
            }
        }

        public string Reference
        {
            get
            {
                return this[Model.AttributeRoles[ClientAttributeRoles.REFERENCE]].Value as string;
            }
            set
            {
                this[Model.AttributeRoles[ClientAttributeRoles.REFERENCE]].Value = value;
            }
        }

        /// <summary>
        /// Looked up by a fixed attribute name rather than a role. It returns string.Empty when the
        /// attribute or its value is null, and null when the value is not a string.
        /// </summary>
        public string ShortAddress
        {
            get
            {
                var shortAddress = this[ClientAttributeDefines.SHORT_ADDRESS];
                if (shortAddress == null || shortAddress.Value == null)
                    return string.Empty;

                return shortAddress.Value as string;
            }
        }

        /// <summary>
        /// Walks this info and, recursively, every info inside OneToManyCollection values. It
        /// collects non-empty string values whose attribute model has the EMAIL role. The visited
        /// list of IDs stops cycles and repeat visits, but the same address found on two different
        /// infos is added twice.
        /// </summary>
        private List<string> GetEmails(IDataDrivenInfo info, List<string> emails, List<int> visited)
        {
            if (visited.Contains(info.ID))
                return emails;

            visited.Add(info.ID);
            foreach (IDataDrivenAttribute attr in info.Attributes)
            {
                if (attr.Value is OneToManyCollection)
                {
                    foreach (IDataDrivenInfo innerInfo in attr.Value as OneToManyCollection)
                    {
                        GetEmails(innerInfo, emails, visited);
                    }
                }
                else
                {
                    if (EntityUtil.GetRoles(attr.Model).Contains(ClientAttributeRoles.EMAIL) && attr.Value is string && !String.IsNullOrEmpty(attr.Value as string))
                        emails.Add(attr.Value as string);
                }
            }

            return emails;
        }

        public virtual List<string> Emails
        {
            get
            {
                // Fresh lists on each call, so the result is a new list that callers may change.
                return GetEmails(this, new List<string>(), new List<int>());
            }
        }

        /// <summary>
        /// Uses this client's phone summary attribute when there is one. Otherwise it follows the
        /// ENTITY role to the linked info and reads its phone summary role. A missing link, null
        /// value or exception gives string.Empty.
        /// </summary>
        public virtual string ToPhoneString()
        {
            try
            {
                var phoneSummary = this[Model.AttributeRoles[ClientAttributeRoles.PHONE_SUMMARY]];
                if (phoneSummary == null)
                {
                    if (!Model.AttributeRoles.ContainsKey(ClientAttributeRoles.ENTITY))
                        return string.Empty;

                    var entity = this[Model.AttributeRoles[ClientAttributeRoles.ENTITY]];
                    if (entity == null)
                        return string.Empty;

                    var entityInfo = entity.Value as IDataDrivenInfo;
                    if (entityInfo == null)
                        return string.Empty;

                    var entityPhoneSummary = EntityUtil.GetAttributeByRole(ClientAttributeRoles.PHONE_SUMMARY, entityInfo);
                    if (entityPhoneSummary == null)
                        return string.Empty;

                    return entityPhoneSummary.Value == null ? string.Empty : entityPhoneSummary.Value as string;
                }

                var value = phoneSummary.Value;
                if (value == null)
                    return string.Empty;

                return value.ToString();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Two ClientInfo objects are equal when their IDs match, matching GetHashCode; any
        /// non-ClientInfo, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClientInfo comparisonObj = obj as ClientInfo;
            if (comparisonObj == null)
                return false;

            return ID == comparisonObj.ID;
        }

        #endregion Property.Common
    }
}
