/*
 * Holds a list of named permission entries and reads or writes it as text. Serialize always writes
 * JSON. Deserialize sends text starting with a brace to Json.NET and anything else to
 * DataContractSerializer as XML, wrapping read errors in SerializationException. Merge combines
 * two stores' entries in order, dropping repeated references.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;

namespace LANBEREX.Infrastructure.Interface
{
    [DataContract]
    public class PermissionStore
    {
        public PermissionStore()
        {
            Initialize();
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook gives Permissions an
        /// empty list before any members are read.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
            Permissions = new List<PermissionAggregate>();
        }

        [DataMember]
        public IList<PermissionAggregate> Permissions { get; set; }

        public void Merge(PermissionStore other)
        {
            if (other == null) throw new System.ArgumentNullException("other");

            // Null lists count as empty. Union keeps this store's entries first, then new ones
            // from other. PermissionAggregate does not override Equals, so only the same instance
            // counts as a duplicate, not equal names.
            this.Permissions = new List<PermissionAggregate>((this.Permissions ?? new PermissionAggregate[0]).Union(other.Permissions ?? new PermissionAggregate[0]));
        }

        public static PermissionStore Merge(PermissionStore store1, PermissionStore store2)
        {
            if (store1 == null) throw new System.ArgumentNullException("store1");

            if (store2 == null) throw new System.ArgumentNullException("store2");

            var newStore = new PermissionStore();

            newStore.Permissions = new List<PermissionAggregate>((store1.Permissions ?? new PermissionAggregate[0]).Union(store2.Permissions ?? new PermissionAggregate[0]));

            return newStore;
        }

        /// <summary>
        /// Deserializes the PermissionStore
        /// </summary>
        public static PermissionStore Deserialize(string data)
        {
            // Null or empty text yields an empty store. The brace check looks at the very first
            // character, so JSON with leading whitespace is sent to the XML reader.
            if (string.IsNullOrEmpty(data)) return new PermissionStore();
            if (data.StartsWith("{")) return DeserializeJson(data);
            return DeserializeXml(data);
        }

        private static PermissionStore DeserializeJson(string json)
        {
            PermissionStore store = new PermissionStore();
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    store = JsonConvert.DeserializeObject<PermissionStore>(json);
                }
                catch (System.Exception exception)
                {
                    throw new SerializationException("Permission store definition could not be read.", exception);
                }
            }
            return store;
        }

        private static PermissionStore DeserializeXml(string xml)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(PermissionStore));
            PermissionStore store = new PermissionStore();
            if (!string.IsNullOrEmpty(xml))
            {
                try
                {
                    XmlReader xmlReader = XmlReader.Create(new StringReader(xml));
                    store = (PermissionStore)serializer.ReadObject(xmlReader);
                }
                catch (System.Exception exception)
                {
                    throw new SerializationException("Permission store definition could not be read.", exception);
                }
            }
            return store;
        }

        public static string Serialize(PermissionStore store)
        {
            return JsonConvert.SerializeObject(store);
        }
    }

    [DataContract]
    public class PermissionAggregate
    {
        [DataMember]
        public string PermissionName { get; set; }
        [DataMember]
        public string PermissionXml { get; set; }
    }
}
