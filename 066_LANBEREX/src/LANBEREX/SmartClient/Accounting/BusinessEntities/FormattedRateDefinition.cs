/*
 * Decorates a rate definition with a display name for lists and pickers. It also holds formatted
 * client, matter and employee wrappers, and each setter writes the wrapped inner entity to the
 * base so both stay in step.
 */
using System.Linq;
using System;
using System.Collections.Generic;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	public class FormattedRateDefinition : RateDefinitionDecorator
	{
		/// <summary>
		/// These wrappers are only ever filled through the setters below. Nothing here builds them
		/// from the inner rate definition, so they read null until assigned.
		/// </summary>
		private FormattedClient _formattedClient;
		private FormattedMatter _formattedMatter;
		private FormattedEmployee _formattedEmployee;

		public FormattedRateDefinition(RateDefinition inner) : base(inner)
		{
		}

		public String DisplayName
		{
			get
			{
				// Lists each scope that is set, in the fixed order Matter, Client, Employee,
				// Billing Grade, joined by hyphens. The amount uses the current culture's currency
				// format. ", Default" shows only when at least one scope is present. For example,
				// "Senior" at 250 with matter and employee set and IsDefault true gives "Senior
				// $250.00 (Matter-Employee, Default)" under a dollar culture.
				List<String> additionalInfo = new List<string>();
				if (MatterID != null) additionalInfo.Add("Matter");
				if (ClientID != null) additionalInfo.Add("Client");
				if (EmployeeID != null) additionalInfo.Add("Employee");
				if (BillingGradeID != null) additionalInfo.Add("Billing Grade");

				var info = string.Join("-", additionalInfo.ToArray());

				var name = RateName + " " + Amount.ToString("c") + (string.IsNullOrEmpty(info)
					                                                    ? ""
					                                                    : " (" + info +
					                                                      (IsDefault ? ", Default)" : ")"));
				return name.Trim();
			}
		}

		public FormattedClient Client
		{
			get { return _formattedClient; }
			set
			{
				// Only a different value is stored. Null clears both the wrapper and the base
				// reference.
				if (_formattedClient != value)
				{
					_formattedClient = value;
					base.Client = value == null ? null : value.Inner;
				}
			}
		}

		public FormattedMatter Matter
		{
			get { return _formattedMatter; }
			set
			{
				if (_formattedMatter != value)
				{
					_formattedMatter = value;
					base.Matter = value == null ? null : value.Inner;
				}
			}
		}

		public FormattedEmployee Employee
		{
			get { return _formattedEmployee; }
			set
			{
				if (_formattedEmployee != value)
				{
					_formattedEmployee = value;
					base.Employee = value == null ? null : value.Inner;
				}
			}
		}

		public override String ToString()
		{
			return DisplayName;
		}
	}
}
