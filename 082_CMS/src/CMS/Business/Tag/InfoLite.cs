/*
 * Lightweight reference to an info object, made of an id, a model id and a name, so it can be
 * stored and compared without loading the object. Instance(id, modelId, name) and Instance(IInfo)
 * hand out one shared object per id and model id from a static ConcurrentDictionary, while
 * Instance(int) always builds a new id-only object. Equality and hashing use infoId plus modelId
 * ignoring case, and the name plays no part. Serialization writes a field only when it differs
 * from its default.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Concurrent;
using System.Text;


using CMS.Business.Util;
using CMS.Business.Serialization;
using CMS.Business.DataDriven;


namespace CMS.Business.Tag
{
    /// <summary>
    /// Serializable information used to lookup an object without loading the
    /// object itself.
    /// </summary>
    [Serializable()]
    public class InfoLite
    {
        #region Constructors

        public static readonly int BASE_DEFAULT_INFO_ID = -10000000;

        public static readonly int PAD_START = -2000002321;

        /// <summary>
        /// Default constructor used for the empty instance
        /// </summary>
        private InfoLite()
        { }

        /// <summary>
        /// The key joins id and model id, so 5 and "Case" give "5:Case", compared ignoring case. A
        /// new object is built on every call but is dropped when the key exists, so the name stored
        /// first wins for that key.
        /// </summary>
        static public InfoLite Instance(int id, string modelId, string name)
        {
            string index = string.Format("{0}:{1}", id, modelId);
            return factory.GetOrAdd(index, new InfoLite(id, modelId, name));
        }

        static public InfoLite Instance(IInfo info)
        {
            return Instance(info.ID, info.ModelId, info.Name);
        }

        /// <summary>
        /// Not cached: every call returns a new object with the default model id and an empty name.
        /// </summary>
        static public InfoLite Instance(int id)
        {
            return new InfoLite(id);
        }

        private InfoLite(int id)
        {
            infoId = id;
        }

        private InfoLite(IInfo info)
            : this(info.ID, info.ModelId, info.Name)
        { }

        private InfoLite(int id, string modelId, string name)
        {
            this.infoId = id;
            this.modelId = modelId;
            this.name = name;
        }

        /// <summary>
        /// Shared sentinel that keeps the invalid id, the default model id and an empty name.
        /// </summary>
        static public InfoLite Empty = new InfoLite();

        /// <summary>
        /// Grows by one entry for each distinct id and model pair; nothing in this class removes
        /// entries.
        /// </summary>
        static private ConcurrentDictionary<string, InfoLite> factory =
            new ConcurrentDictionary<string, InfoLite>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Public Members

        public int infoId = InfoBase.INVALID_ID;

        /// <summary>
        /// The default that serialization leaves out and the reader restores.
        /// </summary>
        public string modelId = "oe.empty"; //. The model id of the object we are linking to.

        public string name = string.Empty;

        #endregion

        #region ToString

        public override string ToString()
        {
            return string.Format("{0}:{1}({2})", infoId, name, modelId);
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// Deserializes the InfoLite
        /// </summary>
        /// <param name="info">The sterilized information</param>
        /// <param name="context">The streaming context</param>
        public InfoLite(SerializationInfo info, StreamingContext context)
        {
            // Reads only the entries that were written, so fields left out keep their
            // initializers.
            SerializationInfoEnumerator ie = info.GetEnumerator();

            while (ie.MoveNext())
            {
                SerializationEntry se = ie.Current;

                switch (se.Name)
                {
                    case "a":
                        this.infoId = info.GetInt32(se.Name);
                        break;
                    case "b":
                        this.modelId = info.GetString(se.Name);
                        break;
                    case "c":
                        this.name = info.GetString(se.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Serializes the current InfoLite
        /// </summary>
        /// <param name="info">The sterilized information</param>
        /// <param name="context">The streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Defaults are skipped and restored by the initializers on read, so a name made only
            // of whitespace comes back empty.
            if (this.infoId != InfoBase.INVALID_ID)
            {
                info.AddValue("a", this.infoId);
            }

            if (string.Compare(this.modelId, "oe.empty", true) != 0)
            {
                info.AddValue("b", this.modelId);
            }

            if (!string.IsNullOrWhiteSpace(this.name))
            {
                info.AddValue("c", this.name);
            }
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            // Delegates to ==, so an argument that is not an InfoLite compares unequal.
            return (this == (obj as InfoLite));
        }

        public override int GetHashCode()
        {
            // The hash uses infoId and modelId without case, matching the comparison in ==.
            return this.infoId ^ (this.modelId == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.modelId));
        }

        static public bool operator ==(InfoLite a, InfoLite b)
        {
            // The cast to object makes this a reference check instead of calling this operator
            // again.
            if (a == (object)b)
                return true;

            // Null equals only null, which the reference check above already covered.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            if (a.infoId != b.infoId)
                return false;

            if (string.Compare(a.modelId, b.modelId, true) != 0)
                return false;

            return true;
        }

        static public bool operator !=(InfoLite a, InfoLite b)
        {
            return !(a == b);
        }

        #endregion
    }
}
