/*
 * Pairs an attribute URI with its data-driven attribute model and an optional array of parent
 * items, as an entry for report UI forms. ToString returns the URI, so controls that show objects
 * by their string form display it.
 */
using System;

using CMS.Business.DataDriven;

namespace CMS.Ui.Reports.Forms
{
	public class AttributeModelItem
	{
		#region Variables
		/// <summary>
		/// Starts empty rather than null, so ToString on a default-built item yields an empty
		/// string.
		/// </summary>
		private string							attributeUri		= string.Empty;
		private IDataDrivenAttributeModel		attribute			= null;
		private AttributeModelItem[]			parentAttribute		= null;
		#endregion
		#region Constructor
		public AttributeModelItem()
		{
		}
		public AttributeModelItem(string attributeUri, IDataDrivenAttributeModel attribute, AttributeModelItem[] parentAttribute = null)
		{
			this.attributeUri					= attributeUri;
			this.attribute						= attribute;
			this.parentAttribute				= parentAttribute;
		}
		#endregion
		#region Properties

		public string AttributeUri
		{
			get
			{
				return this.attributeUri;
			}
			set
			{
				this.attributeUri = value;
			}
		}
		public IDataDrivenAttributeModel Attribute
		{
			get
			{
				return this.attribute;
			}
			set
			{
				this.attribute = value;
			}
		}
		public AttributeModelItem[] ParentAttribute
		{
			get
			{
				return this.parentAttribute;
			}
			set
			{
				this.parentAttribute = value;
			}
		}
		#endregion
		#region Methods

		public override string ToString()
		{
			return this.AttributeUri;
		}
		#endregion
	}
}
