/*
 * Wraps each item of an enumerable in an instance of a type generated at run time with
 * Reflection.Emit. The generated type's read-only properties mirror a chosen subset of the item's
 * properties and fetch their values from the item by reflection. Enumerating a DefensiveDataSource
 * finds the items' nearest common ancestor type and keeps that type's properties that the filter
 * allows. It derives one generated-type name from them and hands everything to a
 * ChameleonEnumerator. Each read of Current calls Chameleon.Emulate, which builds the type once
 * per name in a single shared dynamic module and wraps the item in a new instance.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
	/// <summary>
	/// A IEnumberable and IEnumerator holding a 
	/// DefensiveDataSource.Chameleon
	/// 
	/// Each member of the underlying innerSource is replaced
	/// by a "defensive" version of itself as an instance of a
	/// synthesized IL class.
	/// 
	/// This generated class will implement only certain specified 
	/// members (a filter dictionary)
	/// 
	/// Calls are forwarded through proxyGet(...) into the underlying,
	/// wrapped object.
	/// 
	/// This provides a small degree of insulation when you want
	/// to expose data from one module to another
	/// 
	/// Limitations
	///   * Only get get-accessors on properties
	///   * No support for passing arguments to properties, or 
	///     for parameter modifiers (ref/out) on them
	///   * No overloading
	/// </summary>
	public class DefensiveDataSource : IEnumerable
	{        
		/// <summary>
		/// Computes the set of properties common to every
		/// object in an IEnumerable
		/// </summary>
		/// <param name="instances">An IEnumerable of objects</param>
		/// <returns>An IDictionary with property names as keys and 0 as the values</returns>
		public static IDictionary PropertySetIntersection(IEnumerable instances) 
		{
			// Keyed by property name; every value is 0 and only key presence matters, so the
			// result can be passed straight on as a property filter.
			IDictionary intersection = new Hashtable();

			IEnumerator enumerator = instances.GetEnumerator();
			// An empty source yields an empty dictionary; otherwise the first item's public
			// properties seed the set.
			if (enumerator.MoveNext()) 
			{
				foreach( PropertyInfo prop in enumerator.Current.GetType().GetProperties() ) 
				{
					intersection.Add( prop.Name, 0 );
				}
			
				while (enumerator.MoveNext()) 
				{
					// Iterates over a copy of the keys, because removing from a Hashtable while
					// enumerating its own Keys would invalidate that enumerator.
					foreach (string propName in new Hashtable(intersection).Keys)
					{
						// Presence is checked by name only, so a property of the same name but a
						// different type still counts as shared.
						if (enumerator.Current.GetType().GetProperty(propName) == null) 
						{
							intersection.Remove(propName);
						}
					}
				}
			}
			
			return intersection;
		}

		/// <summary>
		/// Returns the most derived type every item is assignable to, or object for an empty
		/// source. Example: items of types B then C, both derived from A, start with B; C is not
		/// assignable to B, so the inner loop climbs to A, which accepts C.
		/// </summary>
		public static Type NearestCommonAncestorType(IEnumerable source) 
		{
			IEnumerator enumerator = source.GetEnumerator();
			if ( !enumerator.MoveNext() )
			{
				return typeof(object);
			}
			Type ancestor = enumerator.Current.GetType();
			while( enumerator.MoveNext() ) {
				while( !ancestor.IsAssignableFrom(enumerator.Current.GetType()) ) {
					ancestor = ancestor.BaseType;
				}
			}
			
			return ancestor;
		}
		
		/// <summary>
		/// Enumerated twice per GetEnumerator call, once to find the ancestor type and once by the
		/// returned enumerator, so the source must allow repeated enumeration.
		/// </summary>
		private IEnumerable innerSource;
		/// <summary>
		/// Null means every public property of the ancestor type; otherwise only names present as
		/// keys are exposed.
		/// </summary>
		private IDictionary propertyFilter;
		public DefensiveDataSource( IEnumerable innerSource, IDictionary propertyFilter) 
		{
			this.propertyFilter = propertyFilter;
			this.innerSource = innerSource;                       
		}
        
		public IEnumerator GetEnumerator()
		{
			// All items share one generated type, named after their nearest common ancestor type,
			// its namespace and the ancestor properties it exposes.
			Type ancestor = NearestCommonAncestorType(innerSource);
			// The Contains check adds a name only once, so a name GetProperties reports twice does
			// not make Hashtable.Add throw.
			IDictionary commonFilter = new Hashtable();
			foreach (PropertyInfo prop in ancestor.GetProperties())
			{
				if ((propertyFilter == null || propertyFilter.Contains(prop.Name)) && !commonFilter.Contains(prop.Name))
				{
					commonFilter.Add(prop.Name, 0);
				}
			}
			// Because commonFilter is never null, suggestName appends "_" and a hash; for ancestor
			// Foo in namespace N this gives "N.Foo_" plus that number.
			string commonAncestorTypeName = (ancestor.Namespace == null ? "" : ancestor.Namespace + ".") + Chameleon.suggestName(ancestor, commonFilter);
			return new ChameleonEnumerator(innerSource, commonFilter, commonAncestorTypeName);
		}
        
		/// <summary>
		/// Holds the shared dynamic module and builds, caches by name and instantiates the wrapper
		/// types.
		/// </summary>
		public class Chameleon 
		{
			/// <summary>
			/// Name of the private object field in which each generated type keeps its wrapped
			/// item; getUnderlying reads it back by this name.
			/// </summary>
			public static readonly string UNDERLYING_FIELD_NAME = "__underlying";

			/// <summary>
			/// Created once by the static constructor; all generated types share this module, so
			/// their names must be unique in it, which is why Emulate looks a name up before
			/// building.
			/// </summary>
			protected static ModuleBuilder mb;
			static Chameleon() 
			{
				AssemblyName an = new AssemblyName();
				an.Name = typeof(Chameleon).FullName + ".Chameleons";                
				
				// AssemblyBuilderAccess.Run keeps the assembly in memory only; it is never saved.
				mb = System.AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Run).DefineDynamicModule("module");
			}
            
			public static object getUnderlying(object hasUnderlying) 
			{
				// Only works on generated instances; any other object has no such field, so
				// GetField returns null and GetValue then throws.
				return hasUnderlying.GetType().GetField(UNDERLYING_FIELD_NAME, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hasUnderlying);
			}

			/// <summary>
			/// Called from every generated getter. It finds the property on the target's runtime
			/// type by name, return type and index types, including non-public and static ones. It
			/// then invokes that property's getter with the index values and returns the result
			/// boxed as object.
			/// </summary>
			public static object proxyGet( object target, string propertyName, Type returnType, Type[] paramTypes, object[] paramValues ) {
				return target.GetType().GetProperty(propertyName, 
					BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, 
					Type.DefaultBinder, returnType, paramTypes, null).GetGetMethod(true).Invoke( target, paramValues );
			}
			
			/// <summary>
			/// Shared empty argument list for reading non-indexed properties through
			/// PropertyInfo.GetValue.
			/// </summary>
			private static object[] noArgs = new object[0];
			
			private delegate void EmitPushSomething(ILGenerator generator, object o); // can't correctly query genericity in a parameterize-able way from .NET 1.1 :(
			
			/// <summary>
			/// Pushes a Type onto the IL stack with ldtoken followed by Type.GetTypeFromHandle, the
			/// IL form of typeof(T).
			/// </summary>
			private static EmitPushSomething emitPushType = new EmitPushSomething(_emitPushType);
			private static void _emitPushType(ILGenerator generator, object ot) 
			{
				Type t = (Type)ot;
				generator.Emit(OpCodes.Ldtoken, t);
				MethodInfo getTypeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle");
				generator.Emit(OpCodes.Call, getTypeFromHandle);
			}
            
			/// <summary>
			/// localType must be an array type. For example, typeof(object[]) with length 2
			/// declares an object[] local and stores new object[2] in it.
			/// </summary>
			private static LocalBuilder emitAllocLocalArray(ILGenerator generator, Type localType, int length) {
				LocalBuilder lb = generator.DeclareLocal( localType );
				generator.Emit(OpCodes.Ldc_I4, length);
				generator.Emit(OpCodes.Newarr, localType.GetElementType());
				generator.Emit(OpCodes.Stloc, lb);
				
				return lb;
			}
			
			/// <summary>
			/// Emits code that rebuilds a copy of array a at run time, element by element, using
			/// the callback to push each value; Stelem_Ref means the elements must be references.
			/// </summary>
			private static LocalBuilder emitLocalArray(ILGenerator generator, Array a, EmitPushSomething emitPushSomething) {
				LocalBuilder lb = emitAllocLocalArray(generator, a.GetType(), a.Length);
				
				for( int i = 0; i < a.Length; ++i ) {
					generator.Emit(OpCodes.Ldloc, lb);
					generator.Emit(OpCodes.Ldc_I4, i);
					emitPushSomething( generator, a.GetValue(i) );
					generator.Emit(OpCodes.Stelem_Ref);
				}
				
				return lb;
			}
			
			public class FPUtils 
			{
				public delegate object F(object x);
				
				/// <summary>
				/// Applies f to each element in order and collects the results.
				/// </summary>
				public static ArrayList map( F f, IEnumerable l) 
				{
					ArrayList ret = new ArrayList();
					foreach( object o in l ) 
					{
						ret.Add( f(o) );
					}
					return ret;
				}
				
				/// <summary>
				/// Pairs elements by position and stops at the shorter sequence; ListDictionary.Add
				/// throws if a yields a duplicate key.
				/// </summary>
				public static IDictionary zip(IEnumerable a, IEnumerable b) 
				{
					IDictionary mapped = new ListDictionary();
					IEnumerator aEnumerator = a.GetEnumerator();
					IEnumerator bEnumerator = b.GetEnumerator();
					while( aEnumerator.MoveNext() && bEnumerator.MoveNext()) 
					{
						mapped.Add( aEnumerator.Current, bEnumerator.Current );
					}
					return mapped;
				}
				
				/// <summary>
				/// Reads the named ParameterInfo property from each parameter;
				/// ToArray(typeof(Type)) only succeeds when that property returns a Type, as
				/// "ParameterType" does.
				/// </summary>
				public static Type[] comprehend(string propertyName, System.Reflection.ParameterInfo[] parameterInfo) 
				{
					PropertyInfo prop = typeof(ParameterInfo).GetProperty(propertyName);
					return (Type[])( map( new FPUtils.GetPropValueClosure(prop).getPropValue, parameterInfo ).ToArray(typeof(Type)) );
                    
				}
                
				/// <summary>
				/// Captures a PropertyInfo so that reading it can be passed to map as an F
				/// delegate.
				/// </summary>
				private class GetPropValueClosure 
				{
					public PropertyInfo prop;
					public GetPropValueClosure(PropertyInfo prop) 
					{
						this.prop = prop;
						getPropValue = new F( _getPropValue );
					}
                    
					public F getPropValue;
					
					public object _getPropValue(object owner) 
					{
						return prop.GetValue( owner, noArgs );
					}
				}
			}

			/// <summary>
			/// Creates a IL type in an in-memory Assembly which
			/// mirrors the properties of the specified type
			/// 
			/// The returned type has behavior which defers to a wrapped
			/// underlying object. Can optionally be filtered by propertyName
			/// </summary>
			/// <returns></returns>
			protected static Type _wrap(Type modelType, string name, IDictionary propertyFilter)
			{
				// DefineType throws if the name already exists in the module; Emulate checks for
				// this before calling.
				TypeBuilder type = mb.DefineType(name);                
                
				FieldInfo underlying = type.DefineField(UNDERLYING_FIELD_NAME, typeof(object), FieldAttributes.Private);

				
                
				// A null filter copies every public property; otherwise only listed names get a
				// forwarding property.
				foreach( PropertyInfo prop in modelType.GetProperties() ) 
				{
					if (propertyFilter == null || propertyFilter.Contains(prop.Name) ) 
					{
						ParameterInfo[] indexParams = prop.GetIndexParameters();
						Type[] paramTypes = FPUtils.comprehend("ParameterType", indexParams); 
						// Keeps the original attributes, property type and index parameter types,
						// so indexers keep their signature.
						PropertyBuilder propBuilder = type.DefineProperty( prop.Name, prop.Attributes, prop.PropertyType, paramTypes ); 
						// An instance method, so argument 0 is this and any index arguments start
						// at argument 1.
						MethodBuilder method = type.DefineMethod("get"+prop.Name, MethodAttributes.Public, prop.PropertyType, paramTypes);
						ILGenerator gen = method.GetILGenerator();
                        
						LocalBuilder paramTypesInitializer = emitLocalArray(gen, paramTypes, emitPushType);
						// Packs the index arguments into an object[]; value-type arguments are
						// boxed first because Stelem_Ref stores references.
						LocalBuilder paramValuesInitializer = emitAllocLocalArray(gen, typeof(Object[]), indexParams.Length);
						for (int i = 0; i < indexParams.Length; ++i) 
						{
							gen.Emit(OpCodes.Ldloc, paramValuesInitializer);
							gen.Emit(OpCodes.Ldc_I4, i);
							gen.Emit(OpCodes.Ldarg, (short)(i + 1));
							if ( indexParams[i].ParameterType.IsValueType ) 
							{
								gen.Emit(OpCodes.Box, indexParams[i].ParameterType);
							}
							gen.Emit(OpCodes.Stelem_Ref);
						}
						
						// Builds the stack proxyGet expects: wrapped object, property name,
						// property Type, index types and index values.
						gen.Emit(OpCodes.Ldarg_0);
						gen.Emit(OpCodes.Ldfld, underlying);
						gen.Emit(OpCodes.Ldstr, prop.Name );
						emitPushType( gen, prop.PropertyType );
						gen.Emit(OpCodes.Ldloc, paramTypesInitializer );
						gen.Emit(OpCodes.Ldloc, paramValuesInitializer );
						gen.Emit(OpCodes.Call, typeof(Chameleon).GetMethod("proxyGet"));
						// proxyGet returns object, so value-type results are unboxed and loaded
						// back as values; reference results are returned as they are.
						if (prop.PropertyType.IsValueType) 
						{
							gen.Emit(OpCodes.Unbox, prop.PropertyType);
							gen.Emit(OpCodes.Ldobj, prop.PropertyType);
						}
						gen.Emit(OpCodes.Ret);
						propBuilder.SetGetMethod( method );						
					}
				}
                
				ConstructorBuilder constructor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[]{typeof(object)});
				constructor.DefineParameter(1, ParameterAttributes.None, "underlying");
				
				ILGenerator genc = constructor.GetILGenerator();
				genc.Emit(OpCodes.Ldarg_0);
				genc.Emit(OpCodes.Ldarg_1);
				genc.Emit(OpCodes.Stfld, underlying);
				genc.Emit(OpCodes.Ret);
                
				// CreateType completes the type so that later mb.GetType lookups by this name find
				// it.
				return type.CreateType();
			}
			
			/// <summary>
			/// XOR of the key hash codes does not depend on key order, so equal key sets give equal
			/// names; a null filter gives just the type name and an empty one gives "Foo_0".
			/// </summary>
			public static string suggestName(Type type, IDictionary filter) 
			{
				StringBuilder nb = new StringBuilder(type.Name);
				if (filter != null) 
				{
					nb.Append("_");
					int arbitrarilyNonConflictingAssumingReasonableFilters = 0;
					foreach (string s in filter.Keys) 
					{
						arbitrarilyNonConflictingAssumingReasonableFilters ^= s.GetHashCode();
					}
					nb.Append(arbitrarilyNonConflictingAssumingReasonableFilters);
				}
				return nb.ToString();
			}
			
			/// <summary>
			/// Returns an instance of a type which implements matching members, if any, on base.
			/// 
			/// So, instance.GetType().GetProperty("Field").GetValue(instance) should return a 
			/// valid result.
			/// </summary>
			/// <param name="model"></param>
			/// <param name="propertyFilter"></param>
			/// <param name="chameleonTypeName">A name you want the generated type to have</param>
			/// <returns></returns>
            
			[MethodImpl(MethodImplOptions.Synchronized)]
			public static object Emulate(object model, IDictionary propertyFilter, String chameleonTypeName)
			{
				// A derived name has no namespace prefix, unlike the one built in GetEnumerator.
				if (chameleonTypeName == null) 
				{
					chameleonTypeName = suggestName( model.GetType(), propertyFilter );
				}
				
				// The type is built once per name from the first model's runtime type; later
				// models under the same name reuse it even if their own type differs.
				if( mb.GetType(chameleonTypeName) == null ) 
				{
					_wrap(model.GetType(), chameleonTypeName, propertyFilter);
				}
				
				// Finds the generated type by name and calls its single constructor with the
				// model, creating a new wrapper on every call.
				return mb.Assembly.CreateInstance(chameleonTypeName, false, BindingFlags.Default, null, new object[]{model}, CultureInfo.CurrentCulture, null);
			}
			/// <summary>
			/// Null name: the type name is derived from the model's type and the filter.
			/// </summary>
			public static object Emulate(object model, IDictionary propertyFilter)
			{
				return Emulate(model, propertyFilter, null);
			}
			/// <summary>
			/// Null filter: every public property of the model's type is mirrored.
			/// </summary>
			public static object Emulate(object model)
			{
				return Emulate(model, null, null);
			}   
		}
        
		public class ChameleonEnumerator : IEnumerator 
		{
			protected IEnumerator innerEnumerator;
			protected IDictionary propertyFilter;
			protected string chameleonTypeName;
			/// <summary>
			/// With null filter and name, each item's type gets its own wrapper type exposing all
			/// its public properties.
			/// </summary>
			public ChameleonEnumerator( IEnumerable enumerable ) : this(enumerable.GetEnumerator(), null, null) {}
			public ChameleonEnumerator( IEnumerator enumerator ) : this(enumerator, null, null) {}
			public ChameleonEnumerator( IEnumerator enumerator, IDictionary propertyFilter, string chameleonTypeName) 
			{
				innerEnumerator = enumerator;
				this.propertyFilter = propertyFilter;
				this.chameleonTypeName = chameleonTypeName;
			}
			public ChameleonEnumerator( IEnumerable enumerable, IDictionary propertyFilter, string chameleonTypeName ) 
			{
				innerEnumerator = enumerable.GetEnumerator();
				this.propertyFilter = propertyFilter;
				this.chameleonTypeName = chameleonTypeName;
			}
			
			/// <summary>
			/// Each read creates a fresh wrapper, so two reads of Current give distinct objects
			/// around the same item.
			/// </summary>
			public Object Current 
			{
				get 
				{
					return Chameleon.Emulate( innerEnumerator.Current, propertyFilter, chameleonTypeName );
				}
			}
            
			public bool MoveNext() 
			{
				return innerEnumerator.MoveNext();
			}
            
			public void Reset() 
			{
				innerEnumerator.Reset();
			}
		}
	}
}
