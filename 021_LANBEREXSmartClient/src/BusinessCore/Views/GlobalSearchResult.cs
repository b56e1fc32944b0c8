/*
 * Holds the data for one global search hit: the display text, an icon, the path text and the
 * object the hit points to.
 */
using System.Drawing;


using LANBEREX.SmartClient.BusinessCore;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	public class GlobalSearchResult
	{
		public string Title
		{
			get;set;
		}
		
		public Image Glyph
		{
			get;set;
		}
		
		public string Summary
		{
			get;set;
		}
		
		public string Breadcrumb
		{
			get;set;
		}
		
		public object Target
		{
			get;set;
		}
		
	}
}
