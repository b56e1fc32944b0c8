/*
 * Decides which types may be resolved by name during deserialisation. A type is refused if its
 * name is on the deny list; otherwise it is allowed only if it is an exact known name or starts
 * with a known prefix. BindToType throws for refused types, while UnsafeBindToType returns them
 * anyway and only records them. Both cache resolved types in concurrent dictionaries keyed by type
 * and assembly name. A background loop started by the static constructor writes the seen and
 * refused names to two temp-folder log files every ten seconds, whenever they have changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Business.Util
{
    /// <summary>
    /// Light weight binary filter framework to combat code injection attacks
    /// </summary>
    public static class TypeFilters
    {
        // These types, if sent over from the client, should not be deserialized.
        // It is biased toward community-known exploits that are unlikely to become 
        // low risk in the future due to being inherently exploitable methods. 
        private static readonly HashSet<string> UnsafeTypes = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
        {
            //Remoting
            "System.Runtime.Remoting.ObjRef", 

            //Delegates
            "System.DelegateSerializationHolder", 
            "System.DelegateSerializationHolder+DelegateEntry", 

            //Reflection
            "System.Reflection.MemberInfoSerializationHolder", 
    
            //POSH
            "System.Management.Automation.PSObject", 
    
            //Rule Set Deserializer
            "System.Workflow.ComponentModel.Serialization.ActivitySurrogateSelector",

            //Exceptions
            "System.AppDomainSetup",
            "System.Exception", 
            "System.BadImageFormatException", 
            "System.MissingFieldException", 
            "System.MissingMemberException", 
            "System.MissingMethodException", 
            "System.IO.FileLoadException", 
            "System.IO.FileNotFoundException",
            "System.Security.SecurityException",
    
            //misc
            "System.Security.Permissions.PublisherIdentityPermissionAttribute", 
            "System.Security.Permissions.PermissionSetAttribute", 
            "System.Collections.Generic.ComparisonComparer`1", 
            "System.Reflection.RuntimeAssembly", 
            "System.Reflection.DefaultMemberAttribute", 
            "System.Reflection.Emit.ModuleBuilderData", 
            "System.Net.FileWebRequest", 
            "System.Net.HttpWebRequest", 
            "System.Media.SoundPlayer", 
            "System.Configuration.ConfigurationException", 
            "System.Runtime.Versioning.FrameworkName", 
            "System.Drawing.Design.ToolboxItem",
            "System.RuntimeType", 
            "System.RuntimeTypeHandle", 
            "System.Resources.ResourceManager",
            "System.Reflection.RuntimeConstructorInfo", 
            "System.Reflection.RuntimeEventInfo", 
            "System.Reflection.RuntimeFieldInfo", 
            "System.Reflection.RuntimeMethodInfo", 
            "System.Reflection.RuntimePropertyInfo", 
            "System.Reflection.RuntimeParameterInfo",
            "System.Reflection.RuntimeModule", 
            "System.Reflection.RtFieldInfo", 
            "System.Reflection.MdFieldInfo", 
            "System.Reflection.ParameterInfo", 
            "System.Reflection.Pointer", 
            "System.Reflection.TypeDelegator", 
            "System.Reflection.CustomAttributeTypedArgument", 
            "System.Runtime.CompilerServices.RequiredAttributeAttribute", 
            "System.Runtime.CompilerServices.StateMachineAttribute", 
            "System.Security.Permissions.ResourcePermissionBase", 

            //Serializable, but likely unsafe
            "System.ComponentModel.LicenseException", 
            "System.CodeDom.Compiler.TempFileCollection", 
            "System.Data.DataSet"
        };

        // These types are safe to deserialize over.
        public static readonly HashSet<string> KnownTypesPrefixes = new HashSet<string>
        {
            //UK Agents
            "LANBEREX.WebService.ServiceContracts",

            //CMS
            "CMS.",   // covers many target CMS namespaces and assemblies
            "iManage", 

            //CLR
            "System.Collections.Concurrent.ConcurrentDictionary`2", 
            "System.Collections.Concurrent.ConcurrentBag`1", 
            
            "System.Collections.Generic.Dictionary`2", 
            "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.Generic.HashSet`1",
            "System.Collections.Generic.KeyValuePair`2", 
            "System.Collections.Generic.List`1",
            "System.Collections.Generic.ObjectEqualityComparer`1", 
            
            "System.Tuple`2", 
            "System.Nullable"
        };

        // Do not need assembly signature to be safe
        public static readonly HashSet<string> KnownTypes = new HashSet<string>
        {
            //Serializable, Safe
            "System.Collections.ArrayList",
            "System.Collections.BitArray",
            "System.Collections.Hashtable", 
            "System.Collections.Stack", 
            "System.CultureAwareComparer", 
            "System.DayOfWeek", 
            "System.Globalization.CompareInfo", 
            "System.Globalization.CompareOptions", 
            "System.Guid", 
            "System.OrdinalComparer", 
            "System.Reflection.MemberInfoSerializationHolder", 
            "System.Runtime.Remoting.ChannelInfo", 
            "System.Runtime.Remoting.Channels.ChannelDataStore", 
            "System.Runtime.Remoting.Channels.CrossAppDomainData", 
            "System.Runtime.Remoting.Messaging.LogicalCallContext", 
            "System.Runtime.Remoting.TypeInfo", 
            "System.TimeZoneInfo", 
            "System.TimeZoneInfo+AdjustmentRule", 
            "System.TimeZoneInfo+TransitionTime", 
            "System.Type", 
            "System.UnitySerializationHolder", 
            "System.Tuple",

            //Primitives
            "System.Decimal",
            "System.DateTime",
            "System.Boolean",
            "System.Int32"
        };

        /// <summary>
        /// Cache of every resolved type, including refused ones, keyed by "typeName,assemblyName";
        /// the dictionary also serves as the lock for its dirty flag and log file.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Type> _seenTypes = new System.Collections.Concurrent.ConcurrentDictionary<string, Type>();
        /// <summary>
        /// Subset of cached types that failed the name check; it is consulted only when the caller
        /// asks for enforcement.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Type> _unsafeTypes = new System.Collections.Concurrent.ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Dirty flags start true so each log file is written on the first pass, even when empty;
        /// they are set and cleared under the matching dictionary lock.
        /// </summary>
        private static bool _seenChanged = true;
        private static bool _unsafeChanged = true;

        static TypeFilters()
        {
            // Fixed names in the temp folder; each write replaces the previous content of the
            // file.
            string seenTypesFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cmsservice.seentypes.log");
            string unsafeTypesFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cmsservice.unsafetypes.log");

            // Loop that runs for the life of the process without being awaited, checking both
            // flags every ten seconds.
            System.Threading.Tasks.Task.Run(async () =>
            {
                while (true)
                {
                    await System.Threading.Tasks.Task.Delay(10000);

                    lock (_seenTypes)
                    {
                        if (_seenChanged)
                        {
                            _seenChanged = false;
                            // Keys are copied, then sorted and written one per line, so each file
                            // holds a full listing rather than only the additions.
                            var types = _seenTypes.Keys.ToArray().OrderBy(t => t);
                            using (var file = System.IO.File.Create(seenTypesFile, 1000))
                            using (var writer = new System.IO.StreamWriter(file))
                            {
                                writer.Write(string.Join(System.Environment.NewLine, types));
                                writer.Flush();
                                file.Flush();
                            }
                        }
                    }
                    
                    lock (_unsafeTypes)
                    {
                        if (_unsafeChanged)
                        {
                            _unsafeChanged = false;
                            var types = _unsafeTypes.Keys.ToArray().OrderBy(t => t);
                            using (var file = System.IO.File.Create(unsafeTypesFile, 1000))
                            using (var writer = new System.IO.StreamWriter(file))
                            {
                                writer.Write(string.Join(System.Environment.NewLine, types));
                                writer.Flush();
                                file.Flush();
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Enforcing lookup: throws if the type fails the name check.
        /// </summary>
        public static System.Type BindToType(string assemblyName, string typeName)
        {
            return BindToType(assemblyName, typeName, true);
        }
        /// <summary>
        /// Non-enforcing lookup: returns the type even if it fails the check, while recording it in
        /// the refused list.
        /// </summary>
        public static System.Type UnsafeBindToType(string assemblyName, string typeName)
        {
            return BindToType(assemblyName, typeName, false);
        }

        private static System.Type BindToType(string assemblyName, string typeName, bool assert)
        {
            // Key in the form Type.GetType accepts, for example "System.Int32,mscorlib".
            string type = typeName + "," + assemblyName;
            System.Type result;
            // A cached hit is reused unless the call enforces and the type was refused before. An
            // enforcing call for a refused type therefore re-resolves it and throws every time,
            // while a non-enforcing call gets it from the cache.
            var containsType = _seenTypes.TryGetValue(type, out result) && !(assert && _unsafeTypes.ContainsKey(type));
            if (containsType == false)
            {
                // Throws if the type cannot be loaded, so names that fail to load never reach the
                // cache.
                result = System.Type.GetType(type, throwOnError: true);
                // ToString gives the name with generic arguments: List<int> becomes
                // System.Collections.Generic.List`1[System.Int32], which matches the List`1
                // prefix. The assembly name plays no part in the check.
                string typeNameWithTypeArgs = result.ToString();
                
                var isSafeResult = IsSafeTypeName(typeNameWithTypeArgs);
                var isSafe = isSafeResult.Item1;
                var message = isSafeResult.Item2;
                if (isSafe == false)
                {
                    lock(_unsafeTypes) 
                    { 
                        // Recorded before any throw, so the refused-type log includes names that
                        // were rejected.
                        _unsafeTypes[type] = result;
                        _unsafeChanged = true;
                    }
                    if (assert)
                        throw new Exception(message);
                }

                // Reached for allowed types and, in non-enforcing calls, for refused ones.
                lock (_seenTypes) 
                { 
                    _seenTypes[type] = result; 
                    _seenChanged = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The deny list is checked first, so a name present in both the deny list and the known
        /// list is refused. Deny-list matching ignores case; matching against the known sets does
        /// not.
        /// </summary>
        private static (bool safe, string message) IsSafeTypeName(string typeNameWithTypeArgs)
        {
            //is it unsafe?
            if (UnsafeTypes.Contains(typeNameWithTypeArgs))
            {
                return (false, "Unsafe Type " + typeNameWithTypeArgs);
            }
            
           //is it known?
            bool isKnown =
                    (KnownTypes.Contains(typeNameWithTypeArgs)) ||
                    (KnownTypesPrefixes.Any(typeNameWithTypeArgs.StartsWith));

            // Names matching neither known set are refused too, so a new type must be added to
            // KnownTypes or KnownTypesPrefixes. A prefix such as "CMS." admits every type name
            // beginning with it.
            if (!isKnown)
            {
                return (false, "Unsupported Type " + typeNameWithTypeArgs);
            }

            return (true, null);
        }
    }
}
