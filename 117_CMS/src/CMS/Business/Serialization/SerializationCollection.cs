using System;
using System.Runtime.Serialization;
using CMS.Business.Archive.Util;
using CMS.Business.DataDriven;
using System.Collections.Generic;

namespace CMS.Business.Serialization
{
	/// <summary>
	/// A value object that is needed to store the information required to
	/// construct a collection
	/// </summary>
    [Serializable]
    public class SerializationCollection
    {
        private SerializationCollection(){}

        /// <summary>
        /// Serialize a list
        /// </summary>
        /// <typeparam name="T">The list type</typeparam>
        /// <param name="name">The name of the object</param>
        /// <param name="values">The values to serialize if any</param>
        /// <param name="compress">Whether to compress the values for the purposes of smaller storage</param>
        /// <param name="info">The serialized info object</param>
        /// <param name="context">The context</param>
        public static void Serialize< T >( string name, List< T > values, bool compress, SerializationInfo info, StreamingContext context )
		{
			// A null or empty list writes nothing, and Deserialize then returns an empty list.
			if ( values == null || values.Count == 0 )
			{
				return;
			}
			List< byte[] > serValues = new List< byte[] >();
			foreach ( T obj in values )
			{
				// The compress flag must match the decompress flag used when reading, or the bytes
				// cannot be decoded.
				serValues.Add( compress ? ZipUtil.SerialiseAndCompressToBytes( obj ) : EntityUtil.SerializeToBytes( obj ) );
			}
			info.AddValue( name, serValues );
		}

        /// <summary>
        /// Deserialize a list
        /// </summary>
		/// <typeparam name="T">The list type</typeparam>
		/// <param name="name">The name of the object</param>
		/// <param name="decompress">Whether the values were stored compressed</param>
		/// <param name="info">The serialized info object</param>
		/// <param name="context">The context</param>
		public static List< T > Deserialize< T >( string name, bool decompress, SerializationInfo info, StreamingContext context )
		{
            List<byte[]> serValues = null;
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Searching first avoids the exception GetValue throws when the name was never
            // written.
            while ( enumerator.MoveNext() )
            {
                if ( String.Compare( enumerator.Current.Name, name ) == 0 )
                {
                    serValues = info.GetValue( name, typeof( List< byte[] > ) ) as List<byte[]>;
                    break;
                }
            }
            List<T> deserValues = new List<T>();
			if ( serValues != null && serValues.Count > 0 )
			{
				foreach ( byte[] bytes in serValues )
				{
					T value = decompress ?
                        ZipUtil.DecompressSerialisedBytes< T >( bytes ) :
                        EntityUtil.DeserializeBytes<T>(bytes);
					// Items that decode to null are dropped, so the result can be shorter than the
					// list that was stored.
					if ( value != null ) // Since the bytes give 'null' for errors
					{
						deserValues.Add( value );
					}
				}
			}
            return deserValues;
        }
    }
}
