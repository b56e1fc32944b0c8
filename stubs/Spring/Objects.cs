// Stand-in for Spring.NET's object factory (Spring.Core: Spring.Objects, Spring.Objects.Factory):
// object definitions read from the Spring XML ("object" with id, type, parent, abstract, singleton;
// "constructor-arg" and "property" with value, ref, list and dictionary), objects created by type
// name, given their constructor arguments and properties, and kept when they are singletons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Spring.Collections.Generic;
using Spring.Core;
using Spring.Expressions;
using Spring.Objects.Factory.Config;
using Spring.Util;

namespace Spring.Objects
{
    /// <summary>A definition that can't be read, an object that can't be found or created.</summary>
    public class ObjectsException : Exception
    {
        public ObjectsException(string message) : base(message)
        {
        }

        public ObjectsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace Spring.Objects.Factory
{
    public interface IObjectFactory
    {
        /// <summary>True when an object of that name is defined or registered.</summary>
        bool ContainsObject(string name);

        /// <summary>
        /// The object of that name; for a factory object, what it makes ("&amp;name" gives the factory
        /// itself). Throws ObjectsException when no such object is defined.
        /// </summary>
        object GetObject(string name);
    }

    /// <summary>An object that makes the object that its name stands for.</summary>
    public interface IFactoryObject
    {
        object GetObject();
    }

    /// <summary>Called once its properties are set.</summary>
    public interface IInitializingObject
    {
        void AfterPropertiesSet();
    }

    /// <summary>Given the factory that created it, before AfterPropertiesSet.</summary>
    public interface IObjectFactoryAware
    {
        IObjectFactory ObjectFactory { set; }
    }
}

namespace Spring.Objects.Factory.Config
{
    public interface IConfigurableListableObjectFactory : IObjectFactory
    {
        /// <summary>Adds an object made elsewhere under a name not yet taken.</summary>
        void RegisterSingleton(string name, object singletonObject);
    }
}

namespace Spring.Objects.Factory.Support
{
    internal class ObjectFactory : IConfigurableListableObjectFactory
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, ObjectDefinition> definitions = new Dictionary<string, ObjectDefinition>();
        private readonly Dictionary<string, object> singletons = new Dictionary<string, object>();
        private readonly Dictionary<string, object> products = new Dictionary<string, object>();

        /// <summary>Reads the definitions, then creates the singletons that are not abstract.</summary>
        public ObjectFactory(XmlElement objects)
        {
            // The name attribute is used whole as one key here. Spring.NET splits a name attribute
            // on commas, semicolons or spaces into several aliases.
            foreach (XmlElement element in objects.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "object"))
            {
                string id = element.HasAttribute("id") ? element.GetAttribute("id") : element.GetAttribute("name");
                definitions.Add(id, new ObjectDefinition(element));
            }
            foreach (KeyValuePair<string, ObjectDefinition> definition in definitions.ToList())
            {
                if (!definition.Value.IsAbstract && definition.Value.IsSingleton)
                {
                    GetInstance(definition.Key);
                }
            }
        }

        public bool ContainsObject(string name)
        {
            lock (sync)
            {
                return definitions.ContainsKey(name) || singletons.ContainsKey(name);
            }
        }

        public void RegisterSingleton(string name, object singletonObject)
        {
            lock (sync)
            {
                if (ContainsObject(name))
                {
                    throw new ObjectsException("An object named '" + name + "' is already defined.");
                }
                singletons.Add(name, singletonObject);
            }
        }

        public object GetObject(string name)
        {
            lock (sync)
            {
                bool factoryItself = name.StartsWith("&");
                string objectName = factoryItself ? name.Substring(1) : name;
                object instance = GetInstance(objectName);
                IFactoryObject factory = instance as IFactoryObject;
                if (factoryItself || factory == null)
                {
                    return instance;
                }
                object product;
                if (!products.TryGetValue(objectName, out product))
                {
                    // The product is kept only when the factory object itself is a singleton.
                    // Spring.NET's IFactoryObject also has IsSingleton and ObjectType, and it
                    // caches a product only when IsSingleton is true.
                    product = factory.GetObject();
                    if (singletons.ContainsKey(objectName))
                    {
                        products.Add(objectName, product);
                    }
                }
                return product;
            }
        }

        private object GetInstance(string name)
        {
            object instance;
            if (singletons.TryGetValue(name, out instance))
            {
                return instance;
            }
            ObjectDefinition definition;
            if (!definitions.TryGetValue(name, out definition))
            {
                throw new ObjectsException("No object named '" + name + "' is defined.");
            }
            if (definition.IsAbstract)
            {
                throw new ObjectsException("Object '" + name + "' is abstract: it serves as a parent only.");
            }
            instance = Create(name, Merge(definition));
            if (definition.IsSingleton)
            {
                singletons.Add(name, instance);
            }
            return instance;
        }

        /// <summary>A definition with its parents' type, constructor arguments and properties where it has none.</summary>
        private ObjectDefinition Merge(ObjectDefinition definition)
        {
            if (definition.Parent == null)
            {
                return definition;
            }
            ObjectDefinition parent;
            if (!definitions.TryGetValue(definition.Parent, out parent))
            {
                throw new ObjectsException("No parent object named '" + definition.Parent + "' is defined.");
            }
            parent = Merge(parent);
            // A child that has any constructor arguments replaces all of its parent's here.
            // Spring.NET merges them, so a child can override single indexed arguments and keep
            // the rest.
            ObjectDefinition merged = new ObjectDefinition
            {
                TypeName = definition.TypeName ?? parent.TypeName,
                ConstructorArgs = definition.ConstructorArgs.Count > 0 ? definition.ConstructorArgs : parent.ConstructorArgs,
            };
            merged.Properties.AddRange(parent.Properties.Where(p => definition.Properties.All(own => own.Key != p.Key)));
            merged.Properties.AddRange(definition.Properties);
            return merged;
        }

