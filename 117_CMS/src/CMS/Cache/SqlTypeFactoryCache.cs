/*
 * Resolves ISqlTypeFactory instances by class name and keeps them for reuse. It also remembers
 * whether a data-driven attribute model is a one-to-many kind. The model indexer reads the model's
 * SqlClass class name and hands it to the string indexer. That indexer builds the factory by
 * reflection through NewInstance on first use, or whenever the stored entry is null. IsOneToMany
 * stores its answer per model Identifier in a static dictionary shared by every caller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Cache
{
    public class SqlTypeFactoryCache
    {
        public static readonly String SINGLETON = "singleton";
        private static SqlTypeFactoryCache instance = new SqlTypeFactoryCache();
        private static ConcurrentDictionary<string, bool> isOneToManyCache = new ConcurrentDictionary<string, bool>();

        public static SqlTypeFactoryCache Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Keys compare case-insensitively, so "A.B" and "a.b" share one factory.
        /// </summary>
        private ConcurrentDictionary<string, ISqlTypeFactory> cache = new ConcurrentDictionary<String, ISqlTypeFactory>(StringComparer.OrdinalIgnoreCase);

        public ISqlTypeFactory this[IDataDrivenAttributeModel model]
        {
            get
            {
                if (model.SqlClass == null || String.IsNullOrEmpty(model.SqlClass.ClassName))
                {
                    return null;
                }

                return this[model.SqlClass.ClassName];
            }
        }

        public ISqlTypeFactory this[String classname]
        {
            get
            {
                // NewInstance returns null on failure and a null entry is rebuilt here. A class
                // name that cannot be resolved therefore repeats the reflection and logs an error
                // on every access.
                if (!this.cache.ContainsKey(classname) || this.cache[classname] == null)
                {
                    this.cache[classname] = this.NewInstance(classname);
                }

                return this.cache[classname];
            }
        }

        private SqlTypeFactoryCache()
        {
        }

        /// <summary>
        /// Type.GetType needs an assembly-qualified name unless the type is in the calling assembly
        /// or mscorlib. Each of these cases yields null: an unresolved name, a type with no public
        /// parameterless constructor (the exception is caught), or a type that does not implement
        /// ISqlTypeFactory.
        /// </summary>
        public ISqlTypeFactory NewInstance(String classname)
        {
            try
            {
                //instantiate a type factory using reflection
                Type classType = Type.GetType(classname);

                if (classType == null)
                {
                    CMSLogger.Logger.Error("Unable to resolve ISqlTypeFactory factory from - " + classname);
                    return null;
                }

                return Activator.CreateInstance(classType) as ISqlTypeFactory;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        public bool IsOneToMany(IDataDrivenAttributeModel model)
        {
            // The answer is fixed per Identifier after the first call. A model whose SqlClass or
            // attributes change later keeps its first result.
            if (isOneToManyCache.ContainsKey(model.Identifier))
            {
                return isOneToManyCache[model.Identifier];
            }

            if (model.SqlClass == null || String.IsNullOrEmpty(model.SqlClass.ClassName))
            {
                isOneToManyCache[model.Identifier] = false;
                return false;
            }

            // Spaces are stripped before a case-insensitive substring match, so a class name that
            // contains the default one-to-many class name anywhere counts.
            if (model.SqlClass.ClassName.Replace(" ", String.Empty).IndexOf(OneToManyConstants.DEFAULT_SQL_CLASSNAME, StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                isOneToManyCache[model.Identifier] = true;
                return true;
            }

            List<String> oneToManyAttributeStrings = new List<string> { OneToManyConstants.ONE_TO_MANY, OneToManyConstants.ONE_TO_ONE, OneToManyConstants.MANY_TO_MANY };

            // If any one of the three flags reads "True" (ignoring case), the model is marked. For
            // example, ONE_TO_ONE set to "true" returns true, while a missing flag reads as empty
            // and fails the compare.
            foreach (String oneToManyAttributeString in oneToManyAttributeStrings)
            {
                if (String.Compare(model.Attributes.GetString(oneToManyAttributeString, String.Empty), Boolean.TrueString, true) == 0)
                {
                    isOneToManyCache[model.Identifier] = true;
                    return true;
                }
            }

            isOneToManyCache[model.Identifier] = false;
            return false;
        }
    }
}
