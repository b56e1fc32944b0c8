// Stand-in for Spring.NET's application context (Spring.Core: Spring.Context,
// Spring.Context.Support): ContextRegistry builds one context, once, from the object definitions in
// the "spring/objects" section of the program's configuration, and hands it out.
using System.Configuration;
using System.Xml;
using Spring.Objects;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Config;
using Spring.Objects.Factory.Support;

namespace Spring.Context
{
    /// <summary>The objects of the program, looked up by name.</summary>
    public interface IApplicationContext : IObjectFactory
    {
    }

    /// <summary>A context whose object factory takes objects made elsewhere.</summary>
    public interface IConfigurableApplicationContext : IApplicationContext
    {
        IConfigurableListableObjectFactory ObjectFactory { get; }
    }
}

namespace Spring.Context.Support
{
    public static class ContextRegistry
    {
        private static readonly object sync = new object();
        private static IApplicationContext context;

        /// <summary>
        /// The program's context, built on the first call from the configuration's "spring/objects"
        /// section (its singletons are created then), and the same one on every later call.
        /// </summary>
        public static IApplicationContext GetContext()
        {
            lock (sync)
            {
                if (context == null)
                {
                    XmlElement objects = ConfigurationManager.GetSection("spring/objects") as XmlElement;
                    if (objects == null)
                    {
                        throw new ObjectsException("The configuration has no 'spring/objects' section to build the context from.");
                    }
                    context = new XmlApplicationContext(objects);
                }
                return context;
            }
        }
    }

    /// <summary>Reads a section of the configuration ("spring/objects") as its XML.</summary>
    public class DefaultSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    internal class XmlApplicationContext : ObjectFactory, IConfigurableApplicationContext
    {
        public XmlApplicationContext(XmlElement objects) : base(objects)
        {
        }

        public IConfigurableListableObjectFactory ObjectFactory
        {
            get { return this; }
        }
    }
}
