#region Using Namespaces.
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
#endregion

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    /// <summary>
    /// Converts a document packet to and from its aggregate, translating the linked matter and
    /// client through the service.
    /// </summary>
    public class DocumentPacketTranslator : IEntityTranslator
	{
		#region IEntityTranslator Implementation.
		/// <summary>
		/// Determines if the given type is supported by this translator.
		/// </summary>
		/// <param name="targetType">The target type that the translator will translate to.</param>
		/// <param name="sourceType">The source type that the translator will translate from.</param>
		/// <returns>Returns True if the translation is supported, False if otherwise.</returns>
		public bool			CanTranslate(Type targetType, Type sourceType)
		{
			return ( typeof(DocumentPacketAggregate).IsAssignableFrom(targetType) &&
                     typeof(DocumentPacket).IsAssignableFrom(sourceType)
                   )
                || ( typeof(DocumentPacket).IsAssignableFrom(targetType) &&
                     typeof(DocumentPacketAggregate).IsAssignableFrom(sourceType)
                   )
				;
		}

		/// <summary>
		/// Determines if the given type is supported by this translator.
		/// </summary>
		/// <typeparam name="TTarget">The target type that the translator will translate to.</typeparam>
		/// <typeparam name="TSource">The source type that the translator will translate from.</typeparam>
		/// <returns>Returns True if the translation is supported, False if otherwise.</returns>
		public bool			CanTranslate<TTarget,TSource>( )
		{
			return CanTranslate(typeof(TTarget),typeof(TSource));
		}

		/// <summary>
		/// Translates the specified source object to the type of targetType.
		/// </summary>
		/// <param name="service">The EntityTranslatorService instance.</param>
		/// <param name="source">An instance of the object that will be translated to targetType.</param>
		public object		Translate(IEntityTranslatorService service, Type targetType, object source)
		{
			// Any other target is treated as the reverse direction; a source of the wrong type
			// fails at the cast.
			if ( typeof (DocumentPacketAggregate).IsAssignableFrom(targetType))
			{
				var cp = (DocumentPacket) source;
				// The aggregate holds the packet itself, not a clone, so changes to one are seen
				// in the other.
				return new DocumentPacketAggregate()
				{
					DocumentPacket = cp,
					Matter		  = cp.Matter != null ? service.Translate<MatterSimpleAggregate>(cp.Matter) : null,
					Client		  = cp.Client != null ? service.Translate<ClientSimpleAggregate>(cp.Client) : null,
				};
			}

			var aggregate = (DocumentPacketAggregate) source;
			// Returns the aggregate's own packet instance; null Matter or Client in the aggregate
			// leaves the packet's current links unchanged.
			var result = aggregate.DocumentPacket;
			if (aggregate.Matter != null)
				result.Matter = service.Translate<Matter>(aggregate.Matter);
			if (aggregate.Client != null)
				result.Client = service.Translate<Client>(aggregate.Client);
			return result;
		}

		/// <summary>
		/// Translates the specified source object to the type of TTarget.
		/// </summary>
		/// <typeparam name="TTarget">The target type to translate to.</typeparam>
		/// <param name="service">An instance of the EntityTranslatorService</param>
		/// <param name="source">The source object that will be translated to TTarget.</param>
		/// <returns>An object of type TTarget.</returns>
		public TTarget		Translate<TTarget>(IEntityTranslatorService service, object source)
		{
			return (TTarget)Translate(service,typeof(TTarget),source);
		}
		#endregion
	}
}
