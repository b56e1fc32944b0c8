using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Turns objects into strings and back: data-contract XML (GetString / GetObject), JSON
    /// (ToJson / FromJson) and binary (GetObjectFromBytes). The XML names the object's type, so an
    /// object written as a subclass reads back as that subclass; types that are only known by their
    /// base are made known with RegisterKnownTypes.
    /// </summary>
    public static class SerializationUtils
    {
        private static readonly object knownTypesLock = new object();
        private static readonly List<Type> knownTypes = new List<Type>();

        /// <summary>
        /// Makes the data contracts of an assembly known to GetString and GetObject.
        /// </summary>
        public static void RegisterKnownTypes(Assembly assembly)
        {
            lock (knownTypesLock)
            {
                foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && t.IsDefined(typeof(DataContractAttribute), false)))
                {
                    if (!knownTypes.Contains(type))
                    {
                        knownTypes.Add(type);
                    }
                }
            }
        }

        public static string GetString(object value)
        {
            if (value == null)
            {
                return null;
            }

            var serializer = CreateSerializer(value.GetType());
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                serializer.WriteObject(writer, value);
            }

            return builder.ToString();
        }

        public static string GetString<T>(T value)
        {
            return GetString((object)value);
        }

        public static object GetObject(string value)
        {
            return GetObject(value, null);
        }

        public static T GetObject<T>(this string value)
        {
            return (T)GetObject(value, typeof(T));
        }

        public static object GetObjectFromBytes(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (var stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static object GetObject(string value, Type expectedType)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            using (var reader = XmlReader.Create(new StringReader(value)))
            {
                return CreateSerializer(expectedType).ReadObject(reader);
            }
        }

        /// <summary>
        /// Every object is written as xs:anyType with its type named, so it can be read back
        /// whatever type the reader expects.
        /// </summary>
        private static DataContractSerializer CreateSerializer(Type type)
        {
            List<Type> types;
            lock (knownTypesLock)
            {
                types = new List<Type>(knownTypes);
            }

            if (type != null)
            {
                types.Add(type);
            }

            return new DataContractSerializer(typeof(object), types);
        }
    }
}
