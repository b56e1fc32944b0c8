using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using System;

namespace LANBEREX.Accounting.Interface.Services
{
   /// <summary>
   /// Only IsApprovalRequired and CancelOutstandingApproval take the caller's EvlaLinDataContext;
   /// the other members carry no context, so they cannot join the caller's unit of work through a
   /// parameter.
   /// </summary>
   public interface IApprovalService
   {
      /// <summary>
      /// Checks if approval is required using the <paramref name="approvable"/> item provided
      /// </summary>
      /// <param name="subjectType">Type of item being saved. Used to determine how and if an approval entry or flow is required.</param>
      /// <param name="approvable">The data item being altered or created. When saved, this will add approval data to this item if required.</param>
      bool IsApprovalRequired(string subjectType, IApprovable approvable, EvlaLinDataContext db);

      /// <summary>
      /// Fetches an approval controller for the requested subjectType
      /// </summary>
      IApprovalController GetController(String subjectType);

      /// <summary>
      /// Gets the flow which would be used if an approval entry were to be made for thie
      /// </summary>
      long? GetApplicableFlow(String subjectType, IApprovable approvable);
      
      /// <summary>
      /// If conditions for an existing approval are not met (an approval item exists despite being cancelled by config changes or other events before it could be handled)
      /// this method cancels the approval and returns true/false for existence of a valid approval.
      /// </summary>
      bool CancelApprovalIfConditionBrokenAndReturnIfApprovalExists(string subjectType, IApprovable approvable);

      /// <summary>
      /// Cancels an outstanding approval
      /// </summary>
      void CancelOutstandingApproval(String subjectType, IApprovable approvable, EvlaLinDataContext db, string reason);

      /// <summary>
      /// Cancels an outstanding approval using an approval job record
      /// </summary>
      void CancelOutstandingApprovalByJob(ApprovalJob existing, string reason);
   }
}
