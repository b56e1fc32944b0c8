/*
 * Describes a search target with a name, an optional icon and whether it starts selected. The
 * shorter constructors chain to the full one.
 */
using System.Drawing;
using LANBEREX.SmartClient.BusinessCore;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	public class GlobalSearchTarget
	{
		public string Name
		{
			get;set;
		}
		
		public Image Glyph
		{
			get;set;
		}
		
		public bool DefaultSelected
		{
			get;set;
		}
		
		/// <summary>
		/// Uses no glyph and leaves the target unselected by default.
		/// </summary>
		public GlobalSearchTarget(string name)
			:this(name, null)
		{
		}
		
		public GlobalSearchTarget(string name, Image glyph)
			:this(name, glyph, false)
		{
		}
		
		public GlobalSearchTarget(string name, Image glyph, bool defaultSelected)
		{
			this.Name = name;
			this.Glyph = glyph;
			this.DefaultSelected = defaultSelected;
		}
	}
}
