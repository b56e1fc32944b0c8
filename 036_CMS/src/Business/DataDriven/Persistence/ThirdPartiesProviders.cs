/*
 * Wraps person records with name prefixes for key substitution. PersonThirdPartyTypeFactory
 * creates, deletes and finds persons through PersonDataSession and wraps each in a ThirdPartyInfo
 * that carries a replacement name and an alias. ThirdPartyInfo copies the person's fields and
 * builds keys by putting those names in front of field names. ThirdPartyTypeFactoryCache is built
 * once, scans the application folder for assemblies matching *Library.dll, instantiates each
 * exported IThirdPartyTypeFactory, and caches it by type name so later lookups reuse one instance.
 */
using System;
using System.Collections;

using CMS.Business.Person;
using CMS.Business.Util;
using CMS.Data.Person;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Standard factory for the ThirdParty types
	/// </summary>
	public class PersonThirdPartyTypeFactory : IThirdPartyTypeFactory
    {
        #region IThirdPartyTypeFactory

        /// <summary>
        /// Returns a person wrapper that carries only the two names. Nothing is stored.
        /// </summary>
        public object CreateValue(string replacement, string alias)
        {
            return new ThirdPartyInfo(replacement, alias);
        }

        public void Validate()
        {}

        /// <summary>
        /// On success, value is replaced with a wrapper around the person that Create returns. For
        /// any other input type the value is left as it was and false is returned.
        /// </summary>
        public bool Create(ref object value, string replacement, string alias)
        {
            PersonInfo personInfo = value as PersonInfo;

            if (personInfo == null)
            {
                CMSLogger.Logger.Error("An unrecognisable object was passed to the Person Persister::Create");
                return false;
            }

            value = new ThirdPartyInfo(
                PersonDataSession.Instance.Create(personInfo), replacement, alias);
            return true;
        }

        /// <summary>
        /// Returns true whenever Delete does not throw. Failures reach the caller only as
        /// exceptions from the session.
        /// </summary>
        public bool Delete(int id)
        {
            PersonDataSession.Instance.Delete(id);
            return true;
        }

        public ArrayList Find(string replacement, string alias)
        {
            // Every person is loaded and wrapped with the same replacement and alias.
            ArrayList results = PersonDataSession.Instance.FindAll();
            ArrayList list = new ArrayList(results.Count);

            foreach ( PersonInfo personInfo in results )
            {
                list.Add(new ThirdPartyInfo(personInfo, replacement, alias));
            }
            
            return list;
        }

        public object Find(int id, string replacement, string alias)
        {
            // If FindByPrimaryKey returns null, the wrapper keeps the names but its person fields
            // stay at their defaults, because the copying constructor returns early.
            return new ThirdPartyInfo(PersonDataSession.Instance.FindByPrimaryKey(id), replacement, alias);
        }

        #endregion
	}

	/// <summary>
	/// Custom info object that allows us to replace the referenced data with their aliased replacements
	/// Person, will for example, return Person1Reference, Person1Title, etc...
	/// </summary>
	[Serializable()]
	public class ThirdPartyInfo : PersonInfo, ICloneable 
	{
        /// <summary>
        /// The common name mapped to the property
        /// </summary>
        public string Replacement
        {
            get { return replacement; }
            set { replacement = value; }
        }

        /// <summary>
        /// The post-fixed version used
        /// </summary>
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        private string replacement = string.Empty;
        private string alias = string.Empty;

        public ThirdPartyInfo()
        {}
 
        public ThirdPartyInfo(string replacement, string alias)
        {
            this.replacement = replacement;
            this.alias = alias;
        }

		/// <summary>
		/// The names are set before the null check, so even an empty wrapper can still produce
		/// keys.
		/// </summary>
		public ThirdPartyInfo( PersonInfo personInfo, string replacement, string alias )
		{
            this.replacement = replacement;
            this.alias = alias;

            if (personInfo == null)
                return;

            ID = personInfo.ID;
            Reference = personInfo.Reference;
            Title = personInfo.Title;
            Name = personInfo.Name;
            Address1 = personInfo.Address1;
            Address2 = personInfo.Address2;
            Address3 = personInfo.Address3;
            Address4 = personInfo.Address4;
            Address5 = personInfo.Address5;
            Phone = personInfo.Phone;
            Migrated = personInfo.Migrated;
        }

        /// <summary>
        /// Built fresh on every read, with keys from the replacement added first and then keys from
        /// the alias.
        /// </summary>
        private Hashtable Replacements
        {
            get
            {
                Hashtable replacements = new Hashtable();
                AddReplacements(this.replacement, replacements);
                AddReplacements(this.alias, replacements);
                return replacements;
            }
        }

        /// <summary>
        /// The alias parameter is simply the prefix, which may be the replacement or the alias. An
        /// empty prefix adds nothing. A prefix already present is skipped, so equal replacement and
        /// alias values do not make Hashtable.Add throw on duplicate keys. The prefix P gives keys
        /// PReference, PTitle and so on up to PPhone.
        /// </summary>
        private void AddReplacements(string alias, Hashtable replacements)
        {
            if (alias == null || alias == String.Empty) return;
            if (replacements.ContainsKey(alias+"Reference")) return;

            replacements.Add(alias+"Reference", Reference);
            replacements.Add(alias+"Title", Title);
            replacements.Add(alias+"Name", Name);
            // FormalName is Title and Name joined by one space, so Title "T" and Name "N" give "T
            // N".
            System.Text.StringBuilder fName = new System.Text.StringBuilder();
            fName.Append(Title);
            fName.Append(" ");
            fName.Append(Name);
            replacements.Add(alias+"FormalName", fName.ToString());
            replacements.Add(alias+"Address1", Address1);
            replacements.Add(alias+"Address2", Address2);
            replacements.Add(alias+"Address3", Address3);
            replacements.Add(alias + "Address4", Address4);
            replacements.Add(alias + "Address5", Address5);
            replacements.Add(alias + "LongAddress", LongAddress);
            replacements.Add(alias+"ShortAddress", ShortAddress);
            replacements.Add(alias + "Phone", Phone);
        }

        /// <summary>
        /// Unlike Replacements, the alias comes first here and an empty string is not skipped. An
        /// empty name still yields the key "Name", and equal names give the same key twice.
        /// </summary>
        public override ArrayList NamingAttributes
        {
            get
            {
                ArrayList namingAttributes = new ArrayList();

                if (alias != null)
                {
                    this.AddNamingAttributes(alias, namingAttributes);
                }

                if (replacement != null)
                {
                    this.AddNamingAttributes(replacement, namingAttributes);
                }

                return namingAttributes;
            }
        }

        /// <summary>
        /// Being virtual, a subclass can add more keys per prefix. The base adds only the prefix
        /// followed by "Name".
        /// </summary>
        protected virtual void AddNamingAttributes(string alias, ArrayList namingAttributes)
        {
            namingAttributes.Add(alias + "Name");
        }

        #region ICloneable

        /// <summary>
        /// Copies only the fields listed here into a new instance, including both names.
        /// </summary>
        public object Clone()
        {
            ThirdPartyInfo info = new ThirdPartyInfo();

            info.Address1 = this.Address1 ;
            info.Address2 = this.Address2 ;
            info.Address3 = this.Address3 ;
            info.Address4 = this.Address4 ;
            info.Address5 = this.Address5 ;
            info.Migrated = this.Migrated ;
            info.Alias = this.Alias ;
            info.ID = this.ID ;
            info.Name = this.Name ;
            info.Phone = this.Phone ;
            info.Reference = this.Reference ;
            info.Replacement = this.Replacement ;
            info.Title = this.Title ;

            return info;
        }

        #endregion
    }

    /// <summary>
    /// Third Party Creator
    /// </summary>
    internal class ThirdPartyTypeFactoryCache
    {

        #region Member Properties

        /// <summary>
        /// The instance is created by the static initializer, so the folder scan runs once per
        /// application domain.
        /// </summary>
        public static ThirdPartyTypeFactoryCache Instance { get { return instance; } }

        #endregion

        #region Member Variables

        /// <summary>
        /// Search pattern for Directory.GetFiles. Only matching files directly in the base
        /// directory are scanned, not subfolders.
        /// </summary>
        private static string LIBRARY_EXT = "*Library.dll";
        private static ThirdPartyTypeFactoryCache instance = new ThirdPartyTypeFactoryCache();

        #endregion
        
        #region Indexers
        /// <summary>
        /// The key must be a type name that Type.GetType can resolve. On a miss the factory is
        /// built with its parameterless constructor, validated and cached under that key. An
        /// unknown type or any exception is logged and gives null. A type that is not a factory
        /// also gives null. Null results are not cached, so a failing key is tried again on every
        /// lookup.
        /// </summary>
        public IThirdPartyTypeFactory this[string key]
        {
            get
            {
                IThirdPartyTypeFactory factory = cache[key] as IThirdPartyTypeFactory;
                if (factory == null)
                {
                    try
                    {
                        factory = Activator.CreateInstance(Type.GetType(key)) as IThirdPartyTypeFactory;
                        if (factory == null)
                            return null;

                        // Validate runs before caching, so a factory whose Validate throws is
                        // never stored.
                        factory.Validate();
                        cache[key] = factory;
                    }
                    catch (Exception exception)
                    {
                        CMSLogger.Logger.Error(exception);
                        return null;
                    }
                }
                return factory;
            }
        }

        private Hashtable cache = new Hashtable();
        #endregion
               
        /// <summary>
        /// Calls the indexer from inside the constructor, which works because the cache field
        /// initializer has already run. Each factory ends up cached twice: under its
        /// assembly-qualified name by the indexer and under its full name here, so either key finds
        /// the same instance.
        /// </summary>
        private ThirdPartyTypeFactoryCache()
        {
            try
            {
                string[] libraries = System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, LIBRARY_EXT);
                foreach (string library in libraries)
                {
                    // A library that fails to load or reflect is logged as a warning, and the scan
                    // moves on to the next file.
                    try
                    {
                        System.Reflection.Assembly assemb = System.Reflection.Assembly.LoadFrom(library);

                        Type[] types = assemb.GetExportedTypes();

                        foreach (Type type in types)
                        {
                            // Matches on the interface's full name, so only exported types
                            // implementing IThirdPartyTypeFactory are instantiated.
                            if (type.GetInterface(typeof(IThirdPartyTypeFactory).FullName) == null)
                                continue;

                            IThirdPartyTypeFactory factory = this[type.AssemblyQualifiedName];
                            if (factory == null)
                            {
                                CMSLogger.Logger.Error("Failed to load Third Party Factory");
                                continue;
                            }
                            cache[type.FullName] = factory;

                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Warn(ex);
                    }
                }
            }
            catch (BadImageFormatException ex)
            {
                CMSLogger.Logger.Warn(ex);
            }

        }
		
		#region Data Transport Methods

        /// <summary>
        /// Same as the indexer. A full name found by the constructor scan is a cache hit, and other
        /// resolvable names are loaded on demand.
        /// </summary>
        public IThirdPartyTypeFactory GetFactoryByKey(string classKey)
        {
            return this[classKey];
        }

		#endregion
			
	}
}
