using System.Threading;

namespace CMS.Ui.Diary.Sync
{
	/// <summary>
	/// Lazily creates one shared DiarySynchState for the process.
	/// </summary>
	public static class DiarySynchStateFactory
	{
		private static DiarySynchState _instance = null;

		public static DiarySynchState GetSynchState()
		{
			if (_instance == null)
			{
				_instance = new DiarySynchState();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Protects singleton in multithreading context.
	/// </summary>
	public class DiarySynchState
	{
		/// <summary>
		/// Guards the running flag so readers and writers on different threads see a consistent
		/// value.
		/// </summary>
		private ReaderWriterLock _locker = null;
    private bool _running = false;

		public DiarySynchState()
		{
			_locker = new ReaderWriterLock();
		}

		/// <summary>
		///Property to be used for protection from multiple threads trying to access 
		///the running flag at a time.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				try
				{
					// The timeout is 360000 ms, which is six minutes. If it expires the call
					// throws, and the finally block then releases only a lock that is actually
					// held.
					_locker.AcquireReaderLock(360000);
					return _running;
				}
				finally
				{
					if (_locker.IsReaderLockHeld)
					{
						_locker.ReleaseReaderLock();
					}
				}
			}
			
      set
			{
				try
				{
					_locker.AcquireWriterLock(360000);
					_running = value;
				}
				finally
				{
					if (_locker.IsWriterLockHeld)
					{
						_locker.ReleaseWriterLock();
					}
				}
			}
		}

	}
}
