/*
 * Wraps an AutoText for display. ToString shows the name, and LongDescription puts the shortcut on
 * one line and the description on the next. Sorting orders items by description.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.ComponentModel;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UIAutoText : AutoTextDecorator, IComparable
	{
		public UIAutoText(AutoText inner)
			: base(inner)
		{
			
		}

		public long AutoTextID
		{
			get { return Inner.AutoTextID; }
		}

		public override string ToString()
		{
			return Name;
		}

		public string LongDescription
		{
			get { return "Shortcut: " + Shortcut + Environment.NewLine + Description; }
		}

		public int CompareTo(object obj)
		{
			// A null item sorts before this one, following the IComparable rule that any instance
			// is greater than null.
			if (obj == null)
			{
				return 1;
			}
			else
			{
				// The cast expects the other object to be a UIAutoText and compares this Description
				// with its Description.
				return this.Description.CompareTo(((UIAutoText)obj).Description);
			}
		}
	}
}
