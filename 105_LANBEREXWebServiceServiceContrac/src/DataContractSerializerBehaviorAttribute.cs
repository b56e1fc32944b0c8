using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Xml;
using Common.Logging;
using System.ServiceModel;
using System.Data.Entity.Core.Objects;


namespace LANBEREX.WebService.ServiceContracts
{
	/// <summary>
	/// Declared for methods but also implements IContractBehavior. Either way, each operation ends
	/// up with the HTTP serializer behavior followed by the Dbml behavior.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class DataContractSerializerBehaviorAttribute : Attribute, IOperationBehavior, IContractBehavior
	{
		#region IOperationBehavior Members

		public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
		{
		}

		public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
		{
			// The serializer behavior is applied first; the Dbml behavior then runs on the
			// operation it has already configured.
			IOperationBehavior serializationBehavior = new HttpSerializerOperationBehavior(description);
			serializationBehavior.ApplyClientBehavior(description, proxy);
            serializationBehavior = new DbmlSerializationBehavior();
            serializationBehavior.ApplyClientBehavior(description, proxy);
		}

		public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
		{
			// Same order as on the client side, so both ends build their serializers the same way.
			IOperationBehavior serializationBehavior = new HttpSerializerOperationBehavior(description);
			serializationBehavior.ApplyDispatchBehavior(description, dispatch);
            serializationBehavior = new DbmlSerializationBehavior();
            serializationBehavior.ApplyDispatchBehavior(description, dispatch);
		}

		public void Validate(OperationDescription description)
		{
		}

		#endregion

		#region IContractBehavior Members

		public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			foreach (var operation in contractDescription.Operations)
			{
				// Behaviors is keyed by type, and adding a second instance of the same type
				// throws. Operations that already carry the behavior keep it and get no second
				// Dbml behavior.
				if (!operation.Behaviors.Contains(typeof(HttpSerializerOperationBehavior)))
				{
					operation.Behaviors.Add(new HttpSerializerOperationBehavior(operation));
                    operation.Behaviors.Add(new DbmlSerializationBehavior());
				}
			}
		}

		public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
		{
			foreach (var operation in contractDescription.Operations)
			{
				// Same guard as on the client side: an operation already holding the serializer
				// behavior is left unchanged.
				if (!operation.Behaviors.Contains(typeof(HttpSerializerOperationBehavior)))
				{
					operation.Behaviors.Add(new HttpSerializerOperationBehavior(operation));
                    operation.Behaviors.Add(new DbmlSerializationBehavior());
				}
			}
		}

		public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
		{
		}

