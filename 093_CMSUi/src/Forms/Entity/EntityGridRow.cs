/*
 * Grid row objects that wrap an entity descriptor and its decorator strings and are read by field
 * name. EntityGridRow also acts as a master row in a DevExpress master-detail grid. Entities whose
 * "Type" field is "Individual" have no relation; all others have one "Parties" relation, whose
 * detail list is built fresh on each request. InnerEntityGridRow is the detail-level row and
 * matches fields directly by attribute name, without a model lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DevExpress.Data;

namespace CMS.Ui.Forms.Entity;

public class EntityGridRow : IRelationListEx, IEntityGridRow
{
    /// <summary>
    /// Public field that backs the explicit IEntityGridRow.searchedText property.
    /// </summary>
    public string searchedText;

	CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor desc = null;
	List<string> decorators = null;

    public EntityGridRow()
	{
	}

	public EntityGridRow(CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor desc, List<string> decorators)
	{
		this.desc = desc;
		this.decorators = decorators;
	}

	public String DecoratorsAsString
	{
		get
		{
			var sb = new StringBuilder();
			// Puts "; " between items, so ["a", "b"] gives "a; b".
			foreach (var txt in this.decorators)
			{
				if (sb.Length != 0)
				{
					sb.Append("; ");
				}
				sb.Append(txt);
			}
			return sb.ToString();
		}
	}

	public CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor Entity
	{
		get
		{
			return this.desc;
		}

		set
		{
			this.desc = value;
		}
	}

	public List<String> GetDecorators()
	{
		return this.decorators;
	}

	public Object GetFieldValue(String fieldName)
	{
		if (this.desc == null)
		{
			return String.Empty;
		}

		// Reserved field name, compared case-sensitively, that returns the joined decorators
		// before any model lookup.
		if (string.Compare(fieldName, "_decorators_") == 0)
		{
			return this.DecoratorsAsString;
		}

		var model = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(((CMS.Business.DataDriven.IDDInfoDescriptor)this.desc).ModelId);
		if (model == null)
		{
			return string.Empty;
		}

		// A field is found by the model attribute's name or title, compared case-insensitively,
		// not by the raw attribute name. The first match wins, and no match returns String.Empty.
		foreach (var attr in this.desc.Attributes)
		{
			var attrModel = CMS.Business.DataDriven.EntityUtil.GetAttribute(attr.Name, model, true);
			if (attrModel != null)
			{
				if (string.Compare(CMS.Business.DataDriven.EntityUtil.GetNameOrTitle(attrModel), fieldName, true) == 0)
				{
					return attr.Value;
				}
			}
		}
		return String.Empty;
	}

    public int GetRelationCount(int index)
    {
        // Same rule as RelationCount: "Individual" entities get no detail relation, and every
        // other value, including an empty Type, gets one.
        return Convert.ToString(GetFieldValue("Type")) == "Individual" ? 0 : 1;
    }

    public string GetRelationDisplayName(int index, int relationIndex)
    {
        return "Parties";
    }

    public IList GetDetailList(int index, int relationIndex)
    {
        // Always a new single-row list holding a fresh row for the same descriptor with no
        // decorators, so IsMasterRowEmpty returns false.
        IList list = new List<EntityGridRow>();
        list.Add(new EntityGridRow(this.desc, new List<string>()));
        return list;
    }

    public string GetRelationName(int index, int relationIndex)
    {
        return "Parties";
    }

    public bool IsMasterRowEmpty(int index, int relationIndex)
    {
        // Reported as empty only when the detail list holds no rows.
        return GetDetailList(index, relationIndex).Count == 0;
    }

    public int RelationCount
    {
	    get {
            return Convert.ToString(GetFieldValue("Type")) == "Individual" ? 0 : 1;
        }
    }

    string IEntityGridRow.searchedText
    {
	    get { return this.searchedText; }
	    set { this.searchedText = value; }
    }

    public override string ToString()
	{
		return (this.desc == null) ? string.Empty : ((CMS.Business.DataDriven.IDDInfoDescriptor)this.desc).Name;
	}

	public override int GetHashCode()
	{
		// Hash is based on the reference; Equals is not overridden either, so rows compare by
		// identity.
		return base.GetHashCode();
	}
}

public class InnerEntityGridRow : IEntityGridRow
{
	CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor desc = null;
	List<string> decorators = null;

	public InnerEntityGridRow()
	{
	}

	public InnerEntityGridRow(CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor desc, List<string> decorators)
	{
		this.desc = desc;
		this.decorators = decorators;
	}

    public string searchedText { get; set; }


    public String DecoratorsAsString
	{
		get
		{
			var sb = new StringBuilder();
			foreach (var txt in this.decorators)
			{
				if (sb.Length != 0)
				{
					sb.Append("; ");
				}
				sb.Append(txt);
			}
			return sb.ToString();
		}
	}

	public CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor Entity
	{
		get
		{
			return this.desc;
		}

		set
		{
			this.desc = value;
		}
	}

	public List<String> GetDecorators()
	{
		return this.decorators;
	}

	public Object GetFieldValue(String fieldName)
	{
		if (this.desc == null)
		{
			return String.Empty;
		}

		foreach (var attr in this.desc.Attributes)
		{
			// Matches the raw attribute name case-insensitively, unlike EntityGridRow, which
			// resolves names or titles through the model.
			if (string.Compare(attr.Name, fieldName, true) == 0)
			{
				return attr.Value;
			}
		}
		return String.Empty;
	}

	public override string ToString()
	{
		return (this.desc == null) ? string.Empty : ((CMS.Business.DataDriven.IDDInfoDescriptor)this.desc).Name;
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
}
