using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Shared;
using CMS.Business.Util;
using log4net;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This class is really for internal consumption and provides all the data necessary
    /// to programmatically build a GUI for a given data driven model.
    /// </summary>
    [Serializable()]
    public class DataDrivenAttributeModel : IDataDrivenAttributeModel
    {
        string identifier;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string AttributeGroup
        {
            get { return attributeGroup; }
            set { attributeGroup = value; }
        }

        public AttributeReplacements Replacements
        {
            get { return replacements; }
            set { replacements = value; }
        }
        public AttributeProperties Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }
        
        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }

        public IRuleClass RuleClass
        {
            get { return ruleClass; }
            set { ruleClass = value; }
        }

        public IUIControl UiControl
        {
            get { return uiControl; }
            set { uiControl = value; }
        }

        public ISqlClass SqlClass
        {
            get { return sqlClass; }
            set { sqlClass = value; }
        }

        public string SqlName
        {
            get { return sqlName; }
            set { sqlName = value; }
        }

        public string SqlSize
        {
            get { return sqlSize; }
            set { sqlSize = value; }
        }


        public IAttributeFormatter AttributeFormatter
        {
            get { return attrFormatter; }
            set { attrFormatter = value; }
        }

        public bool UserDefined
        {
            get { return userDefined; }
            set { userDefined = value; }
        }

        public bool Overlayed
        {
            get { return overlayed; }
            set { overlayed = value; } 
        }

        /// <summary>
        /// If modelpublisher has marked this attribute as published or not.
        /// </summary>
        public bool? IsPublished
        {
            get { return isPublished; }
            set { isPublished = value; }
        }

        /// <summary>
        /// If not null, the UI should use this as the width of the attribute's control as a percentage (e.g. "90" == "90%")
        /// </summary>
        public int? WidthPercentage
        {
            get { return widthPercentage; }
            set { widthPercentage = value; }
        }

        public override string ToString()
        {
            return Name;
        }

        public string Identifier
        {
            // Falls back to Name until an identifier has been set.
            get { return identifier ?? name; }
            set { identifier = value; }
        }

        /// <summary>
        /// Rule, UI and SQL classes and the two tables are copied; the formatter is shared.
        /// </summary>
        public IDataDrivenAttributeModel Clone()
        {
            DataDrivenAttributeModel m = new DataDrivenAttributeModel();
            m.Index = Index;
            m.Name = Name;
            m.DefaultValue = DefaultValue;
            m.Description = Description;
            m.AttributeGroup = AttributeGroup;
            m.Mandatory = Mandatory;
            // deep copies
            m.RuleClass = RuleClass != null ? (IRuleClass)RuleClass.Clone() : null;            
            m.UiControl = UiControl != null ? (IUIControl)UiControl.Clone() : null;
            m.SqlClass = SqlClass != null ? (ISqlClass)SqlClass.Clone() : null; 
            m.SqlName = SqlName;
            m.SqlSize = SqlSize;
            // The formatter reference is shared between the original and the clone.
            m.AttributeFormatter = AttributeFormatter;
            m.UserDefined = UserDefined;
            m.Overlayed = Overlayed;

            // IsPublished, WidthPercentage and Identifier are copied as set on the original.
            m.IsPublished = IsPublished;
            m.WidthPercentage = WidthPercentage;
            m.identifier = identifier;
            m.Replacements = new AttributeReplacements(Replacements);           
            m.Attributes = new AttributeProperties(Attributes);

            return m;
        }
       
       
        /// <summary>
        /// -1 until an index is assigned, so unindexed attributes sort first.
        /// </summary>
        int index = -1;
        string name = string.Empty;
        string defaultValue = null;
        string description = string.Empty;
        string attributeGroup = string.Empty;
        
        AttributeReplacements replacements = new AttributeReplacements();     
        AttributeProperties attributes = new AttributeProperties();
        
        bool mandatory = false;
        
        IRuleClass ruleClass = null;
        IUIControl uiControl = null;
        ISqlClass sqlClass = null;

        string sqlName = string.Empty;
        string sqlSize = string.Empty;

        IAttributeFormatter attrFormatter = null;

        bool userDefined = false;
        bool overlayed = false;
        bool? isPublished = null;
        int? widthPercentage = null;
    }

    [Serializable()]
    public class DataDrivenEntityAttributeModel : DataDrivenAttributeModel, IDataDrivenEntityAttributeModel
    {

    }

    /// <summary>
    /// This class provides a very simple comparison for Data Driven attribute groups,
    /// ordering them by their index.
    /// </summary>
    public class DataDrivenAttributeGroupComparer : IComparer<IDataDrivenAttributeGroup>
    {

        public int Compare(IDataDrivenAttributeGroup x, IDataDrivenAttributeGroup y)
        {
            // Null arguments throw; equal indexes leave the order unspecified, since List.Sort is
            // not stable.
            return x.Index.CompareTo(y.Index);
        }
    }

    /// <summary>
    /// This class provides a very simple comparison for Data Driven attribute models,
    /// ordering them by their index.
    /// </summary>
    public class DataDrivenAttributeModelComparer : IComparer<IDataDrivenAttributeModel>
    {

        public int Compare(IDataDrivenAttributeModel x, IDataDrivenAttributeModel y)
        {
            return x.Index.CompareTo(y.Index);
        }
    }
} //namespace


namespace CMS.Business.DataDriven
{  
    /// <summary>
    /// This class provides a very simple comparison for Data Driven models.
    /// </summary>
    public class DataDrivenModelComparer : IComparer<IDataDrivenModel>
    {

        public int Compare(IDataDrivenModel x, IDataDrivenModel y)
        {
            // Ordinal-culture comparison is not used; this is culture-sensitive and throws when
            // x's ModelName is null.
            return x.ModelName.CompareTo(y.ModelName);
        }
    }
 }//namespace
