/*
 * Wraps a task type for the user interface. A per-user shortcut can override the global one stored
 * on the inner task type. Narration falls back to the type name. A long description combines
 * shortcut, fee-scale text and description. TaskTypeConfig carries the mandatory flag and a map of
 * user shortcuts as data-contract members.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedTaskType : TaskTypeDecorator
	{
		/// <summary>
		/// A null or empty value means the global shortcut is shown.
		/// </summary>
		[DataMember] private string userShortcut;

		public FormattedTaskType(TaskType inner) : base(inner)
		{ }

		[DataMember]
		public override string Narration
		{
			get
			{
				// Never null: falls back to TaskTypeName, then to an empty string.
				return base.Narration ?? TaskTypeName ?? "";
			}
			set
			{
				base.Narration = value;
			}
		}

		[DataMember]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}
		
		[DataMember]
		public string LongDescription
		{
			get
			{
				// For example, shortcut "ab" and fee scale "Scale 1" give "Shortcut: ab", a
				// newline, "Scale 1", a newline, then the description. Empty parts are skipped.
				return (string.IsNullOrEmpty(Shortcut) ? "" : "Shortcut: " + Shortcut + Environment.NewLine) +
						(string.IsNullOrEmpty(FeeScaleDescription) ? "" : FeeScaleDescription + Environment.NewLine) +
						base.Description;
				
			}
		}

		public override string Shortcut
		{
			get
			{
				return string.IsNullOrEmpty(userShortcut) ? base.Shortcut : userShortcut;
			}
			set 
			{ 
				// Only the user override changes; the inner shortcut is left alone. Setting null
				// or "" makes the getter show the global shortcut again.
				NotifyPropertyChanging("Shortcut");
				userShortcut = value;
				NotifyPropertyChanged("Shortcut");
			}
		}

		public virtual string GlobalShortcut
		{
			// Reads and writes the inner task type's shortcut directly, bypassing any user
			// override.
			get { return Inner.Shortcut; }
			set { Inner.Shortcut = value; }
		}

		[DataMember]
		public virtual decimal? Rate
		{
			get;
			set;
		}
		
		[DataMember]
		public virtual string FeeScaleDescription
		{
			get;
			set;
		}

		public override string ToString()
		{
			return TaskTypeName + (Shortcut != null ? " (" + Shortcut + ")" : "");
		}
	}

	[DataContract]
	public class TaskTypeConfig
	{
		[DataMember]
		public bool TaskTypeMandatory { get; set; }

		[DataMember]
		public System.Collections.Generic.IDictionary<string, string> UserShortcuts { get; set; }
	}
}
