using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.DataDriven;
using Newtonsoft.Json;

namespace CMS.Business.Serialization
{
    /// <summary>
    /// A set of helper methods to store a dictionary (from any type where both keys and
    /// values are serializable) within a serializable object.
    /// </summary>
    public class SerializationDictionary
    {
        /// <summary>
        /// Serialize a dictionary
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="name">The name of the object</param>
        /// <param name="values">The values to serialize if any</param>
        /// <param name="info">The serialized info object</param>
        /// <param name="context">The context</param>
        public static void Serialize< TKey, TValue >( string name, Dictionary< TKey, TValue > values, SerializationInfo info, StreamingContext context )
        {
            // Keys and values are flattened into one list in alternating order: key, value, key,
            // value.
            List< byte[] > serValues = new List< byte[] >();
            // A null dictionary throws here; an empty one still writes an empty list under the
            // name.
            foreach ( TKey key in values.Keys )
            {
                serValues.Add( EntityUtil.SerializeToBytes( key ) );
                serValues.Add( EntityUtil.SerializeToBytes( values[ key ] ) );
            }
            // The list is stored under the given name, so Deserialize must be called with the same
            // name.
            info.AddValue( name, serValues );
        }

        /// <summary>
        /// Deserialize a dictionary
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="name">The name of the object</param>
        /// <param name="info">The serialized info object</param>
        /// <param name="context">The context</param>
        public static Dictionary< TKey, TValue > Deserialize< TKey, TValue >( string name, SerializationInfo info, StreamingContext context )
        {
            // Builds a fresh dictionary and fills it through the overload below.
            return Deserialize( new Dictionary< TKey, TValue >(), name, info, context ); 
        }
        
        /// <summary>
        /// Deserialize a dictionary
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="values">The object to add any deserialized information to</param>
        /// <param name="name">The name of the object</param>
        /// <param name="info">The serialized info object</param>
        /// <param name="context">The context</param>
        public static Dictionary< TKey, TValue > Deserialize< TKey, TValue >( Dictionary< TKey, TValue > values, string name, SerializationInfo info, StreamingContext context )
        {
            List< byte[] > serValues = null;
            // The name is searched for first because GetValue throws when the entry is absent; a
            // missing entry leaves the dictionary unchanged.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                if ( String.Compare( enumerator.Current.Name, name ) == 0 )
                {
                    serValues = info.GetValue( name, typeof( List< byte[] > ) ) as List< byte[] >;
                    break;
                }
            }
            // Only an even, non-empty count is read, since entries must come in key/value pairs;
            // an odd count adds nothing.
            if ( serValues != null && serValues.Count > 0 && ( serValues.Count % 2 == 0 ) )
            {
                for ( int i = 0; i < serValues.Count; )
                {
                    // Each pass consumes two items, so the index advances by two per loop.
                    TKey key = EntityUtil.DeserializeBytes<TKey>(serValues[i++]);
                    TValue value = EntityUtil.DeserializeBytes<TValue>(serValues[i++]);
                    // The indexer overwrites, so a key already present in the passed-in dictionary
                    // takes the deserialized value.
                    values[ key ] = value;
                }
            }
            return values; 
        }
    }
}
