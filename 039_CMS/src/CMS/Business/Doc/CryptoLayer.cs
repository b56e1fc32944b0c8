/*
 * Encrypts and decrypts files and hands out Rijndael transforms that use a 256-bit key and a
 * 256-bit block in CBC mode with PKCS7 padding. The key is derived once from a configured seed.
 * EncryptionEnabled reads configuration and calls Initialize, which builds the key and keeps it
 * scrambled with ProtectedMemory. Every other public method requires Initialized to be true. Each
 * use of the key takes _keyLock, unscrambles the key, builds a transform and scrambles the key
 * again. Encrypted files hold a random 32-byte IV followed by the padded ciphertext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Doc {
	/// <summary>
	/// This class contains all methods that operate on files in some way.
	/// </summary>
	public static class CryptoLayer {
		private const int KeySize = 256;
		/// <summary>
		/// A 256-bit block means 32-byte blocks and 32-byte IVs, which is why IvLength and
		/// BlockSizeBytes are both 32.
		/// </summary>
		private const int BlockSize = 256;
		private const CipherMode Mode = System.Security.Cryptography.CipherMode.CBC;
		private const PaddingMode Padding = System.Security.Cryptography.PaddingMode.PKCS7;
		/// <summary>
		/// Size of the read buffer used by the file copy loops in EncryptFile and DecryptFile.
		/// </summary>
		private const int FileCopyBlockSize = 65500;
		/// <summary>
		/// Protect and Unprotect flip this flag. Without it, calling either one twice in a row
		/// would scramble or unscramble the key a second time.
		/// </summary>
		private static bool _isProtected = false;
		private static readonly object _keyLock = new object();

		public const int IvLength = 32;
		public const int BlockSizeBytes = BlockSize / 8;

		/// <summary>
		/// The 32-byte derived key. It stays scrambled by ProtectedMemory except for the short
		/// spans inside _keyLock where a transform is built.
		/// </summary>
		private static byte[] _key;

		public static bool Initialized { get; private set; }

		private static bool _encryptionEnabled;
		/// <summary>
		/// Until Initialized is true, each read re-reads cms.doc.encryption.enabled. When that
		/// setting is true, the seed is read and Initialize runs, and Initialize throws if the seed
		/// is blank or shorter than 8 characters. After a successful Initialize, the cached value
		/// is returned without touching configuration.
		/// </summary>
		public static bool EncryptionEnabled {
			get {
				if (!Initialized) {
					_encryptionEnabled = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.doc.encryption.enabled", false);
					if (_encryptionEnabled) {
						string seed = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.doc.encryption.seed", string.Empty);
						Initialize(seed);
					}
				}
				return _encryptionEnabled;
			}
		}

		/// <summary>
		/// Writes destination as the 32-byte IV followed by the encrypted content of source,
		/// creating or overwriting it. For example, a 100-byte source pads to 128 bytes of
		/// ciphertext, so destination is 160 bytes. A 64-byte source gains a whole extra padding
		/// block and becomes 32 + 96 = 128 bytes.
		/// </summary>
		public static void EncryptFile( string source, string destination ) {
			if (!Initialized) {
				throw new InvalidOperationException("Crypto layer is not initialized.");
			}

			try {
				using( RijndaelManaged RM = new RijndaelManaged() ) {
					RM.KeySize      = KeySize;
					RM.BlockSize    = BlockSize;
					RM.Mode         = Mode;
					RM.Padding      = Padding;

					using( FileStream outputStream = new FileStream(destination, FileMode.Create) ) {
						byte[] IV = GetIV();

						// write IV to file
						outputStream.Write(IV, 0, 32);

						// get Rijndael encryption object, open OutputStream for writing (into FileStream)
						ICryptoTransform transform;
						// The key is unscrambled only while the transform is built. The lock keeps
						// another thread from re-scrambling it in the middle of this call.
						lock( _keyLock ) {
							Unprotect();
							transform = RM.CreateEncryptor(_key, IV);
							Protect();
						}
						using( ICryptoTransform encryptor = transform ) {
							IV = null;
							using( CryptoStream outputCryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write) ) {
								int numRead = FileCopyBlockSize;
								byte[] data = new byte[numRead];
								int total = 0;

								// write encrypted file
								using( FileStream inputStream = new FileStream(source, FileMode.Open) ) {
									// Read returns 0 at end of file, which ends the loop; the last
									// zero-length Write adds nothing.
									do {
										total = inputStream.Read(data, 0, numRead);
										outputCryptoStream.Write(data, 0, total);
									}
									while( total > 0 );
									inputStream.Close();
								}

								// Emits the final padded block. Without this call the tail of the
								// data would never reach the file.
								outputCryptoStream.FlushFinalBlock();
								outputCryptoStream.Close();
							}
						}
						outputStream.Close();
					}
				}
			}
			catch( Exception e ) {
				throw e;
			}
			finally {
				// Re-scrambles the key even if an exception was thrown between Unprotect and
				// Protect.
				lock( _keyLock ) {
					Protect();
				}
			}
		}

		/// <summary>
		/// Reverses EncryptFile: the first 32 bytes of source are taken as the IV, and the rest is
		/// decrypted into destination, which is created or overwritten.
		/// </summary>
		public static void DecryptFile( string source, string destination ) {
			if (!Initialized) {
				throw new InvalidOperationException("Crypto layer is not initialized.");
			}
			
			try {
				// open byte streams (not CryptoStreams) so we can read IV
				using( RijndaelManaged RM = new RijndaelManaged() ) {
					RM.KeySize      = KeySize;
					RM.BlockSize    = BlockSize;
					RM.Mode         = Mode;
					RM.Padding      = Padding;

					using( FileStream inputStream = new FileStream(source, FileMode.Open) ) {
						using( FileStream outputStream = new FileStream(destination, FileMode.Create) ) {
							// read IV - 32 bytes at beginning of encrypted file
							byte[] IV = new byte[32];
							// The IV must be the one used at encryption time, so this relies on
							// the file starting with the IV that EncryptFile writes.
							inputStream.Read(IV, 0, 32);

							// get Rijndael decryption object, open OutputStream for writing (into FileStream)
							ICryptoTransform transform;
							lock( _keyLock ) {
								Unprotect();
								transform = RM.CreateDecryptor(_key, IV);
								Protect();
							}
							using( ICryptoTransform decryptor = transform ) {
								IV = null;
								int numRead = FileCopyBlockSize;
								byte[] data = new byte[numRead];
								int total = 0;

								using( CryptoStream outputCryptoStream = new CryptoStream(outputStream, decryptor, CryptoStreamMode.Write) ) {
									do {
										total = inputStream.Read(data, 0, numRead);
										outputCryptoStream.Write(data, 0, total);
									}
									while( total > 0 );

									// Strips the PKCS7 padding. A wrong key or a damaged file
									// usually fails here with a CryptographicException.
									outputCryptoStream.FlushFinalBlock();
									outputCryptoStream.Close();
								}
								outputStream.Close();
							}
						}
						inputStream.Close();
					}
				}
			}
			catch( Exception e ) {
				throw e;
			}
			finally {
				lock( _keyLock ) {
					Protect();
				}
			}
		}

		/// <summary>
		/// Builds an encryptor for the caller. The caller must pass a 32-byte IV (for example from
		/// GetIV), keep that IV for later decryption, and dispose the returned transform.
		/// </summary>
		public static ICryptoTransform GetEncryptor( byte[] IV ) {
			if (!Initialized) {
				throw new InvalidOperationException("Crypto layer is not initialized.");
			}
			using( RijndaelManaged RM = new RijndaelManaged() ) {
				RM.KeySize      = KeySize;
				RM.BlockSize    = BlockSize;
				RM.Mode         = Mode;
				RM.Padding      = Padding;

				ICryptoTransform encryptor;
				lock( _keyLock ) {
					Unprotect();
					encryptor = RM.CreateEncryptor(_key, IV);
					Protect();
				}

				return encryptor;
			}
		}

		/// <summary>
		/// Counterpart of GetEncryptor; the IV passed in must be the one that was used when
		/// encrypting.
		/// </summary>
		public static ICryptoTransform GetDecryptor( byte[] IV ) {
			if (!Initialized) {
				throw new InvalidOperationException("Crypto layer is not initialized.");
			}
			using( RijndaelManaged RM = new RijndaelManaged() ) {
				RM.KeySize      = KeySize;
				RM.BlockSize    = BlockSize;
				RM.Mode         = Mode;
				RM.Padding      = Padding;

				ICryptoTransform decryptor;
				lock( _keyLock ) {
					Unprotect();
					decryptor = RM.CreateDecryptor(_key, IV);
					Protect();
				}

				return decryptor;
			}
		}

		/// <summary>
		/// Derives the key only once. Later calls return immediately whatever seed they pass, so
		/// the first seed wins.
		/// </summary>
		public static void Initialize( string seed ) {
			if (Initialized) {
				// no-op
				return;
			}

			// bad encryption seed
			if ( string.IsNullOrWhiteSpace(seed) ) {
				throw new KeyNotFoundException("No encryption seed specified.");
			}
			// seed string should be at least 8 characters long
			if (seed.Length < 8) {
				throw new InvalidOperationException("Encryption seed must be at least 8 characters.");
			}

			// derive key from seed string
			Random gen = new Random(1234567890);  // must have same state each time, for portability of keys
			byte[] bkey = Encoding.UTF8.GetBytes(seed);
			int t;
			// Shuffles the UTF-8 bytes of the seed by swapping each position i with a
			// pseudo-random position in [0, length). For example, an 8-character ASCII seed gives
			// 8 bytes that are reordered, and that array becomes the salt.
			for( int i = 0; i < bkey.Length; i++ ) {
				t = gen.Next(0, bkey.Length);
				byte temp = bkey[t];
				bkey[t] = bkey[i];
				bkey[i] = temp;
			}

			// PBKDF2 over the seed, salted with the shuffled bytes. Rfc2898DeriveBytes rejects
			// salts shorter than 8 bytes, which the 8-character minimum covers for ASCII seeds.
			Rfc2898DeriveBytes rk = new Rfc2898DeriveBytes( seed, bkey );
			// 32 bytes is both the 256-bit key size and a multiple of 16, the length unit
			// ProtectedMemory works in.
			_key = rk.GetBytes( BlockSize/8 );
			// Initialized is set only after the key is scrambled, so a failure above leaves the
			// class uninitialized.
			Protect();
			Initialized = true;
		}

		/// <summary>
		/// Returns 32 cryptographically random bytes, the IV size for the 256-bit block.
		/// </summary>
		public static byte[] GetIV() {
			byte[] b = new byte[BlockSize/8];
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			rng.GetBytes( b );
			return b;
		}

		/// <summary>
		/// Edits the encryption key in memory so it cannot be read if memory is read.
		/// </summary>
		private static void Protect() {
			if (!_isProtected) {
				ProtectedMemory.Protect(_key, MemoryProtectionScope.SameProcess);
				_isProtected = true;
			}
		}

		/// <summary>
		/// Undoes an edit made by Protect so the key can be read again.
		/// </summary>
		private static void Unprotect() {
			if (_isProtected) {
				ProtectedMemory.Unprotect(_key, MemoryProtectionScope.SameProcess);
				_isProtected = false;
			}
		}
	}
}
