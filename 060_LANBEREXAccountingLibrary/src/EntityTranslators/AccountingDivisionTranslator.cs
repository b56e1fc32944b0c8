/*
 * Converts between an AccountingDivision and an AccountingDivisionAggregate, in both directions,
 * for the entity translator service. CanTranslate accepts only those two type pairings. Translate
 * picks the direction from the requested target type and the runtime type of the source.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Unity;
using System;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
	public class AccountingDivisionTranslator : IEntityTranslator
	{
		#region IEntityTranslator Members

		public bool CanTranslate( Type targetType, Type sourceType )
		{
			return ( typeof( AccountingDivision ).IsAssignableFrom( targetType ) && typeof( AccountingDivisionAggregate ).IsAssignableFrom( sourceType ) )
				|| ( typeof( AccountingDivisionAggregate ).IsAssignableFrom( targetType ) && typeof( AccountingDivision ).IsAssignableFrom( sourceType ) )
			;
		}

		public bool CanTranslate<TTarget, TSource>()
		{
			return CanTranslate( typeof( TTarget ), typeof( TSource ) );
		}

		public object Translate( IEntityTranslatorService service, Type targetType, object source )
		{
			// Aggregate to division: the aggregate's Division overwrites the Division of the
			// aggregate's own AccountingDivision, and that same instance is returned.
			if ( typeof( AccountingDivision ).IsAssignableFrom( targetType ) && source is AccountingDivisionAggregate )
			{
				var inData = ( AccountingDivisionAggregate )source;
				var entity = inData.AccountingDivision;
				entity.Division = inData.Division;
				return entity;
			}
			else
			{
				// Every other call is handled as division to aggregate, so the source must be an
				// AccountingDivision for this cast to succeed. Both parts of the new aggregate
				// pass through EntityUtils.Clone.
				var inData = ( AccountingDivision )source;

				return new AccountingDivisionAggregate()
				{
					AccountingDivision = EntityUtils.Clone( inData ),
					Division = EntityUtils.Clone( inData.Division ),
				};
			}
		}

		public TTarget Translate<TTarget>( IEntityTranslatorService service, object source )
		{
			return ( TTarget )Translate( service, typeof( TTarget ), source );
		}

		#endregion
	}
}
