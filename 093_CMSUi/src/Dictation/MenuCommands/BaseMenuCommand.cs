using CMS.Business.Dictation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.Util;
using CMS.Config;
using System.Text;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// BaseMenuCommand for Dictation
	/// </summary>
	public abstract class BaseMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Base Menu Dictation treelist view
		/// </summary>
		protected DictationTreeListView innerTreeView = null;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public BaseMenuCommand(DictationTreeListView innerTreeView)
		{
			this.innerTreeView = innerTreeView;
		}

		/// <summary>
		/// Makes a local filename for a dictation
		/// </summary>
		/// <param name="dictationInfo">The dictation</param>
		/// <returns></returns>
		public static string MakeLocalDictationFilename(DictationInfo dictationInfo)
		{
			// The local copy lives at {cms.workarea.root}\Dictations\{ID}\{mp3 file name}, so each
			// dictation gets its own folder.
			StringBuilder sb = new StringBuilder();
			sb.Append(CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
			sb.Append("\\Dictations\\");
			sb.Append(dictationInfo.ID);
			sb.Append("\\");
			sb.Append(BusinessAdapter.Instance.Dictation.GetDictationMp3DocumentFilename(dictationInfo));
			return sb.ToString();
		}

		/// <summary>
		/// Makes a local directory name
		/// </summary>
		/// <param name="dictationInfo"></param>
		/// <returns></returns>
		public static string MakeLocalDictationDirectoryName(DictationInfo dictationInfo)
		{
			// Has to match the folder part of MakeLocalDictationFilename, because deleting this
			// directory is how local copies are removed.
			StringBuilder sb = new StringBuilder();
			sb.Append(CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
			sb.Append("\\Dictations\\");
			sb.Append(dictationInfo.ID);
			return sb.ToString();
		}
	}
}
