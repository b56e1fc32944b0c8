#region Using Namespaces.
using System;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library;
#endregion

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    /// <summary>
    /// Converts between a client label and its aggregate, in both directions, for the web service
    /// data shapes.
    /// </summary>
    public class ClientLabelTranslator : IEntityTranslator
	{
		#region IEntityTranslator Implementation.
		/// <summary>
		/// Determines if the given type is supported by this translator
		/// </summary>
		/// <param name="targetType">The output type that the translator will translate to</param>
		/// <param name="sourceType">The input type to be translated by the translator</param>
		/// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
		public bool			CanTranslate(Type targetType, Type sourceType)
		{
            return ( typeof (ClientLabelAggregate).IsAssignableFrom(targetType) && typeof(ClientLabel).IsAssignableFrom(sourceType)) ||
                    (typeof(ClientLabel).IsAssignableFrom(targetType) && typeof(ClientLabelAggregate).IsAssignableFrom(sourceType));
        }

		/// <summary>
		/// Determines if the given type is supported by this translator
		/// </summary>
		/// <typeparam name="TTarget">The output type that the translator will translate to.</typeparam>
		/// <typeparam name="TSource">The input type to be translated by the translator.</typeparam>
		/// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
		public bool			CanTranslate<TTarget,TSource>( )
		{
			return CanTranslate(typeof(TTarget),typeof(TSource));
		}

		/// <summary>
		/// Translates the specified source object into the type of targetType
		/// </summary>
		/// <param name="service">The EntityTranslatorService instance</param>
		/// <param name="targetType">The output type that the source object will be translated to.</param>
		/// <param name="source">An instance of the object that will be translated to targetType.</param>
		public object		Translate(IEntityTranslatorService service, Type targetType, object source)
		{
            // Any target other than the aggregate is treated as the reverse direction, so a source
            // of the wrong type fails at the cast rather than with an EntityTranslatorException.
            if (typeof(ClientLabelAggregate).IsAssignableFrom(targetType))
            {
                var entity = (ClientLabel)source;

                // The outgoing aggregate holds clones, so later edits to the aggregate do not
                // reach the source label or its label record.
                return new ClientLabelAggregate
                {
                    ClientLabel = EntityUtils.Clone(entity),
                    Label = EntityUtils.Clone(entity.Label),
                };
            }
            else
            {
                // The reverse direction returns the aggregate's own ClientLabel instance, not a
                // copy, so the caller shares it with the aggregate.
                var aggregate = (ClientLabelAggregate)source;
                var s = aggregate.ClientLabel;
                // A null Label leaves whatever label the ClientLabel already carries, instead of
                // clearing it.
                if (aggregate.Label != null)
                {
                    s.Label = aggregate.Label;
                }
                return s;
            }
        }

        /// <summary>
        /// Translates the specified source object into the type of TTarget
        /// </summary>
        /// <typeparam name="TTarget">The output type that the source object will be translated to.</typeparam>
        /// <param name="service">The EntityTranslatorService instance</param>
        /// <param name="source">An instance of the object that will be translated to TTarget.</param>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
		{
			return (TTarget)Translate(service,typeof(TTarget),source);
		}

		#endregion
	}
}
