using System;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
	/// <remarks>
	/// Holds a string and make it possible to get a UI readable string and an ID.
	/// </remarks>
    [Serializable]
	public class IDString : IIDString
	{
		#region IIDString Value
		string value = string.Empty;
		public string Value 
		{
			set { this.value = value; }
			get { return this.value; }
		}
		#endregion
		#region IIDString ID
		/// <summary>
		/// The ID is computed on every read as the sum of each char code plus its index. For "AB"
		/// that is (0+65)+(1+66) = 132. Different strings can share an ID, and the empty string
		/// gives 0.
		/// </summary>
		public int ID 
		{ 
			get
			{
				var theID = 0;
				for (var i = 0; i < this.value.Length; i++)
				{
					theID = theID + i;
					theID = theID + this.value[i];
				}
				return theID;
			} 
		}
		#endregion
		#region Ctor
		public IDString() : base()
		{
		}

		public IDString(string value) : base()
		{
            this.value = value;
        }
		#endregion
	}
}
