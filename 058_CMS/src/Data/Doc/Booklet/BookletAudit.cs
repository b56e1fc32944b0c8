/*
 * Holds one booklet audit entry: a user id, an operation type and a decimal timestamp, each behind
 * a plain virtual get/set property, with -1 or empty defaults.
 */
using System;

namespace CMS.Data.Doc.Booklet
{
	internal class BookletAudit
	{
		
		private int _userid = -1;
		private string _opType = String.Empty;
		private decimal _timestamp = decimal.MinusOne; 
		
		public BookletAudit()
		{
		}

		public virtual int UserId
		{
			get 
			{
				return this._userid; 
			}
			set 
			{
				this._userid = value; 
			}
		}
		public virtual string OpType
		{
			get 
			{
				return this._opType; 
			}
			set 
			{
				this._opType = value; 
			}
		}
		public virtual decimal Timestamp
		{
			get 
			{
				return this._timestamp; 
			}
			set 
			{
				this._timestamp = value; 
			}
		}
	}
}
