using System;
using System.IO;
using System.Runtime.InteropServices;

namespace CMS.Ui.Dictation.PInvoke
{
	public class Wave
	{
		/// <summary>
		/// All ones (-1) selects the default wave device.
		/// </summary>
		public const uint WAVE_MAPPER = unchecked((uint)(-1));
		public const uint CALLBACK_WINDOW = 0x00010000;
		private const int WAVERR_BASE = 32; 
		private const int MMSYSERR_BASE = 0;

		public const uint WAVE_INVALIDFORMAT = 0x00000000;       /* invalid format */ 
		/// <summary>
		/// These are single-bit flags, combined in a device's supported-formats mask.
		/// </summary>
		public const uint WAVE_FORMAT_1M08   = 0x00000001;       /* 11.025 kHz, Mono,   8-bit  */ 
		public const uint WAVE_FORMAT_1S08   = 0x00000002;       /* 11.025 kHz, Stereo, 8-bit  */ 
		public const uint WAVE_FORMAT_1M16   = 0x00000004;       /* 11.025 kHz, Mono,   16-bit */ 
		public const uint WAVE_FORMAT_1S16   = 0x00000008;       /* 11.025 kHz, Stereo, 16-bit */ 
		public const uint WAVE_FORMAT_2M08   = 0x00000010;       /* 22.05  kHz, Mono,   8-bit  */ 
		public const uint WAVE_FORMAT_2S08   = 0x00000020;       /* 22.05  kHz, Stereo, 8-bit  */ 
		public const uint WAVE_FORMAT_2M16   = 0x00000040;       /* 22.05  kHz, Mono,   16-bit */ 
		public const uint WAVE_FORMAT_2S16   = 0x00000080;       /* 22.05  kHz, Stereo, 16-bit */ 
		public const uint WAVE_FORMAT_4M08   = 0x00000100;       /* 44.1   kHz, Mono,   8-bit  */ 
		public const uint WAVE_FORMAT_4S08   = 0x00000200;       /* 44.1   kHz, Stereo, 8-bit  */ 
		public const uint WAVE_FORMAT_4M16   = 0x00000400;       /* 44.1   kHz, Mono,   16-bit */ 
		public const uint WAVE_FORMAT_4S16   = 0x00000800;       /* 44.1   kHz, Stereo, 16-bit */ 


		public class WAVEFORMATEX
		{
			/// <summary>
			/// Offset 20 follows the RIFF header and the "fmt " chunk header. The fields then sit
			/// at 20, 22, 24, 28, 32 and 34, and data starts at 34+2+2+4+4 = 46: cbSize, the "data"
			/// id, then the data length.
			/// </summary>
			protected const int WF_OFFSET_FORMATTAG      = 20;
			protected const int WF_OFFSET_CHANNELS       = WF_OFFSET_FORMATTAG + 2;
			protected const int WF_OFFSET_SAMPLESPERSEC  = WF_OFFSET_CHANNELS + 2;
			protected const int WF_OFFSET_AVGBYTESPERSEC = WF_OFFSET_SAMPLESPERSEC + 4;
			protected const int WF_OFFSET_BLOCKALIGN     = WF_OFFSET_AVGBYTESPERSEC + 4;
			protected const int WF_OFFSET_BITSPERSAMPLE  = WF_OFFSET_BLOCKALIGN + 2;
			public const   int WF_OFFSET_DATA            = WF_OFFSET_BITSPERSAMPLE + 2 + 2 + 4 + 4; // 2 sig bytes, then data len; we'll insert these

			public ushort wFormatTag        = 0;      // PCM = 1; 
			public ushort nChannels         = 0;      // Mono = 1, Stereo = 2, 4 = 4...
			public uint   nSamplesPerSec    = 0;   
			/// <summary>
			/// nAvgBytesPerSec = nSamplesPerSec * nBlockAlign, for example 44100 * 4 = 176400 for
			/// 16-bit stereo.
			/// </summary>
			public uint   nAvgBytesPerSec   = 0;
			public ushort nBlockAlign       = 0;		  // channels * (bitspersec / 8)
			public ushort wBitsPerSample    = 0;      // 8 or 16

			// cb / cbSize: Size, in bytes, of extra format information appended to the end of the WAVEFORMATEX structure. 
			//				This information can be used by non-PCM formats to store extra attributes for the wFormatTag. 
			//				If no extra information is required by the wFormatTag, this member must be set to zero. 
			//				For WAVE_FORMAT_PCM formats (and only WAVE_FORMAT_PCM formats), this member is ignored.

			public void	SeekTo(Stream fs)
			{
				// Puts the stream at the format tag. Skip puts it at the first sample byte.
				fs.Seek(WF_OFFSET_FORMATTAG, SeekOrigin.Begin);
			}
			public void	Skip(Stream fs)
			{
				fs.Seek(WF_OFFSET_DATA, SeekOrigin.Begin);
			}

			public void Read(BinaryReader rdr)
			{
				wFormatTag       = rdr.ReadUInt16(); 
				nChannels        = rdr.ReadUInt16(); 
				nSamplesPerSec   = rdr.ReadUInt32();   
				nAvgBytesPerSec  = rdr.ReadUInt32();
				nBlockAlign      = rdr.ReadUInt16();		  // channels * bytes / 8
				wBitsPerSample   = rdr.ReadUInt16();
				uint cbData      = rdr.ReadUInt32();
				uint dataSize	 = rdr.ReadUInt32();
			}
			public void Write(BinaryWriter wrtr)
			{
				// we know originally writer is pointing to prepared area in file...
				wrtr.Write(wFormatTag);
				wrtr.Write(nChannels); 
				wrtr.Write(nSamplesPerSec);   
				wrtr.Write(nAvgBytesPerSec);
				wrtr.Write(nBlockAlign);		  // channels * bytes / 8
				wrtr.Write(wBitsPerSample);
			}
		}

