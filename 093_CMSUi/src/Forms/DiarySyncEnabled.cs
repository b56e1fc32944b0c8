/*
 * Gives the UI one lazily created shared object whose Enabled property asks the diary sync
 * management session, resolved by name on every read, whether diary sync is on; no answer is
 * cached between reads.
 */
using CMS.Business.Diary;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class DiarySyncEnabled
    {
		#region Fields

		private static DiarySyncEnabled instance = null;

		#endregion

		#region Static

		public static DiarySyncEnabled Instance
        {
			get
            {
				if (instance == null)
                {
					instance = new DiarySyncEnabled();
				}

				return instance;
			}
		}

		#endregion

		#region Ctor

		private DiarySyncEnabled()
        {
        }

		#endregion

		#region Properties

		public bool Enabled
		{
			get
			{
				IDiarySyncMgmtSession diarySyncMgmtSession = SessionResolver.Resolve<IDiarySyncMgmtSession>("DiarySyncMgmtSession");

				return diarySyncMgmtSession.Enabled;
			}
		}

		#endregion
	}
}
