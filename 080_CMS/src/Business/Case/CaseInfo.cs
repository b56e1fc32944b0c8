/*
 * Abstract base for one managed case: its client, court, reference, category, instance, case date,
 * undertaking, storage, closed flag, timestamps and additional contacts. Identity rests on the
 * inherited ID alone, because Equals and GetHashCode both use it. ToXML writes the attributes of a
 * Case element, and FromXML reads the same attribute names back with the same date format
 * provider. Reference searches strip spaces and then do either a substring match or a whole-value
 * match. DisplayProperties gathers the descriptor attributes that are flagged for summary display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using CMS.Business.Exceptions;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.Case
{
    /// <summary>
    /// Information object for <code>CaseMgmtSession</code>
    /// CaseInfo stores every relevant information about one of
    /// the managed cases
    /// </summary>
    [Serializable()]
    public abstract class CaseInfo : InfoBase, IInfoProperties, ICaseInfo
    {
        public static string SEARCH_SEPARATOR = ";";
        /// <summary>
        /// These are public static fields and not readonly, so any code can reassign them; the
        /// parameterless constructor starts a case at UNPERSISTED_CASE_ID (0), not INVALID_CASE_ID
        /// (-1).
        /// </summary>
        public static int INVALID_CASE_ID = -1;
        public static int UNPERSISTED_CASE_ID = 0;
        /// <summary>
        /// It is built without a DateTimeKind, so its Kind is Unspecified.
        /// </summary>
        public static DateTime INVALID_CASEDATE = new DateTime(1900, 1, 1, 0, 0, 0, 0);

        protected int _clientId = -1;
        protected int court = -1;
        protected String reference = null;
        protected String category = null;
        protected String instance = null;
        /// <summary>
        /// The default is evaluated at construction. The four-argument constructor writes this
        /// field directly and so bypasses the UTC-kind check in the CaseDate setter.
        /// </summary>
        protected DateTime caseDate = DateTimeUtil.CurrentDateAsUtc;
        protected Undertakings undertaking = Undertakings.NA;
        protected string _storage = string.Empty;
        protected bool _closed = false;
        protected DateTime _createdDate = DateTimeUtil.MIN_VALUE;
        protected DateTime _modifiedDate = DateTimeUtil.MIN_VALUE;
        /// <summary>
        /// Each instance gets its own empty dictionary; the setter replaces the reference as a
        /// whole and accepts null.
        /// </summary>
        protected Dictionary<string, List<IDataDrivenInfo>> additionalContacts = new Dictionary<string, List<IDataDrivenInfo>>();

        /// <summary>
        /// Reference, category and instance start as empty strings rather than null, so
        /// CompareCaseReference can strip spaces from Reference without throwing.
        /// </summary>
        public CaseInfo()
            : base(UNPERSISTED_CASE_ID, string.Empty)
        {
            this.reference = string.Empty;
            this.category = string.Empty;
            this.instance = string.Empty;
        }

        /// <summary>
        /// reference is stored exactly as passed, so a null here makes a later CompareCaseReference
        /// throw when it strips spaces.
        /// </summary>
        public CaseInfo(int id, String name, String reference, DateTime caseDate)
            : base(id, name)
        {
            this.reference = reference;
            this.category = string.Empty;
            this.instance = string.Empty;
            this.caseDate = caseDate;
        }

        /// <summary>
        /// The hash is the ID, to match Equals. Changing ID while the case is a dictionary key or a
        /// hash-set member leaves it in the wrong bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID;
        }

        public int ClientId
        {
            get
            {
                return this._clientId;
            }

            set
            {
                this._clientId = value;
            }
        }

        #region getter setter
        public virtual int Court
        {
            get
            {
                return this.court;
            }

            set
            {
                this.court = value;
            }
        }

        public virtual bool Closed
        {
            get
            {
                return this._closed;
            }

            set
            {
                this._closed = value;
            }
        }

        public virtual string Storage
        {
            get
            {
                return this._storage;
            }

            set
            {
                this._storage = value;
            }
        }

        public virtual string Reference
        {
            get
            {
                return this.reference;
            }

            set
            {
                this.reference = value;
            }
        }

        public virtual DateTime CreatedDate
        {
            get
            {
                return this._createdDate;
            }

            set
            {
                this._createdDate = value;
            }
        }

        public virtual DateTime ModifiedDate
        {
            get
            {
                return this._modifiedDate;
            }

            set
            {
                this._modifiedDate = value;
            }
        }

        public virtual DateTime CaseDate
        {
            get
            {
                return this.caseDate;
            }

            set
            {
                // Only values that DateTimeUtil.IsUtcKind accepts get through. Anything else
                // throws CMSException naming the kind, e.g. a Local date gives "CaseDate set to
                // date of kind Local".
                if (!DateTimeUtil.IsUtcKind(value))
                {
                    throw new CMSException(string.Concat("CaseDate set to date of kind ", value.Kind.ToString()));
                }
               
                this.caseDate = DateTimeUtil.AsUtcDt(value);
            }
        }

        public Undertakings Undertaking
        {
            get
            {
                return this.undertaking;
            }

            set
            {
                this.undertaking = value;
            }
        }

        public virtual string Category
        {
            get
            {
                return this.category;
            }

            set
            {
                this.category = value;
            }
        }

        public virtual string Instance
        {
            get
            {
                return this.instance;
            }

            set
            {
                this.instance = value;
            }
        }

        public virtual Dictionary<string, List<IDataDrivenInfo>> AdditionalContacts
        {
            get
            {
                return this.additionalContacts;
            }

            set
            {
                this.additionalContacts = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds the XML-representation of the CaseInfo. The Function doesn't 
        /// save primitive-type-Attributes which are available through the ID.
        /// </summary>
        /// <param name="writer"><code>XmlTextWriter</code> the representation
        ///	gets writen to</param>
        public virtual void ToXML(ref XmlTextWriter writer)
        {
            // The Case element is left open, so an override can add further attributes or
            // children, and the caller must write the end element.
            writer.WriteStartElement("Case");
            writer.WriteAttributeString("CaseName", this.Name);
            writer.WriteAttributeString("CaseID", this.ID.ToString());
            IFormatProvider format = DateTimeUtil.DATE_FORMAT;
            // The format is DateTimeUtil.DATE_FORMAT, the same provider FromXML parses with; a
            // round trip relies on both sides using it.
            writer.WriteAttributeString("CaseDate", this.CaseDate.ToString(format));
            writer.WriteAttributeString("CaseReference", this.Reference);
            writer.WriteAttributeString("CaseCategory", this.Category);
            writer.WriteAttributeString("CaseInstance", this.Instance);
            // Undertaking is written as its enum name, which FromXML parses back
            // case-insensitively.
            writer.WriteAttributeString("CaseUndertaking", this.Undertaking.ToString());
        }

        /// <summary>
        /// Builds the info from a XML-representation. It can only be used
        /// with a <code>XmlTextReader</code> that currently reads the part 
        /// of the XML-representation, which is created by the 
        /// <code>CaseInfo</code>!
        /// </summary>
        /// <seealso cref="CaseInfo.ToXML"/>
        /// <param name="reader">initialized <code>XmlTestReader</code></param>	
        public virtual void FromXML(XmlTextReader reader)
        {
            // Only attributes of the current node are read, so the reader must sit on a Case
            // element; int.Parse throws if CaseID is missing or not numeric.
            this.ID = int.Parse(reader["CaseID"]);
            this.Name = reader["CaseName"];
            // The parsed date goes through AsUtcDt and then through the CaseDate setter, whose
            // kind check can throw.
            this.CaseDate = DateTimeUtil.AsUtcDt(DateTime.Parse(reader["CaseDate"], DateTimeUtil.DATE_FORMAT));
            this.Reference = reader["CaseReference"];
            this.Category = reader["CaseCategory"];
            this.Instance = reader["CaseInstance"];
            // ignoreCase is true, so "na" and "NA" both match; a missing or unknown name throws.
            this.Undertaking = (Undertakings)Enum.Parse(typeof(Undertakings), reader["CaseUndertaking"], true);
        }

        /// <summary>
        /// Compares the Reference of the CaseInfo. It can be set 
        /// weather the Comparison should be case or Whitespace sensifiv 
        /// </summary>
        /// <param name="findText">text to be found</param>
        /// <param name="matchCase">case sensitiv</param>
        /// <param name="matchWholeWord">whitespace sensitive</param>
        /// <returns>found</returns>
        public virtual bool CompareCaseReference(String findText, bool matchCase, bool matchWholeWord)
        {
            return this.Compare(this.Reference, findText, matchCase, matchWholeWord);
        }

        protected virtual bool Compare(String attribute, String with, bool matchCase, bool matchWholeWord)
        {
            // Spaces are stripped from the stored value and the search text: reference "AB 12"
            // matches search "AB12" and "AB 12". A null Reference throws here.
            attribute = attribute.Replace(" ", string.Empty);
            // A null search text stays null. It then throws in both substring branches, while the
            // whole-value branches just return false.
            with = (with == null) ? null : with.Replace(" ", string.Empty);
            // Substring mode: with case ignored, reference "AB 12/3" becomes "ab12/3" and search
            // "b 12" becomes "b12", which is found at index 1, so the result is true.
            if (!matchWholeWord)
            {
                if (!matchCase)
                {
                    // ToLower uses the current culture.
                    return (attribute.ToLower().IndexOf(with.ToLower()) != -1);
                }
                else
                {
                    return (attribute.IndexOf(with) != -1);
                }
            }
            else
            {
                // Whole-value mode compares the entire stripped strings, not single words. "AB 12"
                // matches "ab12" when case is ignored, but "AB12 X" does not match "AB12".
                if (!matchCase)
                {
                    // CaseInsensitiveComparer.Default compares using the current culture; it
                    // returns 0 only for equal strings.
                    return (System.Collections.CaseInsensitiveComparer.Default.Compare(attribute, with) == 0);
                }
                else
                {
                    return attribute.Equals(with);
                }
            }
        }

        /// <summary>
        /// Compares CaseInfo to another source, only if its int or CaseInfo itself,
        /// CaseInfos are compared via their ID. All other types are not equal
        /// </summary>
        /// <param name="obj">int or CaseInfo</param>
        /// <returns>Are they the same?</returns>
        public override bool Equals(object obj)
        {
            // A boxed int is compared with the ID, so a case with ID 5 equals 5. The reverse call,
            // 5.Equals(case), is false.
            if (obj is int)
            {
                return this.ID.Equals(obj);
            }

            // Any CaseInfo subclass qualifies, so cases of different subclasses with the same ID
            // are equal. Two unsaved cases, both with ID 0, are equal too.
            CaseInfo ci = obj as CaseInfo;
            if (ci == null)
            {
                return false;
            }

            return this.ID.Equals(ci.ID);
        }

        /// <summary>
        /// A new dictionary is built on each get, so changes made to the result do not reach the
        /// case.
        /// </summary>
        public virtual Dictionary<string, string> DisplayProperties
        {
            get
            {
                Dictionary<string, string> propertyList = new Dictionary<string, string>();

                // The cast gives null for subclasses that do not implement IDataDrivenCaseInfo.
                foreach (IDataDrivenEntityDescriptorAttribute desAttrib in DataDriven.EntityUtil.GetDescriptorAttributes(this as IDataDrivenCaseInfo))
                {
                    if (desAttrib.SummaryDisplay)
                    {
                        // Indexer assignment means a later attribute with the same Name overwrites
                        // the earlier value instead of throwing.
                        propertyList[desAttrib.Name] = desAttrib.Value;
                    }
                }

                return propertyList;
            }
        }
    }
}
