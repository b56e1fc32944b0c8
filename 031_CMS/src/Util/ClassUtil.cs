/*
 * Creates objects by reflection from an assembly-qualified type name, optionally passing
 * constructor arguments. Both overloads resolve the name with Type.GetType and build the instance
 * with Activator.CreateInstance. They never throw: every failure is logged through CMSLogger and
 * turned into a null result, so callers must check for null.
 */
using System;
using CMS.Business.Util;

namespace CMS.Util
{
    /// <summary>
    /// Provides simple methods for working with abstract class, generics, and any relfective objects
    /// by creating an instance of the object and logging it as necessary
    /// </summary>
    public static class ClassUtil
    {
        /// <summary>
        /// Gets an object instance using the full class name, assuming the full name included the fully qualified assembly.
        /// example: TestNamespace.TestClass, TestAssembly
        /// </summary>
        /// <param name="fullClassName">The full class name to load</param>
        /// <returns>The parameterized object</returns>
        public static object GetClass(string fullClassName)
        {
            try
            {
                // An empty or null name returns null without logging anything.
                if (string.IsNullOrEmpty(fullClassName))
                {
                    return null;
                }

                // Type.GetType needs the assembly name in the string unless the type lives in the
                // calling assembly or the core library; an unresolved name returns null here
                // rather than throwing.
                Type type = Type.GetType(fullClassName);

                if (type == null)
                {
                    CMSLogger.Logger.Error("Failed to construct object - " + fullClassName);
                    return null;
                }    

                // This overload needs a public parameterless constructor; without one,
                // CreateInstance throws, and the catch logs it and returns null.
                object createdObj = Activator.CreateInstance(type);

                if (createdObj == null)
                {
                    CMSLogger.Logger.Error("Failed to create datadriven class - " + fullClassName);
                    return null;
                }

                return createdObj;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to construct object - " + fullClassName, ex);
                return null;
            }
        }

        /// <summary>
        /// Gets an object instance using the full class name, assuming the full name included the fully qualified assembly.
        /// example: TestNamespace.TestClass, TestAssembly
        /// </summary>
        /// <param name="fullClassName">The full class name to load</param>
        /// <param name="args">The arguments to pass to the constructor of the object</param>
        /// <returns>The parameterized object</returns>
        public static object GetClass(string fullClassName, params object[] args)
        {
            try
            {
                if (string.IsNullOrEmpty(fullClassName))
                {
                    return null;
                }
                Type type = Type.GetType(fullClassName);

                if (type == null)
                {
                    CMSLogger.Logger.Error("Failed to construct object - " + fullClassName);
                    return null;
                }

                // The constructor is picked to match the runtime types of args. No matching
                // constructor, or a constructor that throws, ends in the catch block with a null
                // result. Calling GetClass with only a name binds to the overload above.
                object createdObj = Activator.CreateInstance(type, args);

                if (createdObj == null)
                {
                    CMSLogger.Logger.Error("Failed to create datadriven class - " + fullClassName);
                    return null;
                }

                return createdObj;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to construct object - " + fullClassName, ex);
                return null;
            }
        }
    }
}