        private object Create(string name, ObjectDefinition definition)
        {
            try
            {
                Type type = TypeResolutionUtils.ResolveType(definition.TypeName);
                object[] arguments = definition.ConstructorArgs.Select(Resolve).ToArray();
                // The constructor is picked by argument count alone: the first public one with
                // that many parameters wins. Spring.NET also matches by argument types and honours
                // the index, name and type attributes of constructor-arg, which this stub never
                // reads.
                ConstructorInfo constructor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == arguments.Length);
                if (constructor == null)
                {
                    throw new ObjectsException(type.FullName + " has no public constructor taking " + arguments.Length + " arguments.");
                }
                ParameterInfo[] parameters = constructor.GetParameters();
                object instance = constructor.Invoke(arguments.Select((a, i) => TypeConversionUtils.Convert(a, parameters[i].ParameterType)).ToArray());
                foreach (KeyValuePair<string, object> property in definition.Properties)
                {
                    ExpressionEvaluator.SetValue(instance, property.Key, Resolve(property.Value));
                }
                IObjectFactoryAware aware = instance as IObjectFactoryAware;
                if (aware != null)
                {
                    aware.ObjectFactory = this;
                }
                IInitializingObject initializing = instance as IInitializingObject;
                if (initializing != null)
                {
                    initializing.AfterPropertiesSet();
                }
                return instance;
            }
            catch (TargetInvocationException ex)
            {
                throw new ObjectsException("Error creating object '" + name + "': " + ex.InnerException.Message, ex.InnerException);
            }
        }

        /// <summary>A value of a definition with its references replaced by the objects they name.</summary>
        private object Resolve(object value)
        {
            ObjectReference reference = value as ObjectReference;
            if (reference != null)
            {
                return GetObject(reference.Name);
            }
            ManagedList list = value as ManagedList;
            if (list != null)
            {
                return list.Resolve(Resolve);
            }
            ManagedDictionary dictionary = value as ManagedDictionary;
            if (dictionary != null)
            {
                return dictionary.Resolve(Resolve);
            }
            return value;
        }
    }

    /// <summary>A name in a definition that stands for another object.</summary>
    internal class ObjectReference
    {
        public ObjectReference(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    internal class ObjectDefinition
    {
        public ObjectDefinition()
        {
            IsSingleton = true;
            ConstructorArgs = new List<object>();
            Properties = new List<KeyValuePair<string, object>>();
        }

        public ObjectDefinition(XmlElement element) : this()
        {
            // This stub reads only type, parent, abstract and singleton. Spring.NET also honours
            // lazy-init, init-method, factory-method and depends-on. Here every non-abstract
            // singleton is created while the factory is built, in dictionary order, and its
            // references are created on demand.
            TypeName = element.HasAttribute("type") ? element.GetAttribute("type") : null;
            Parent = element.HasAttribute("parent") ? element.GetAttribute("parent") : null;
            IsAbstract = element.GetAttribute("abstract") == "true";
            IsSingleton = element.GetAttribute("singleton") != "false";
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.LocalName == "constructor-arg")
                {
                    ConstructorArgs.Add(ReadValue(child));
                }
                else if (child.LocalName == "property")
                {
                    Properties.Add(new KeyValuePair<string, object>(child.GetAttribute("name"), ReadValue(child)));
                }
            }
        }

        public string TypeName { get; set; }

        public string Parent { get; private set; }

        public bool IsAbstract { get; private set; }

        public bool IsSingleton { get; private set; }

        public List<object> ConstructorArgs { get; set; }

        public List<KeyValuePair<string, object>> Properties { get; private set; }

        /// <summary>The value of a property, constructor argument or dictionary entry: its value or ref attribute, else its element.</summary>
        private static object ReadValue(XmlElement holder)
        {
            if (holder.HasAttribute("value"))
            {
                return holder.GetAttribute("value");
            }
            if (holder.HasAttribute("ref"))
            {
                return new ObjectReference(holder.GetAttribute("ref"));
            }
            if (holder.HasAttribute("value-ref"))
            {
                return new ObjectReference(holder.GetAttribute("value-ref"));
            }
            XmlElement element = holder.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (element == null)
            {
                throw new ObjectsException("'" + holder.OuterXml + "' gives no value.");
            }
            return ReadElement(element);
        }

        private static object ReadElement(XmlElement element)
        {
            switch (element.LocalName)
            {
                case "value":
                    return element.InnerText;
                case "ref":
                    // Only the object attribute of a ref element is read here. Spring.NET's ref
                    // also takes local, and it accepts inner object, set and idref elements as
                    // values, which this stub sends to the default branch, where they throw.
                    return new ObjectReference(element.GetAttribute("object"));
                case "null":
                    return null;
                case "list":
                    return new ManagedList(element.ChildNodes.OfType<XmlElement>().Select(ReadElement));
                case "dictionary":
                    return new ManagedDictionary(element.ChildNodes.OfType<XmlElement>()
                        .Select(entry => new KeyValuePair<object, object>(entry.GetAttribute("key"), ReadValue(entry))));
                default:
                    throw new ObjectsException("Unknown value element '" + element.LocalName + "'.");
            }
        }
    }
}
