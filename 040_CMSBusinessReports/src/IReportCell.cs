/*
 * Contract for one value in a report row together with its display styling: font, colours, format,
 * width and visibility. ReportCell implements it, and ReportRow holds a list of them.
 */
using System;
using System.Drawing;

namespace CMS.Business.Reports
{
	public interface IReportCell
	{
		string FontFamily { get; set; }
		float FontSize { get; set; }
		bool Bold { get; set; }
		bool Italic { get; set; }
		bool Underline { get; set; }
		bool StrikeOut { get; set; }
		string Title { get; set; }
		string Attribute { get; set; }
		string Formula { get; set; }
		Color ForeColor { get; set; }
		Color BackColor { get; set; }
		object Value { get; set; }
		ColumnFormat Format { get; set; }
		bool IsHidden { get; set; }
		int Width { get; set; }
	}
}