		/// <summary>
		/// lpData is native memory allocated with LocalAlloc and owned by this header. Dispose
		/// frees it.
		/// </summary>
		public class WAVEHDR : IDisposable
		{
			public const int WHDR_DONE      = 0x00000001;  /* done bit */ 
			public const int WHDR_PREPARED  = 0x00000002;  /* set if this header has been prepared */ 
			public const int WHDR_BEGINLOOP = 0x00000004;  /* loop start block */ 
			public const int WHDR_ENDLOOP   = 0x00000008;  /* loop end block */ 
			public const int WHDR_INQUEUE   = 0x00000010;  /* reserved for driver */ 
			public const int WAVE_FORMAT_PCM = 1; 

			public IntPtr lpData        = IntPtr.Zero;	// buffer
			public uint dwBufferLength  = 0;			// length of buffer
			public uint dwBytesRecorded = 0;
			public uint dwUser          = 0;
			public uint dwFlags         = 0;			// we may want to fill in WHDR_BEGINLOOP and WHDR_ENDLOOP for loops
			public uint dwLoops         = 0;			// when/if we get to loops
			public IntPtr lpNext        = IntPtr.Zero;	// reserved for driver
			public uint reserved        = 0;
			/// <summary>
			/// The buffer length is rounded up to a multiple of align, e.g. 1001 with align 4
			/// becomes 1004. Only readLength bytes are copied in. align must not be zero.
			/// </summary>
			public MMSYSERR Read(BinaryReader rdr, uint readLength, int align)
			{
				uint newLength = readLength;
				if (newLength % align != 0)
					newLength += (uint)(align - newLength % align);
				if (lpData != IntPtr.Zero && dwBufferLength < newLength)
				{
					Memory.LocalFree(lpData);
					lpData = IntPtr.Zero;
				}
				dwBufferLength = newLength;
				byte[] buffer  = new byte[readLength];
				rdr.Read(buffer, 0, buffer.Length);
				if (lpData == IntPtr.Zero)
					lpData = Memory.LocalAlloc(0, newLength);
				if (lpData == IntPtr.Zero)
					return MMSYSERR.NOMEM;// internal error handling - for now we just check for older version of this header and error if not sufficient memory
				Marshal.Copy(buffer, 0, lpData, buffer.Length);
				return MMSYSERR.NOERROR;
			}

			public MMSYSERR Write(BinaryWriter wrtr)
			{
				// Writes dwBytesRecorded bytes, not dwBufferLength.
				if (lpData == IntPtr.Zero)
					return MMSYSERR.NOMEM;// internal error handling - for now we just check for older version of this header and error if not sufficient memory
				byte[] buffer = new byte[dwBytesRecorded];
				Marshal.Copy(lpData, buffer, 0, buffer.Length);
				wrtr.Write(buffer);
				return MMSYSERR.NOERROR;
			}

			public MMSYSERR Init(uint bufferLength, bool init)
			{
				// A buffer is reallocated only when it is too small. A larger one is kept, but
				// dwBufferLength still becomes the requested size.
				if (lpData != IntPtr.Zero && dwBufferLength < bufferLength)
				{
					Memory.LocalFree(lpData);
					lpData = IntPtr.Zero;
				}
				if (lpData == IntPtr.Zero)
					lpData = Memory.LocalAlloc(0, bufferLength);
				dwBufferLength = bufferLength;
				if (lpData == IntPtr.Zero)
					return MMSYSERR.NOMEM;// internal error handling - for now we just check for older version of this header and error if not sufficient memory
				// When init is true, only the first bufferLength bytes are zeroed.
				if (init)
				{
					for(int i = 0; i < bufferLength; i++)
					{
						Marshal.WriteByte(lpData, i, 0); 
					}
				}
				return MMSYSERR.NOERROR;
			}
			#region IDisposable Members

			public void Dispose()
			{
				if (lpData != IntPtr.Zero)
					Memory.LocalFree(lpData);
			}

			#endregion
		}

		/// <summary>
		/// The values run from 0 in fixed order to match the system codes, e.g. NOMEM = 7, so
		/// entries must not be reordered.
		/// </summary>
		public enum MMSYSERR:int
		{
			NOERROR = 0,
			ERROR,
			BADDEVICEID,
			NOTENABLED,
			ALLOCATED,
			INVALHANDLE,
			NODRIVER,
			NOMEM,
			NOTSUPPORTED,
			BADERRNUM,
			INVALFLAG,
			INVALPARAM,
			HANDLEBUSY,
			INVALIDALIAS,		
			BADDB,
			KEYNOTFOUND,
			READERROR,
			WRITEERROR,
			DELETEERROR,
			VALNOTFOUND,
			NODRIVERCB,
			LASTERROR   = NODRIVERCB, /* last error in range */
		};

		enum WAVERR:int
		{
			NONE = 0,
			/// <summary>
			/// Wave errors start at 32: BADFORMAT 32, STILLPLAYING 33, UNPREPARED 34, SYNC 35.
			/// </summary>
			BADFORMAT = MMSYSERR_BASE + WAVERR_BASE,/* unsupported wave format */
			STILLPLAYING,					/* still something playing */
			UNPREPARED,						/* header not prepared */
			SYNC,							/* device is synchronous */
			LASTERROR = SYNC,				/* last error in range */
		};
	}
}
