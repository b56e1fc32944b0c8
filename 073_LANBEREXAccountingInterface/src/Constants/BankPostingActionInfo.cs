/*
 * Serializable metadata entry for BankPostingAction, whose Value unboxes the stored enum and
 * narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
    [Serializable()]
    public class BankPostingActionInfo:EnumInfo
    {
		public short Value
		{
			get { return (short)(BankPostingAction) InternalValue; }
		}
    }
}
