/*
 * Holds one named text replacement: the text to substitute, the source value and its type, the
 * context and attribute it came from, and the InfoLite it belongs to. Setting OriginalValue clears
 * the text when the value is a DateTime at or below DateTimeUtil.INVALID_DATE or
 * DateTimeUtil.MIN_VALUE, and the fuller constructors set it after the text so that this clearing
 * applies. Settings read once from configuration let the Name setter log when a chosen name is
 * assigned. Serialization writes only fields that differ from their defaults, under short keys,
 * and Clone copies field by field.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Concurrent;


using CMS.Business.Util;
using CMS.Business.Serialization;
using CMS.Business.DataDriven;
using CMS.Config;
using System.Text;

namespace CMS.Business.Tag
{
	/// <summary>
	/// Serializable text replacement value.
	/// </summary>
	[Serializable()]
    public class TextReplacement : ICloneable
    {
        #region DEBUG VARIABLES
        
        /// <summary>
        /// DEBUGTAG
        /// </summary>
        private static string DEBUGTAG = CMSConfigurationSettings.GetConfigString("cms.debug.textreplacement.tagname", string.Empty);

        /// <summary>
        /// DEBUGGINGTAG
        /// </summary>
        private static bool DEBUGGINGTAG = !string.IsNullOrEmpty(DEBUGTAG);

        /// <summary>
        /// Characters that aren't allowed in TextReplacement names
        /// </summary>
        private static char[] UNSAFE = new char[] { '\r', '\n' };

        /// <summary>
        /// If waiting for a specific Text Replacement
        /// </summary>
        private static bool debug = !string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString("cms.debug.textreplacement.name", string.Empty));

        /// <summary>
        /// Text string to wait for
        /// </summary>
        private static string debugTextReplacement = CMSConfigurationSettings.GetConfigString("cms.debug.textreplacement.name", string.Empty);

        #endregion
        
        #region Private Fields

        // local variles private to this class
        private string value = string.Empty;

        /// <summary>
        /// Written only when not whitespace, so a blank name comes back empty after a round trip.
        /// </summary>
        private string name = string.Empty;

		private string context = string.Empty;

		private string attribute = string.Empty;

        /// <summary>
        /// Source value behind Value. valueType records its type separately, so the type is known
        /// even when this is null.
        /// </summary>
        private object originalValue = null;

        /// <summary>
        /// Defaults to string, which is also the value that serialization leaves out.
        /// </summary>
        private Type valueType = typeof(string);

        /// <summary>
        /// Owning info; null until it is set, and serialized only when present.
        /// </summary>
        private InfoLite infoLite = null;

        /// <summary>
        /// Serialized only when true, so it reads back as false when absent.
        /// </summary>
        private bool padded = false;

        #endregion

        #region Properties

        /// <summary>
        /// Context
        /// </summary>
		public string Context
		{
			get { return this.context; }
			set { this.context = value; }
		}

        /// <summary>
        /// Padded
        /// </summary>
        public bool Padded
        {
            get { return this.padded; }
            set { this.padded = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
		{
			get { return this.name; }
			// Both checks only log and compare ignoring case; the name is stored either way.
			set 
            {
                // Check to see if we should break at value
                if (debug)
                {
                    if (string.Compare(debugTextReplacement, value, true) == 0)
                    {
                        CMSLogger.Logger.DebugFormat("Found {0}", debugTextReplacement);
                    }
                }

                // check to see if we should break at name
                if (DEBUGGINGTAG)
                {
                    if (string.Compare(value, DEBUGTAG, true) == 0)
                    {
                        CMSLogger.Logger.DebugFormat("Detected {0}", value);
                    }
                }
                // Always stored, whether or not a debug match was logged.
                this.name = value;
            }
		}

        /// <summary>
        /// Value
        /// </summary>
        public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

        /// <summary>
        /// Value with line breaks replaced by spaces
        /// </summary>
        public string SafeValue
        {
            get
            {
                // Works on a copy, so Value keeps its line breaks; "a\r\nb" becomes "a  b" with
                // two spaces.
                StringBuilder s = new StringBuilder(value);
                foreach (char c in UNSAFE)
                {
                    s = s.Replace(c, ' ');
                }
                return s.ToString();
            }
        }

        /// <summary>
        /// Type of object MatchingValue is
        /// </summary>
        public Type ValueType
        {
            get { return this.valueType; }
            set { this.valueType = value; }
        }

        /// <summary>
        /// The original value
        /// </summary>
        public object OriginalValue
        {
            get { return this.originalValue; }
            set
            {
                originalValue = value;
                // Only clears or keeps the current text and never formats the new value into it. A
                // DateTime at or below either limit empties Value, while any other value, null
                // included, leaves it unchanged.
                this.value = (OriginalValue is DateTime
                        && ((DateTime)OriginalValue <= DateTimeUtil.INVALID_DATE
                        || (DateTime)OriginalValue <= DateTimeUtil.MIN_VALUE))
                        ? string.Empty
                        : this.value;
            }
        }

        /// <summary>
        /// Attribute
        /// </summary>
        public string Attribute
		{
			get { return this.attribute; }
			set { this.attribute = value; }
		}

        /// <summary>
        /// Info
        /// </summary>
        public InfoLite Info
        {
            get { return this.infoLite; }
            set { infoLite = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor to satisfy Serialization
        /// </summary>
        public TextReplacement()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the TextReplacement class.
        /// </summary>
        public TextReplacement(InfoLite info, string context, string name)
        {
            // Goes through the setters, so the Name debug logging applies to new instances.
            this.Info = info;
            this.Context = context;
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the TextReplacement class.
        /// </summary>
        public TextReplacement(InfoLite info, string context, string name, string value)
            : this(info, context, name)
        {
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the TextReplacement class.
        /// </summary>
        public TextReplacement(InfoLite info, string context, string name, string value, bool padded, string attribute, object attributeValue)
            : this(info, context, name, value)
        {
            // Runs after the chained constructor has stored value, so a blank date can still clear
            // it.
            this.Attribute = attribute;
            this.OriginalValue = attributeValue;
            this.padded = padded;

            // ValueType follows the runtime type of attributeValue, and falls back to string when
            // it is null.
            this.ValueType = attributeValue != null
                ? attributeValue.GetType()
                : typeof(string);
        }

        /// <summary>
        /// Initializes a new instance of the TextReplacement class.
        /// </summary>
        public TextReplacement(InfoLite info, string context, string name, string value, bool padded, object original, Type valueType)
            : this(info, context, name, value)
        {
            this.OriginalValue = original;
            // The caller's type is kept even if it differs from the runtime type of original.
            this.ValueType = valueType;
            this.padded = padded;
        }

        /// <summary>
        /// EmptyInfo
        /// </summary>
        [Serializable]
        public class EmptyInfo : InfoBase
        {
            /// <summary>
            /// Fixed model id for this nested placeholder info type.
            /// </summary>
            public override string ModelId
            {
                get { return "empty.model"; }
            }

            public EmptyInfo() 
            { }
        }

        /// <summary>
        /// Deserializes the TextReplacement
        /// </summary>
        /// <param name="info">The sterilized information</param>
        /// <param name="context">The streaming context</param>
        public TextReplacement(SerializationInfo info, StreamingContext context)
        {
            // Assigns the fields directly, so neither the Name logging nor the OriginalValue date
            // clearing runs on read; keys that are absent keep their defaults.
            SerializationInfoEnumerator ie = info.GetEnumerator();

            while (ie.MoveNext())
            {
                SerializationEntry se = ie.Current;

                switch (se.Name)
                {
                    case "a":
                        this.value = info.GetString(se.Name);
                        break;
                    case "b":
                        this.name = info.GetString(se.Name);
                        break;
                    case "c":
                        this.context = info.GetString(se.Name);
                        break;
                    case "d":
                        this.attribute = info.GetString(se.Name);
                        break;
                    case "e":
                        this.originalValue = info.GetValue(se.Name, typeof(object));
                        break;
                    case "f":
                        this.valueType = (Type)info.GetValue(se.Name, typeof(Type));
                        break;
                    case "g":
                        this.infoLite = (InfoLite)info.GetValue(se.Name, typeof(InfoLite));
                        break;
                    case "h":
                        this.padded = info.GetBoolean(se.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Serializes the current TextReplacement
        /// </summary>
        /// <param name="info">The sterilized information</param>
        /// <param name="context">The streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Whitespace-only strings are skipped and read back as empty.
            if (!string.IsNullOrWhiteSpace(this.value))
            {
                info.AddValue("a", this.value);
            }

            if (!string.IsNullOrWhiteSpace(this.name))
            {
                info.AddValue("b", this.name);
            }

            if (!string.IsNullOrWhiteSpace(this.context))
            {
                info.AddValue("c", this.context);
            }

            if (!string.IsNullOrWhiteSpace(this.attribute))
            {
                info.AddValue("d", this.attribute);
            }

            if (this.originalValue != null)
            {
                // Written with its runtime type, so the reader gets an object of the same type
                // back.
                info.AddValue("e", this.originalValue, this.originalValue.GetType());
            }

            if (this.valueType != typeof(string))
            {
                info.AddValue("f", this.valueType);
            }

            if (this.infoLite != null)
            {
                info.AddValue("g", this.infoLite, typeof(InfoLite));
            }

            if (this.padded)
            {
                info.AddValue("h", padded);
            }
        }
        #endregion

        #region ToString

        /// <summary>
        /// Returns the object in a string format
        /// </summary>
        public override string ToString()
        {
            // Shows only the name, which is empty by default.
            return this.Name;
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            // Shallow copy: the copy shares originalValue and infoLite with the source. Fields are
            // set directly, so no setter side effects run.
            TextReplacement tr = new TextReplacement();
            tr.value = this.value;
            tr.name = this.name;
            tr.context = this.context;
            tr.attribute = this.attribute;
            tr.originalValue = this.originalValue;
            tr.valueType = this.valueType;
            tr.infoLite = this.infoLite;
            tr.padded = this.padded;
            return tr;
        }

        #endregion
    }
}
