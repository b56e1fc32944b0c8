/*
 * Converts an ApprovalJob to and from an ApprovalJobAggregate, and hands the requester's employee
 * conversion to the translator service. Translate picks the direction from the target type alone
 * and casts the source to the opposite type.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System;
using System.Linq;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
	public class ApprovalJobTranslator : IEntityTranslator
	{
		#region IEntityTranslator Members

		public bool CanTranslate( Type targetType, Type sourceType )
		{
			return typeof( ApprovalJobAggregate ).IsAssignableFrom( targetType ) && typeof( ApprovalJob ).IsAssignableFrom( sourceType )
				|| typeof( ApprovalJob ).IsAssignableFrom( targetType ) && typeof( ApprovalJobAggregate ).IsAssignableFrom( sourceType )
			;
		}

		public bool CanTranslate<TTarget, TSource>()
		{
			return CanTranslate( typeof( TTarget ), typeof( TSource ) );
		}

		public object Translate( IEntityTranslatorService service, Type targetType, object source )
		{
			if ( typeof( ApprovalJobAggregate ).IsAssignableFrom( targetType ) )
			{
				var inData = ( ApprovalJob )source;
				// The aggregate wraps the same ApprovalJob instance. CurrentTask is the first
				// entry of Tasks, or null when Tasks is empty, and a null requester stays null.
				return new ApprovalJobAggregate()
				{
					ApprovalJob = inData,
					Requester = inData.Requester != null ? service.Translate<EmployeeSimpleAggregate>( inData.Requester ) : null,
					CurrentTask = inData.Tasks.FirstOrDefault()
				};
			}
			else if ( typeof( ApprovalJob ).IsAssignableFrom( targetType ) )
			{
				var inData = ( ApprovalJobAggregate )source;
				// Writes the translated Requester back onto the aggregate's own ApprovalJob and
				// returns that instance. CurrentTask is not read in this direction.
				var approvalJob = inData.ApprovalJob;
				approvalJob.Requester = inData.Requester != null ? service.Translate<Employee>( inData.Requester ) : null;
				return approvalJob;
			}
			else
			{
				// Any other target type raises the infrastructure EntityTranslatorException.
				throw new Infrastructure.Interface.Services.EntityTranslatorException( "Translation not supported" );
			}
		}

		public TTarget Translate<TTarget>( IEntityTranslatorService service, object source )
		{
			return ( TTarget )Translate( service, typeof( TTarget ), source );
		}
		#endregion
	}
}
