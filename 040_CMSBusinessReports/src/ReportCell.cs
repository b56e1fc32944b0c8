/*
 * Holds one value of a report row with its font, colour, format, width and visibility settings,
 * kept in plain fields behind the IReportCell properties. Value is the only property that
 * transforms data: it stores a count in place of a one-to-many collection and reads back an empty
 * string for null. The three constructors chain, each adding settings to the one before it. All of
 * them assign through the properties, so the Value rule also applies at construction.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using System.Collections;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportCell : IReportCell
	{
		#region Variables
		/// <summary>
		/// These font defaults hold unless the constructor that takes a font family and size is
		/// used: Tahoma at 6.25 points.
		/// </summary>
		private string						fontFamily			= "Tahoma";

		private float						fontSize			= 6.25f;
                
		private bool						bold				= false;
                
		private bool						italic				= false;
                
		private bool						underline			= false;
                
		private bool						strikeOut			= false;

		private string						title				= string.Empty;
                
		private string						attribute			= string.Empty;
                
		private string						formula				= string.Empty;

		private System.Drawing.Color		foreColor			= System.Drawing.Color.Black;
                
		private System.Drawing.Color		backColor			= System.Drawing.Color.White;

		private object						value				= null;
    
        private ColumnFormat				format				= ColumnFormat.Auto;

		private bool						isHidden			= false;
                
		/// <summary>
		/// Every constructor assigns Width, so this 100 is replaced at construction.
		/// </summary>
		private int							width				= 100;
    
        public static readonly int NUMBER_WIDTH = 50;
		#endregion
		#region Properties

		public string FontFamily
		{
			get
			{
				return this.fontFamily;
			}
			set
			{
				this.fontFamily = value;
			}
		}
		public float FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize = value;
			}
		}
		public bool Bold
		{
			get
			{
				return this.bold;
			}
			set
			{
				this.bold = value;
			}
		}
		public bool Italic
		{
			get
			{
				return this.italic;
			}
			set
			{
				this.italic = value;
			}
		}
		public bool Underline
		{
			get
			{
				return this.underline;
			}
			set
			{
				this.underline = value;
			}
		}
		public bool StrikeOut
		{
			get
			{
				return this.strikeOut;
			}
			set
			{
				this.strikeOut = value;
			}
		}
		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}
		public string Attribute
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
		public string Formula
		{
			get
			{
				return this.formula;
			}
			set
			{
				this.formula = value;
			}
		}
		public System.Drawing.Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
			}
		}
		public System.Drawing.Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}
		public object Value
		{
			get
			{
				// Inside the getter, value names the field, so a null field reads back as an empty
				// string and this class never hands out null.
				return value == null ? string.Empty : value;
			}
			set
			{
				// A OneToManyCollection or a List of IDataDrivenOneToManyInfo is reduced to its
				// element count, so a three-item list is stored as 3 and the collection itself is
				// not kept.
				this.value = value is OneToManyCollection || value is List<IDataDrivenOneToManyInfo> ? (value as ICollection).Count : value; 
			}
		}
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}
		public ColumnFormat Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}
		public bool IsHidden
		{
			get
			{
				return this.isHidden;
			}
			set
			{
				this.isHidden = value;
			}
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Sets only the core data; format and text style flags keep their field defaults.
		/// </summary>
		public ReportCell(string attribute, string formula, string title, object value, int width)
		{
			Attribute		= attribute;
			Formula			= formula;
			Title			= title;
			Value			= value;
			Width			= width;
		}

		/// <summary>
		/// Runs the core constructor first, then applies the format and text styles.
		/// </summary>
		public ReportCell(string attribute, string formula, string title, object value, ColumnFormat format, bool bold, bool italic, bool underline, bool strikeOut, int width) : this(attribute, formula, title, value, width)
		{
			Format		= format;
			Bold		= bold;
			Italic		= italic;
			Underline	= underline;
			StrikeOut	= strikeOut;
		}

		/// <summary>
		/// Adds font family and size on top of the styled constructor.
		/// </summary>
		public ReportCell(string attribute, string formula, string title, object value, ColumnFormat format, string fontFamily, float fontSize, bool bold, bool italic, bool underline, bool strikeOut, int width) : this(attribute, formula, title, value, format, bold, italic, underline, strikeOut, width)
		{
			FontFamily	= fontFamily;
			FontSize	= fontSize;
		}
		#endregion
	}
}
