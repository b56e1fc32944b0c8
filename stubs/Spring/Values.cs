// Stand-in for Spring.NET's value handling (Spring.Core: Spring.Collections.Generic, Spring.Core,
// Spring.Util, Spring.Expressions): the list and dictionary values of object definitions, type
// names resolved to types, text converted to the type of the property or constructor parameter that
// takes it, and properties set by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Spring.Collections.Generic;
using Spring.Core;
using Spring.Objects;
using Spring.Util;

namespace Spring.Collections.Generic
{
    /// <summary>A &lt;list&gt; of a definition; resolved, a List of its items.</summary>
    internal class ManagedList
    {
        private readonly List<object> items;

        public ManagedList(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public List<object> Resolve(Func<object, object> resolve)
        {
            return items.Select(resolve).ToList();
        }
    }

    /// <summary>A &lt;dictionary&gt; of a definition; resolved, a List of its entries.</summary>
    internal class ManagedDictionary
    {
        private readonly List<KeyValuePair<object, object>> entries;

        public ManagedDictionary(IEnumerable<KeyValuePair<object, object>> entries)
        {
            this.entries = entries.ToList();
        }

        public List<KeyValuePair<object, object>> Resolve(Func<object, object> resolve)
        {
            return entries.Select(e => new KeyValuePair<object, object>(e.Key, resolve(e.Value))).ToList();
        }
    }
}

namespace Spring.Core
{
    internal static class TypeConversionUtils
    {
        /// <summary>
        /// A resolved value as the given type: text through the type's converter (numbers, enums, Uri,
        /// TimeSpan ...) or as a type name for a Type; a list as an array, List or collection of the
        /// element type; a dictionary's entries as a Dictionary of the key and value types.
        /// </summary>
        public static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type[] typeArguments = type.IsGenericType ? type.GetGenericArguments() : new Type[0];
            List<KeyValuePair<object, object>> entries = value as List<KeyValuePair<object, object>>;
            if (entries != null)
            {
                Type[] keyValue = typeArguments.Length == 2 ? typeArguments : new[] { typeof(object), typeof(object) };
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(keyValue));
                foreach (KeyValuePair<object, object> entry in entries)
                {
                    dictionary.Add(Convert(entry.Key, keyValue[0]), Convert(entry.Value, keyValue[1]));
                }
                return Checked(dictionary, type);
            }
            List<object> items = value as List<object>;
            if (items != null)
            {
                Type elementType = type.IsArray ? type.GetElementType() : typeArguments.Length == 1 ? typeArguments[0] : typeof(object);
                IList list = type.IsArray
                    ? Array.CreateInstance(elementType, items.Count)
                    : (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Convert(items[i], elementType);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return Checked(list, type);
            }
            string text = value as string;
            if (text != null && type == typeof(Type))
            {
                return TypeResolutionUtils.ResolveType(text);
            }
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (text != null && converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFromInvariantString(text);
            }
            throw new ObjectsException("Can't convert " + value.GetType().FullName + " to " + type.FullName + ".");
        }

        private static object Checked(object value, Type type)
        {
            if (!type.IsInstanceOfType(value))
            {
                throw new ObjectsException("Can't convert a " + value.GetType().Name + " to " + type.FullName + ".");
            }
            return value;
        }
    }
}

namespace Spring.Util
{
    internal static class TypeResolutionUtils
    {
        /// <summary>A type by its assembly-qualified name, or by its full name among the loaded assemblies.</summary>
        public static Type ResolveType(string typeName)
        {
            Type type = Type.GetType(typeName, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new ObjectsException("Can't find type '" + typeName + "'.");
            }
            return type;
        }
    }
}

namespace Spring.Expressions
{
    internal static class ExpressionEvaluator
    {
        /// <summary>Sets the named public property of root to the value, converted to the property's type.</summary>
        public static void SetValue(object root, string expression, object value)
        {
            PropertyInfo property = root.GetType().GetProperty(expression, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.GetSetMethod() == null)
            {
                throw new ObjectsException(root.GetType().FullName + " has no settable property '" + expression + "'.");
            }
            property.SetValue(root, TypeConversionUtils.Convert(value, property.PropertyType), null);
        }
    }
}
