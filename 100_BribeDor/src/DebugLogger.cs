using System;
using System.Data;
using System.Windows.Forms;

namespace BribeDor
{
	/// <summary>
	/// Fills list views with what the segment found: zones, elements and bars. Recognised values
	/// are shown only when the registration verifies; otherwise the rows carry positions alone.
	/// pCode must be the day of the month times the month; any other value leaves every list
	/// empty.
	/// </summary>
	public class DebugLogger
	{
		private AutoScaleImage registration;
		private Segment segment;
		private bool disabled;

		public DebugLogger(ref AutoScaleImage pRegistration, ref Segment pSegment, int pCode)
		{
			registration = pRegistration;
			segment = pSegment;
			disabled = pCode != DateTime.Now.Day * DateTime.Now.Month;
		}

		public void InitializeListView(ListView pListView)
		{
			pListView.Columns.Clear();
			pListView.View = View.Details;
			pListView.FullRowSelect = true;
			pListView.GridLines = true;
		}

		private static void SetHeaders(ListView pListView, params string[] pHeaders)
		{
			foreach (string header in pHeaders)
			{
				pListView.Columns.Add(header);
			}
		}

		private static void AddRow(ListView pListView, params object[] pValues)
		{
			ListViewItem item = new ListViewItem(Convert.ToString(pValues[0]));
			for (int index = 1; index < pValues.Length; index++)
			{
				item.SubItems.Add(Convert.ToString(pValues[index]));
			}
			pListView.Items.Add(item);
		}

		public void SetListViewHeaderOCRZones(ListView pListView)
		{
			SetHeaders(pListView, "Zone", "Number", "X0", "Y0", "X1", "Y1");
		}

		/// <summary>
		/// One row a zone of pZoneType: sections (also for the page), rows, words, or the
		/// characters of the words for columns; ignored characters only with pIncludeIgnored.
		/// </summary>
		public void SetListViewDataOCRZones(ListView pListView, ZoneType pZoneType, bool pIncludeIgnored)
		{
			if (disabled)
			{
				return;
			}
			foreach (Page.Section section in segment.PG.SectionList)
			{
				if (pZoneType == ZoneType.Page || pZoneType == ZoneType.Section)
				{
					AddRow(pListView, pZoneType, section.SectionNumber, section.X0, section.Y0, section.X1, section.Y1);
					continue;
				}
				foreach (Page.SectionRow row in section.RowList)
				{
					if (pZoneType == ZoneType.Row)
					{
						AddRow(pListView, pZoneType, row.RowNumber, row.X0, row.Y0, row.X1, row.Y1);
						continue;
					}
					foreach (Page.Word word in row.WordList)
					{
						if (pZoneType == ZoneType.Word)
						{
							AddRow(pListView, pZoneType, word.WordNumber, word.X0, word.Y0, word.X1, word.Y1);
							continue;
						}
						foreach (Page.ElementX element in word.ElementList)
						{
							if (!element.Ignore || pIncludeIgnored)
							{
								AddRow(pListView, pZoneType, element.ColumnNumber, element.X0, element.Y0, element.X1, element.Y1);
							}
						}
					}
				}
			}
		}

		public void SetListViewHeaderOCRResults(ListView pListView)
		{
			SetHeaders(pListView, "ID", "X0", "Y0", "X1", "Y1", "CodeValue");
		}

		public void SetListViewDataOCRResults(ListView pListView, bool pIncludeIgnored)
		{
			if (disabled)
			{
				return;
			}
			bool registered = registration.QuickVerify();
			foreach (Page.Section section in segment.PG.SectionList)
			{
				foreach (Page.SectionRow row in section.RowList)
				{
					foreach (Page.Word word in row.WordList)
					{
						foreach (Page.ElementX element in word.ElementList)
						{
							if (!element.Ignore || pIncludeIgnored)
							{
								AddRow(pListView, element.ID, element.X0, element.Y0, element.X1, element.Y1, registered ? element.CodeValue.ToString() : "");
							}
						}
					}
				}
			}
		}

		public void SetListViewHeadersBar(ListView pListView)
		{
			SetHeaders(pListView, "Sequence", "BarcodeType", "BarcodeValue", "StatusCode", "X1", "Y1", "X2", "Y2");
		}

		/// <summary>
		/// One row a barcode row that was not dropped.
		/// </summary>
		public void LoadBarListView(ListView pListView)
		{
			if (disabled)
			{
				return;
			}
			bool registered = registration.QuickVerify();
			foreach (RowStatisticBar bar in segment.BarList)
			{
				if (!bar.Deleted)
				{
					AddRow(pListView, bar.Sequence, bar.BarcodeType, registered ? bar.BarcodeValue : "", bar.StatusCode, bar.X1, bar.Y1, bar.X2, bar.Y2);
				}
			}
		}

		/// <summary>
		/// The columns of the segment's bar table.
		/// </summary>
		public void SetListViewHeadersBar2(ListView pListView)
		{
			foreach (DataColumn column in segment.SegementDataView1.Table.Columns)
			{
				pListView.Columns.Add(column.ColumnName);
			}
		}

		public void LoadBarListView2(ListView pListView, DataView pDataView)
		{
			if (disabled)
			{
				return;
			}
			foreach (DataRowView view in pDataView)
			{
				AddRow(pListView, view.Row.ItemArray);
			}
		}
	}
}