		#endregion
	}

    /// <summary>
    /// Maps LINQ to SQL EntitySet&lt;T&gt; to List&lt;T&gt; on the wire and back again, so entity
    /// associations serialize as plain lists.
    /// </summary>
    public class DbmlDataContractSurrogate : IDataContractSurrogate
    {
        #region IDataContractSurrogate Members

        public object GetCustomDataToExport(Type clrType, Type dataContractType)
        {
            return null;
        }

        public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType)
        {
            return null;
        }

        public Type GetDataContractType(Type type)
        {
            // EntitySet<Order> is described to the serializer as List<Order>; all other types pass
            // through unchanged.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Data.Linq.EntitySet<>))
            {
                Type contentType = type.GetGenericArguments()[0];
                return typeof(List<>).MakeGenericType(contentType);
            }
            return type;
        }

        public object GetDeserializedObject(object obj, Type targetType)
        {
            Type incomingDataType = obj.GetType();
            bool targetIsEntitySet = IsEntitySet(targetType); 
            // A list is turned back into an EntitySet only when the target member is an EntitySet;
            // lists for any other target are returned as they arrived.
            if (incomingDataType.IsGenericType && incomingDataType.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (targetIsEntitySet)
                {
                    Type contentType = targetType.GetGenericArguments()[0];
                    Type entitySetType = typeof(System.Data.Linq.EntitySet<>).MakeGenericType(contentType);
                    var result = Activator.CreateInstance(entitySetType);
                    // The items are copied into a new EntitySet, so the result is not attached to
                    // any data context.
                    entitySetType.GetMethod("AddRange").Invoke(result, new object[] { obj });
                    return result;
                }
            }
            return obj;
        }

        public void GetKnownCustomDataTypes(System.Collections.ObjectModel.Collection<Type> customDataTypes)
        {
        }

        public object GetObjectToSerialize(object obj, Type targetType)
        {
            Type objectType = obj.GetType();
            // The entity set is copied into a new List<T> before writing. The set itself is never
            // handed to the serializer.
            if (IsEntitySet(objectType))
            {
                Type contentType = objectType.GetGenericArguments()[0];
                Type outType = typeof(List<>).MakeGenericType(contentType);
                var result = Activator.CreateInstance(outType);
                outType.GetMethod("AddRange").Invoke(result, new object[] { obj });
                return result;
            }   
            return obj;
        }

        public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData)
        {
            // Imported names with this prefix map to the open EntitySet<> type; returning null
            // leaves all other names to the default import.
            if (typeName.StartsWith("EntitySetSurrogate"))
            {
                return typeof(System.Data.Linq.EntitySet<>);
            }
            return null;
        }

        public System.CodeDom.CodeTypeDeclaration ProcessImportedType(System.CodeDom.CodeTypeDeclaration typeDeclaration, System.CodeDom.CodeCompileUnit compileUnit)
        {
            return typeDeclaration;
        }

        private static bool IsEntitySet(Type targetType)
        {
            return (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(System.Data.Linq.EntitySet<>));
        }
        #endregion
    }

    /// <summary>
    /// Replaces the default operation serializer with one that knows every fault and data contract
    /// type found when the class is loaded.
    /// </summary>
    public class HttpSerializerOperationBehavior : DataContractSerializerOperationBehavior
	{
		private static IList<Type> serviceExceptions;

		private static IList<Type> dataContractTypes;

		/// <summary>
		/// assume the bd data context contains all domain objects.
		/// </summary>
		static HttpSerializerOperationBehavior()
		{
			// Fault types are read from this assembly's public types; AuthenticationFault lives in
			// another assembly and is added by hand.
			serviceExceptions = Assembly.GetExecutingAssembly().GetExportedTypes()
				.Where(type => typeof(LANBEREX.Infrastructure.Interface.Exceptions.ServiceFault).IsAssignableFrom(type)).ToList();

			serviceExceptions.Add(typeof(LANBEREX.Infrastructure.Security.AuthenticationFault));

			var executingAssemblyTypes = Assembly.GetExecutingAssembly().GetExportedTypes();
			var bdDataContextTypes = typeof(LANBEREX.Infrastructure.Domain.EvlaLinDataContext).Assembly.GetExportedTypes();
			var accountingConstantsTypes = typeof(LANBEREX.Accounting.Interface.Constants.ActionNames).Assembly.GetExportedTypes();
			var combinedTypes = executingAssemblyTypes.Union(bdDataContextTypes).Union(accountingConstantsTypes);

			// Open generic definitions are left out, because a known type must be a closed type.
			dataContractTypes = combinedTypes.Where(type =>
				type.GetCustomAttributes(typeof(DataContractAttribute), true).Length > 0 && !type.IsGenericTypeDefinition).ToList();

			// Every non-out parameter type and return type of each [OperationContract] method in
			// this assembly is also registered as a known type.
			var serviceContractTypes = Assembly.GetExecutingAssembly().GetTypes().SelectMany(type => type.GetMethods())
				.Where(type => type.GetCustomAttributes(typeof(OperationContractAttribute), true).Length > 0)
				.SelectMany(method =>
							method.GetParameters().Where(pm => !pm.IsOut).Select(pm => pm.ParameterType)
								.Union(new[] { method.ReturnType }));

			// The comparer treats T[] and IList<T> as the same type, so for example Order[] and
			// IList<Order> keep only the first one found. Interfaces are left out: their contract is
			// xs:anyType, the one object already has, and a second type under it is refused.
			dataContractTypes = dataContractTypes.Union(serviceContractTypes.Where(type => !type.IsInterface)).Distinct(new ExportTypeComparer()).ToList();
		}


		public HttpSerializerOperationBehavior(OperationDescription operationDescription)
			: base(operationDescription)
		{
		}

		public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns,
			IList<Type> knownTypes)
		{
			// Both CreateSerializer overloads go through this factory, so either path gets the
			// same known types, surrogate and resolver.
			return CreateDataContractSerializer(type, name, ns, knownTypes);
		}

		public static XmlObjectSerializer CreateDataContractSerializer(Type type, string name, string ns,
			IList<Type> knownTypes)
		{
			// A null knownTypes argument counts as empty. Union drops exact duplicates across the
			// three sources.
			var combinedTypes = serviceExceptions.Union(dataContractTypes).Union(knownTypes ?? new Type[] { }).ToList();

            // The item limit is int.MaxValue, and preserveObjectReferences is false. An object
            // reached twice is written twice unless its contract sets IsReference.
            return new DataContractSerializer(type, name, ns, combinedTypes, int.MaxValue, false, false, new DbmlDataContractSurrogate(), new ProxyDataContractResolver()); //ProxyDataContractResolver allows us to send entity framework proxies over the wire! 
		}

		public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns,
			IList<Type> knownTypes)
		{
			return CreateDataContractSerializer(type, name.Value, ns.Value, knownTypes);
		}

		
		private class DebugDataContractSerializer : XmlObjectSerializer
		{
			private DataContractSerializer serializer;

			public DebugDataContractSerializer(Type type, string rootName, string rootNamespace, IEnumerable<Type> knownTypes,
				int maxItemsInObjectGraph, bool ignoreExtensionDataObject, bool preserveObjectReferences, IDataContractSurrogate dataContractSurrogate)
			{
				serializer = new DataContractSerializer(type, rootName, rootNamespace, knownTypes, maxItemsInObjectGraph, ignoreExtensionDataObject, preserveObjectReferences, dataContractSurrogate, new ProxyDataContractResolver());
			}

			public override bool IsStartObject(XmlDictionaryReader reader)
			{
				try
				{
					return serializer.IsStartObject(reader);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
					throw;
				}
			}

			public override object ReadObject(Stream stream)
			{
				using (XmlReader reader = XmlReader.Create(new XmlSanitizingStream(stream)))
				{
					return base.ReadObject(reader);
				}
			}

			public override object ReadObject(XmlDictionaryReader reader, bool verifyObjectName)
			{
				try
				{
					return serializer.ReadObject(reader, verifyObjectName);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
					throw;
				}
			}

			public override void WriteEndObject(XmlDictionaryWriter writer)
			{
				try
				{
					serializer.WriteEndObject(writer);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
					throw;
				}
			}

			public override void WriteObjectContent(XmlDictionaryWriter writer, object graph)
			{
				try
				{
					serializer.WriteObjectContent(writer, graph);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
					throw;
				}
			}

			public override void WriteStartObject(XmlDictionaryWriter writer, object graph)
			{
				try
				{
					serializer.WriteStartObject(writer, graph);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
					throw;
				}
			}

			private static ILog Log = LogManager.GetLogger<DebugDataContractSerializer>();
		}

		/// <summary>
		/// A StreamReader that drops characters not allowed in XML 1.0, so the reader after it
		/// never sees them. The constructor detects the encoding from a byte order mark.
		/// </summary>
		public class XmlSanitizingStream : StreamReader
		{
			public XmlSanitizingStream(Stream streamToSanitize)
				: base (streamToSanitize, true)
			{
			}

			#region Constants

			/// <summary>
			/// End of file;
			/// </summary>
			private const int EOF = -1;

			#endregion

			#region Public static methods

			/// <summary>
			/// Returns true iff the given character is legal in an XML document based
			/// on the specification of the given XML version.
			/// </summary>
			/// <param name="xmlVersion">"1.0" or "1.1", otherwise an ArgumentOutOfRangeException is thrown</param>
			/// <param name="character">The character to check</param>
			/// <returns>true iff the given character is legal in an XML document</returns>
			public static bool IsLegalXmlChar(string xmlVersion,
				int character)
			{
				switch (xmlVersion)
				{
					case "1.1":
						// In 1.1, 11 and 12 are rejected, but 127 through 132 and 134 through 159
						// are also rejected, while 133 is allowed.
						return !(
							(character <= 8) ||
							(character == 11 || character == 12) ||
							(character > 13 && character < 32) ||
							(character > 126 && character < 133) ||
							(character > 133 && character < 160) ||
							(character > 1114111)
						);
					case "1.0":
						// Under 1.0, 9, 10 and 13 are kept, but 11 (vertical tab), 65534 and 65535
						// are removed.
						return
						(
							character == 9 ||
							character == 10 ||
							character == 13 ||
							(character >= 32 && character <= 55295) ||
							(character >= 57344 && character <= 65533) ||
							(character >= 65536 && character <= 1114111)
						);
					default:
						throw new ArgumentOutOfRangeException("xmlVersion", string.Format("'{0}' is not a valid XML version.", xmlVersion));
				}
			}

			/// <summary>
			/// Returns true iff the given character is valid in an XML document based
			/// on the XML 1.0 specification (currently the only specification in use for
			/// XML data).
			/// </summary>
			/// <param name="character">The character to check</param>
			/// <returns>true iff the given character is legal in an XML document</returns>
			public static bool IsLegalXmlChar(int character)
			{
				// Read hands out single UTF-16 code units. Both halves of a surrogate pair fall in
				// the 55296–57343 gap, so characters above 65535 are removed.
				return IsLegalXmlChar("1.0", character);
			}

			#endregion

			#region Overrides

			/// <summary>
			/// Reads the next character from the input stream and removes all characters which are either
			/// not supported by UTF-16 (surrogate characters) and characters which are invalid in an XML
			/// document. 
			/// </summary>
			/// <returns>
			/// The next character from the input stream as an int value or <see cref="EOF"/> in the case of
			/// end-of-file.
			/// </returns>
			public override int Read()
			{
				int character;

				do
				{
					character = base.Read();
				}
				while ((character != EOF) && (!IsLegalXmlChar(character)));

				return character;
			}

			/// <summary>
			/// Returns the next character from the input stream without consuming it, after skipping invalid characters.
			/// </summary>
			/// <returns>
			/// An integer representing the next character that is available to be read or -1 if no
			/// more characters are available.
			/// </returns>
			public override int Peek()
			{
				int character;

				do
				{
					character = base.Peek();

					if (IsLegalXmlChar(character))
					{
						break;
					}

					// Peek has a side effect: it consumes illegal characters so that the next Read
					// returns the same character it reported. At EOF, base.Read returns -1 as well
					// and the loop ends.
					character = base.Read();
				}
				while (character != EOF);

				return character;
			}

			/// <summary>
			/// Reads the given number of characters into the given buffer starting at the given index.
			/// </summary>
			/// <param name="buffer">The target buffer.</param>
			/// <param name="index">The starting index.</param>
			/// <param name="count">The maximum number of characters to read.</param>
			/// <returns>The number of characters read.</returns>
			public override int Read(char[] buffer, int index, int count)
			{
				if (buffer == null)
				{
					throw new ArgumentNullException("buffer");
				}
				else if (index < 0)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				else if (count < 0)
				{
					throw new ArgumentOutOfRangeException("count");
				}
				else if ((buffer.Length - index) < count)
				{
					throw new ArgumentException();
				}

				int numberOfCharactersRead = 0;

				do
				{
					// This goes through the filtering Read, so only legal characters are counted
					// toward count.
					int character = Read();

					if (character == EOF)
					{
						return numberOfCharactersRead;
					}

					buffer[index + numberOfCharactersRead] = (char)character;
					++numberOfCharactersRead;

				}
				while (numberOfCharactersRead < count);

				return numberOfCharactersRead;
			}

			/// <summary>
			/// Reads a maximum of the given number of characters and tries to read all. 
			/// </summary>
			/// <param name="buffer">The target buffer.</param>
			/// <param name="index">The index to start reading into the target buffer.</param>
			/// <param name="count">The total number of characters to read.</param>
			/// <returns>The number of characters read.</returns>
			public override int ReadBlock(char[] buffer,
				int index,
				int count)
			{
				int numberOfCharactersRead;
				int totalNumberOfCharactersRead = 0;

				do
				{
					numberOfCharactersRead = Read(buffer,
												  index + totalNumberOfCharactersRead,
												  count - totalNumberOfCharactersRead);

					totalNumberOfCharactersRead += numberOfCharactersRead;
				}
				while ((numberOfCharactersRead > 0) && (totalNumberOfCharactersRead < count));

				return totalNumberOfCharactersRead;
			}

			/// <summary>
			/// Reads a line from the character stream and returns the data as a string.
			/// </summary>
			/// <returns>The next line from the input stream or <code>null</code> if all characters have been read.</returns>
			public override string ReadLine()
			{
				StringBuilder builder = new StringBuilder();

				while (true)
				{
					int character = Read();

					switch (character)
					{
						case '\r':
						case '\n':
						{
							if ((character == '\r') &&
								(Peek() == '\n'))    // handle \r\n...
							{
								Read();
							}

							return builder.ToString();
						}

						case EOF:
						{
							// A final line without a line break is still returned; null comes only
							// when nothing is left.
							if (builder.Length > 0)
							{
								return builder.ToString();
							}

							return null;
						}

						default:
						{
							builder.Append((char)character);
							break;
						}
					}
				}
			}

			/// <summary>
			/// Reads all characters up to the real end of the stream. 
			/// </summary>
			/// <returns>The remaining characters.</returns>
			public override string ReadToEnd()
			{
				int charactersRead;
				char[] buffer = new char[4096];
				StringBuilder builder = new StringBuilder(4096);

				// Read returns 0 only at EOF, so the loop ends once all remaining legal characters
				// are collected.
				while ((charactersRead = Read(buffer,
											  0,
											  buffer.Length)) != 0)
				{
					builder.Append(buffer,
								   0,
								   charactersRead);
				}

				return builder.ToString();
			}


			#endregion
		}
	}

	internal class ExportTypeComparer : IEqualityComparer<Type>
	{
		#region IEqualityComparer<Type> Members

		public bool Equals(Type x, Type y)
		{
			// Item type equality: string[] equals IList<string>. Only arrays and IList<T> itself
			// count as lists; List<T> and ICollection<T> compare by plain equality.
			if (x.Equals(y))
			{
				return true;
			}

			if (IsList(x))
			{
				if (IsList(y))
				{
					if (GetItemType(x).Equals(GetItemType(y)))
					{
						return true;
					}
				}
			}

			return false;
		}

		public int GetHashCode(Type obj)
        {
            // A constant hash is needed because T[] and IList<T> hash differently but must compare
            // equal. As a result, Distinct compares every pair through Equals.
            return 0;
		}

		private bool IsList(Type subject)
		{
			return subject.IsArray
				   ||
				   (subject.IsGenericType && typeof(IList<>).Equals(subject.GetGenericTypeDefinition()));
		}

		private Type GetItemType(Type listType)
		{
			if (listType.IsArray)
			{
				return listType.GetElementType();
			}
			if (listType.IsGenericType && typeof(IList<>).Equals(listType.GetGenericTypeDefinition()))
			{
				return listType.GetGenericArguments()[0];
			}
			return null;
		}

		#endregion
	}
}
