using System.Windows.Forms;

namespace BribeDor
{
	/// <summary>
	/// Shows and edits the character map of AllCharacterMapPathFile in a list view, with the
	/// columns that Mapping.SetListView fills.
	/// </summary>
	public class Manager
	{
		private DebugLogger debugLogger;

		public string AllCharacterMapPathFile;

		public Manager(DebugLogger pDebugLogger)
		{
			debugLogger = pDebugLogger;
		}

		public void GetCharacterSet(ListView pListView)
		{
			Mapping mapping = new MappingSerialize().ReadFromFile(AllCharacterMapPathFile);
			mapping.SetListView(pListView);
		}

		/// <summary>
		/// Takes each row's character and description back into the map item at its position and
		/// saves the map.
		/// </summary>
		public void SetCharacterSet(ListView pListView)
		{
			MappingSerialize serializer = new MappingSerialize();
			Mapping mapping = serializer.ReadFromFile(AllCharacterMapPathFile);
			for (int index = 0; index < pListView.Items.Count && index < mapping.MapList.Count; index++)
			{
				MapItem item = (MapItem) mapping.MapList[index];
				item.CodeChar = pListView.Items[index].SubItems[4].Text;
				item.CodeDescription = pListView.Items[index].SubItems[5].Text;
			}
			serializer.SaveToFile(mapping, AllCharacterMapPathFile);
		}
	}
}
