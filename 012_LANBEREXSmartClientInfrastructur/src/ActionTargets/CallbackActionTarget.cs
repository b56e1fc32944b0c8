/*
 * Abstract base for action targets that carry a success callback and a failure callback, both
 * typed by TResult.
 */
using System;


namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
	public abstract class CallbackActionTarget<TResult>
	{
		public Action<TResult> OnSucceeded { get; set; }
		public Action<TResult, Exception> OnFailed { get; set; }
	}
}
