/*
 * Turns data-driven entities into two output forms. The first is an XML data set with Matter,
 * Client and Context sections that other code can merge into Open XML documents; values are typed
 * through a dt:type attribute and strings are escaped as Word text. The second is a tree of plain
 * dictionaries and lists for a caller to serialize. Both walk an entity's attributes recursively
 * and choose a branch from the attribute's SQL type factory class name or its model ID. The XML
 * walk stops cycles with a depth limit, and the dictionary walk uses a shared set of visited keys.
 * StringExtensions supplies the name cleaning and text escaping both walks depend on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Person;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.EvlaLin.Interface.Support
{
    public static class DataDrivenXmlUtils
    {
        /// <summary>
        /// Every typed value element writes its dt:type attribute in this namespace, and the
        /// document root declares it with the dt prefix.
        /// </summary>
        private static readonly XNamespace dt = "urn:schemas-microsoft-com:datatypes";

        /// <summary>
        /// Read once when the type is first used, so a config change needs a restart before dumps
        /// start or stop.
        /// </summary>
        private static bool debuggingEnabled = CMSConfigurationSettings.GetConfigBoolean("ixmevex.documents.openxml.debug", false);

        private static IDataDrivenCaseMgmtSession CaseMgmtSession
        {
            get { return (IDataDrivenCaseMgmtSession)Business.Util.SessionResolver.Resolve(typeof(IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession"); }
        }

        private static IDataDrivenClientMgmtSession ClientMgmtSession
        {
            get { return ClientMgmtSessionSingleton.Session; }
        }

        public static XDocument BuildMatterDataDoc(IDataDrivenCaseInfo info)
        {
            if (null == info)
                throw new ArgumentNullException("info");

            // The three sections are created empty first so the steps below can fetch each one by
            // name and fill it.
            XDocument document =
                new XDocument(
                    new XElement("DataSet",
                        new XAttribute(XNamespace.Xmlns + "dt", dt),
                        new XElement("Matter"),
                        new XElement("Client"),
                        new XElement("Context")
                    ));

            var root = document.Root;
            var mattest = root.Element("Matter");
            mattest.SetElementValue("Category", info.Category);
            mattest.SetElementValue("Instance", info.Instance);
            // The matter's own attributes go into Matter next to Category and Instance; the client
            // is then loaded by the case's ClientId and written into Client.
            BuildDataNode(info, mattest);
            BuildDataNode(ClientMgmtSession.GetClientByID(((ICaseInfo)info).ClientId), root.Element("Client"));
            GetContextElem(root.Element("Context"));

            // In debug mode each built document is also saved to the temp folder, named by its
            // hash code in hex, so it can be inspected later.
            if (debuggingEnabled)
                document.Save(Path.Combine(Path.GetTempPath(), "IxmeVex.OpenXml.DataSet." + document.GetHashCode().ToString("X") + ".xml"));

            return document;
        }

        /// <summary>
        /// Appends today's date and the current time in the current culture's short formats, plus a
        /// sortable "s" timestamp such as 2009-02-01T14:30:00, and returns the same element it was
        /// given.
        /// </summary>
        public static XElement GetContextElem(XElement contextElem)
        {
            contextElem.Add(new XElement("CurrentDate", DateTime.Today.ToShortDateString()),
                new XElement("CurrentTime", DateTime.Now.ToShortTimeString()),
                new XElement("CurrentDateTime", DateTime.Now.ToString("s")));
            return contextElem;
        }

        /* Build data node */

        private static void BuildDataNode(IDataDrivenInfo info, XElement parent)
        {
            // Gives each new walk a budget of ten nesting levels.
            BuildDataNode(info, parent, 10);
        }

        /// <summary>
        /// Each call spends one level of depth, and at zero nothing is written, so a cycle between
        /// entities ends after ten levels instead of recursing forever.
        /// </summary>
        private static void BuildDataNode(IDataDrivenInfo info, XElement parent, int depth)
        {
            if (depth == 0)
                return;
            depth--;

            // loop through all the attributes of the Info object
            foreach (var attr in info.Attributes)
            {
                // An exception from one attribute is written to the console and the loop moves on,
                // so the output can silently lack that element while the rest of the data is still
                // produced.
                try
                {
                    string tagName = attr.Model.Name;
                    IDataDrivenInfo content = attr.Value as IDataDrivenInfo;

                    // The flags are tested in the order contact, user, one-to-many, division,
                    // plain value, so an attribute matching more than one only takes the first
                    // branch. Contact is judged by the SQL type factory name, while user and
                    // division compare the value's model ID without regard to case.
                    bool isOneToMany = attr.Value is OneToManyCollection;
                    bool isUser = content != null && String.Compare(content.ModelId, KnownDataDrivenEntities.USER, true) == 0;
                    bool isContact = attr.Model.SqlClass?.ClassName?.Contains("ContactEntitySqlTypeFactory") == true;
                    bool isDivision = content != null && String.Compare(content.ModelId, KnownDataDrivenEntities.DIVISION, true) == 0;

                    // The contact element is added only after its children are built, and only
                    // when the value is an entity info; a null contact adds nothing.
                    if (isContact)
                    {
                        IDataDrivenEntityInfo c = attr.Value as IDataDrivenEntityInfo;
                        XElement newParent = new XElement(tagName.ToXmlName());

                        if (c != null)
                        {
                            BuildDataNode(c, newParent, depth);
                            parent.Add(newParent);
                        }
                    }
                    else if (isUser)
                    {
                        IUserInfo userInfo = attr.Value as IUserInfo;
                        // An ID of -1 counts as no user. Otherwise the full user record is loaded
                        // by primary key so that all its attributes are written, and that nested
                        // walk is called without passing the current depth.
                        if (userInfo != null && userInfo.ID != -1)
                        {
                            IDataDrivenInfo fullUserInfo = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.USER, userInfo.ID);
                            XElement newParent = new XElement(tagName.ToXmlName());
                            parent.Add(newParent);
                            BuildDataNode(fullUserInfo, newParent);
                        }
                    }
                    else if (isOneToMany) {
                        OneToManyCollection collection = attr.Value as OneToManyCollection;

                        // Each child gets its own element under the same tag, so a collection of
                        // three becomes three sibling elements with one name.
                        foreach (var child in collection)
                        {
                            XElement newParent = new XElement(tagName.ToXmlName());
                            BuildDataNode(child, newParent, depth);
                            parent.Add(newParent);
                        }
                    }
                    else if (isDivision)
                    {
                        // This cast throws for a value that is not an entity info, and the catch
                        // below then skips the attribute. Like the user branch, the nested call
                        // does not pass depth.
                        IDataDrivenEntityInfo c = (IDataDrivenEntityInfo)attr.Value;
                        XElement newParent = new XElement(tagName.ToXmlName());
                        parent.Add(newParent);
                        BuildDataNode(c, newParent);
                    }
                    else
                    {
                        // Every other attribute becomes one leaf element holding its value.
                        var valueNode = GetValueElem(tagName, attr);
                        parent.Add(valueNode);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error occured when building data node. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Here's the format:
        /// <OpeningDate xmlns:dt="urn:schemas-microsoft-com:datatypes" dt:type="date">2009-02-01</OpeningDate>
        /// </summary>
        private static XElement GetValueElem(string tagName, IDataDrivenAttribute attr)
        {
            // The type is picked from the factory class name, so a name containing
            // SmallDateTimeSqlTypeFactory also matches the DateTime test and is marked dateTime.
            string dataType = "string";
            if (attr.Model.SqlClass != null && attr.Model.SqlClass.ClassName != null)
            {
                if (attr.Model.SqlClass.ClassName.Contains("DateTimeSqlTypeFactory"))
                    dataType = "dateTime";
                else if (attr.Model.SqlClass.ClassName.Contains("DecimalSqlTypeFactory") || attr.Model.SqlClass.ClassName.Contains("IntSqlTypeFactory"))
                    dataType = "number";
            }

            XElement node = new XElement(tagName.ToXmlName(),
                new XAttribute(dt + "type", dataType)
                );

            object value = attr.Value;

            // Strings go through ToWmlText for escaping and line breaks, other non-null values use
            // LINQ to XML's own formatting, and null leaves the element empty.
            if (value is string)
                node.Add(((string)value).ToWmlText());
            else
                if (value != null)
                    node.SetValue(value);

            // An attribute whose model role is "name", in any case, is flagged DisplayName="true"
            // so it can be picked out as the entity's display name.
            if (attr.Model.Attributes.ContainsKey("role") && String.Compare(attr.Model.Attributes["role"], "name", true) == 0)
                node.SetAttributeValue("DisplayName", "true");

            return node;
        }

        /// <summary>
        /// Writes a fixed set of twelve child elements from the third party's value. The ID is
        /// written as plain text and every other field goes through ToWmlText, which turns null or
        /// empty strings into empty text.
        /// </summary>
        private static void BuildDataNode(IDataDrivenThirdParty info, XElement parent)
        {
            ThirdPartyInfo objParty = (ThirdPartyInfo)info.Value;
            parent.Add(
                new XElement("ID", objParty.ID.ToString()),
                new XElement("LongAddress", objParty.LongAddress.ToWmlText()),
                new XElement("Name", objParty.Name.ToWmlText()),
                new XElement("Phone", objParty.Phone.ToWmlText()),
                new XElement("Reference", objParty.Reference.ToWmlText()),
                new XElement("ShortAddress", objParty.ShortAddress.ToWmlText()),
                new XElement("Title", objParty.Title.ToWmlText()),
                new XElement("Address1", objParty.Address1.ToWmlText()),
                new XElement("Address2", objParty.Address2.ToWmlText()),
                new XElement("Address3", objParty.Address3.ToWmlText()),
                new XElement("Address4", objParty.Address4.ToWmlText()),
                new XElement("Address5", objParty.Address5.ToWmlText()));
        }

        /// <summary>
        /// Gives the key the dictionary walk uses to spot an entity it has already seen; for
        /// example model "Person" with ID 42 gives "Person-42".
        /// </summary>
        public static string GetTraversalKey(this IDataDrivenInfo info)
        {
            if (null == info)
                throw new ArgumentNullException("info");

            return string.Format("{0}-{1}", info.ModelId, info.ID);
        }

        /// <summary>
        /// The visited set is shared by the whole walk, so an entity already seen anywhere in the
        /// tree, not only among its own ancestors, is replaced by a two-entry marker holding NAME
        /// and a skip note. A null info gives an empty dictionary.
        /// </summary>
        public static IDictionary<string, object> GetPrimitiveDictionary(this IDataDrivenInfo info, ref HashSet<string> visited)
        {
            var res = new Dictionary<string, object>();

            if (null != info && !visited.Contains(info.GetTraversalKey()))
            {
                // add current object traversal key to the visited set
                visited.Add(info.GetTraversalKey());

                foreach (var attr in info.Attributes)
                {
                    // Keys go through ToXmlName, so two attribute names that clean to the same
                    // text leave only the last value.
                    string attrName = attr.Model.Name.ToXmlName();
                    object primitiveValue = GetPrimitiveValue(attr, ref visited);
                    res[attrName] = primitiveValue;
                }
            }
            else if (null != info && visited.Contains(info.GetTraversalKey()))
            {
                res.Add("NAME", info.Name);
                res.Add("NOTE", "THIS OBJECT HAS BEEN ADDED PREVIOUSLY, SKIPPING");
            }

            return res;
        }

        /// <summary>
        /// Starts a fresh visited set on each call, so separate calls never skip each other's
        /// entities.
        /// </summary>
        public static object GetPrimitiveValue(this IDataDrivenAttribute attr)
        {
            HashSet<string> visited = new HashSet<string>();
            return GetPrimitiveValue(attr, ref visited);
        }

        private static object GetPrimitiveValue(IDataDrivenAttribute attr, ref HashSet<string> visited)
        {
            object res = null;

            // The branch is chosen from the factory class name, unlike the XML walk, which
            // recognises users by model ID.
            bool isOneToMany = attr.Model.SqlClass?.ClassName?.Contains("OneToManySqlTypeFactory") == true;
            bool isUser = attr.Model.SqlClass?.ClassName?.Contains("UserSqlTypeFactory") == true;
            bool isContact = attr.Model.SqlClass?.ClassName?.Contains("ContactEntitySqlTypeFactory") == true;

            if (isContact)
            {
                // A null or non-entity contact value becomes an empty dictionary, because the
                // extension method accepts a null info.
                res = (attr.Value as IDataDrivenInfo).GetPrimitiveDictionary(ref visited);
            }
            else if (isUser)
            {
                IUserInfo user = null;

                // A user may be stored either as a loaded user info or as an integer ID, which is
                // looked up. Any other value leaves the result null.
                if (attr.Value is IUserInfo userInfo)
                {
                    user = userInfo;
                }
                else if (attr.Value is int userId)
                {
                    user = UserMgmtSingleton.Session.GetUserByID(userId);
                }

                if (user != null)
                {
                    res = new Dictionary<string, object>{
                                { "ID", user.ID},
                                { "Name", user.Name.ToWmlText() },
                                { "FullName", user.FriendlyName.ToWmlText() },
                                { "Initials", user.Initials.ToWmlText() },
                                { "WorkPhoneNumber", user.WorkPhoneNumber.ToWmlText() },
                                { "Email", user.Email.ToWmlText() }
                            };
                }
            }
            else if (isOneToMany)
            {
                // A null collection stays null. Otherwise each child becomes its own dictionary,
                // all sharing the same visited set.
                if (attr.Value != null)
                {
                    var collection = attr.Value as System.Collections.IEnumerable;
                    List<object> values = new List<object>();
                    foreach (var child in collection.Cast<IDataDrivenInfo>())
                    {
                        values.Add(child.GetPrimitiveDictionary(ref visited));
                    }

                    res = values;
                }
            }
            else
            {
                // Any value that is not one of the simple types below is returned as null, so
                // nested objects never reach the output.
                res = GetValueElem(attr);
            }

            return res;
        }

        private static object GetValueElem(IDataDrivenAttribute attr)
        {
            object value = attr.Value;
            if (attr.Value != null)
            {
                var type = attr.Value.GetType();
                // The values kept are CLR primitives such as int, bool or double, plus string,
                // DateTime, DateTimeOffset, Guid and decimal.
                if (!type.IsPrimitive
                    && type != typeof(string)
                    && type != typeof(DateTime)
                    && type != typeof(DateTimeOffset)
                    && type != typeof(Guid)
                    && type != typeof(decimal))
                    return null;
            }
            return value;
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Keeps only letters and digits and puts an "x" first when the text starts with a digit,
        /// so "2nd Party" becomes "x2ndParty". The input must be a non-empty string, and text with
        /// no letters or digits raises ArgumentException.
        /// </summary>
        public static string ToXmlName(this string value)
        {
            var sb = new System.Text.StringBuilder();
            if (char.IsDigit(value[0]))
                sb.Append("x");

            foreach (char c in value.ToCharArray())
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);

            string xmlname = sb.ToString();
            if (string.IsNullOrEmpty(xmlname))
                throw new ArgumentException(string.Format("The given value '{0}' cannot be converted to a XML name", value), xmlname);

            return xmlname;
        }

        /// <summary>
        /// Escapes XML special characters first. Only text containing a carriage return is turned
        /// into CDATA, where each line break becomes a literal &lt;w:br/&gt;; Environment.NewLine
        /// is replaced first so a CRLF pair on Windows gives one break instead of two. Text with
        /// only "\n" stays plain text with its newlines.
        /// </summary>
        public static XText ToWmlText(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return new XText("");

            value = System.Security.SecurityElement.Escape(value);
            if (value.Contains("\r"))
                return new XCData(value.Replace(Environment.NewLine, "<w:br/>").Replace("\r", "<w:br/>").Replace("\n", "<w:br/>"));
            else
                return new XText(value);
        }
    }
}
