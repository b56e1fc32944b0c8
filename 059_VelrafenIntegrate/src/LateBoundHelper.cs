/*
 * Collects the reflection calls that drive the COM objects by name: resolving a type from a
 * ProgID, creating an instance, reading and setting properties and invoking methods through
 * Type.InvokeMember. Each getter converts the raw result to a fixed .NET type, and several
 * substitute a default when the object returns null. A COMException is rethrown as a new
 * COMException whose message names the member, with the original kept as the inner exception.
 * Other exceptions pass through, except in SetProperty.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
    static class LateBoundHelper
    {
        /// <summary>
        /// GetTypeFromProgID returns null for an unregistered ProgID; callers store the result and
        /// fail only when they first use it.
        /// </summary>
        internal static Type GetType(string progId)
        {
            return Type.GetTypeFromProgID(progId);
        }

        /// <summary>
        /// Creates a new instance of the COM class; Activator throws ArgumentNullException when
        /// objectType is null.
        /// </summary>
        internal static object CreateObject(Type objectType)
        {
            return Activator.CreateInstance(objectType);
        }

        internal static string GetStringProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                // null becomes an empty string, so callers never receive null.
                return value == null ? string.Empty : value.ToString();
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the String Property. ({0})", property), ex);
            }
        }

        internal static object GetObjectProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                // null becomes an empty string array, which lets QUABEMEXApplication.EnabledTables
                // cast the result to string[] without a null check.
                return value ?? new string[0];
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Object Property. ({0})", property), ex);
            }
        }

        internal static bool GetBooleanProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                // Convert.ToBoolean returns false for null and throws FormatException for a string
                // that is neither true nor false.
                return Convert.ToBoolean(value);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Boolean Property. ({0})", property), ex);
            }
        }

        internal static void SetProperty(Type type, string property, object target, object value)
        {
            try
            {
                // The value is the single argument of the property put.
                object[] parameters = { value };
                type.InvokeMember(property, BindingFlags.SetProperty, null, target, parameters);
            }
            catch (COMException ex)
            {
                // The COMException catch must come before the general one, since C# requires the
                // more specific catch first.
                throw new COMException(string.Format("Unable to set the Property. ({0})", property), ex);
            }
            catch (Exception ex)
            {
                //Since we are using InvokeMember and Reflection the application can throw an extra (outer) exception.  We need to just return it for better debugging.
                if (ex.InnerException != null)
                {
                    // Keeps only the inner exception's message; its type and stack trace are not
                    // carried over.
                    throw new COMException( ex.InnerException.Message );
                }
            }
        }

        internal static int GetIntegerProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                // Convert.ToInt32 gives 0 for null and throws OverflowException outside the int
                // range; a long of 3000000000, for example, throws.
                return Convert.ToInt32(value);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Integer Property. ({0})", property), ex);
            }
        }

        internal static long GetLongProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                return Convert.ToInt64(value);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Long Property. ({0})", property), ex);
            }
        }

        internal static double GetDoubleProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                return Convert.ToDouble(value);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Double Property. ({0})", property), ex);
            }
        }

        internal static byte GetByteProperty(Type type, string property, object target)
        {
            try
            {
                var value
                    = type.InvokeMember(property, BindingFlags.GetProperty, null, target, null);
                // null gives 0; a value above 255, such as 300, makes Convert.ToByte throw
                // OverflowException.
                return value == null ? (byte)0 : Convert.ToByte(value);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to get the Byte Property. ({0})", property), ex);
            }
        }

        /// <summary>
        /// A null argument array tells InvokeMember to make the call with no arguments.
        /// </summary>
        internal static object CallMethodNoParams(Type type, string methodName, object target)
        {
            try
            {
                return type.InvokeMember(methodName,
                                         BindingFlags.InvokeMethod,
                                         null,
                                         target,
                                         null);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to call the method. ({0})", methodName), ex);
            }
        }

        internal static object CallMethod(Type type, string methodName, object target, object[] parameters)
        {
            try
            {
                return type.InvokeMember(methodName,
                                         BindingFlags.InvokeMethod,
                                         null,
                                         target,
                                         parameters);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to call the method. ({0})", methodName), ex);
            }
        }

        /// <summary>
        /// The modifiers mark by-reference positions; after the call, the caller reads the updated
        /// values from the same parameters array, as PrintToFile does.
        /// </summary>
        internal static object CallMethod(Type type, string methodName, object target, object[] parameters, ParameterModifier[] modifier)
        {
            try
            {
                return type.InvokeMember(methodName,
                                         BindingFlags.InvokeMethod,
                                         null,
                                         target,
                                         parameters,
                                         modifier,
                                         null,
                                         null);
            }
            catch (COMException ex)
            {
                throw new COMException(string.Format("Unable to call the method. ({0})", methodName), ex);
            }
        }
    }
}
