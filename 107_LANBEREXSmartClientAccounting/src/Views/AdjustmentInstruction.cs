namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	/// Holds adjustment choices where the target amount and the ratio exclude each other, so
	/// setting one clears the other.
	/// </summary>
	public class AdjustmentInstruction
	{
		public long? EmployeeID { get; set; }

		public long? AdjustToTaxCode { get; set; }

		private bool _adjustByEmployee;

		public bool AdjustByEmployee
		{
			get { return _adjustByEmployee; }
			set
			{
				_adjustByEmployee = value;

				if (!_adjustByEmployee)
				{
					// Turning the employee option off clears EmployeeID, so no stale employee
					// stays behind.
					EmployeeID = null;
				}
			}
		}

		private decimal? _adjustToAmount;

		public decimal? AdjustToAmount
		{
			get { return _adjustToAmount; }
			set
			{
				// if we change this value explicitly from the ui i.e. losing focus, then we always need to wipe
				// out the corresponding adjustToRatio field as well.  They are complements of one another.
				if (((_adjustToAmount.GetValueOrDefault() != value.GetValueOrDefault()) || _adjustToAmount.HasValue != value.HasValue))
				{
					_adjustToAmount = value;
					_adjustByRatio = null;
				}
			}
		}

		private decimal? _adjustByRatio;

		public decimal? AdjustByRatio
		{
			get { return _adjustByRatio; }
			set
			{
				// Setting the same value again leaves the amount in place, and only a real change
				// clears it.
				if (((_adjustByRatio.GetValueOrDefault() != value.GetValueOrDefault()) || _adjustByRatio.HasValue != value.HasValue))
				{
					_adjustByRatio = value;
					_adjustToAmount = null;
				}
			}
		}

		public decimal OriginalTotal { get; set; }
	}
}
