using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace App.Holders
{
	internal static class CryptoHelpers
	{
		private static Func<int, bool> evenIndexFilter;

		public static string[] KeyTable
		{
			// A new array is built on every read, so each ResolveKeyBytes call rebuilds the table,
			// and callers may change the returned array freely.
			get
			{
				string[] table = new string[ResourceReader.ReadInt32(47892)];
				table[ResourceReader.ReadInt32(47896)] = StringTable.ReadString(41440);
				table[ResourceReader.ReadInt32(47900)] = StringTable.ReadString(41543);
				table[ResourceReader.ReadInt32(47904)] = StringTable.ReadString(41646);
				table[ResourceReader.ReadInt32(47908)] = StringTable.ReadString(41773);
				table[ResourceReader.ReadInt32(47912)] = StringTable.ReadString(41896);
				table[ResourceReader.ReadInt32(47916)] = StringTable.ReadString(42009);
				table[ResourceReader.ReadInt32(47920)] = StringTable.ReadString(42122);
				table[ResourceReader.ReadInt32(47924)] = StringTable.ReadString(42237);
				table[ResourceReader.ReadInt32(47928)] = StringTable.ReadString(42352);
				return table;
			}
		}

		public static ushort SwapBytes(this ushort number)
		{
			// After promotion the masked values are ints. Bits shifted above 16 are dropped by the
			// final cast to ushort.
			return (ushort)(((number & ResourceReader.ReadInt32(47932)) << ResourceReader.ReadInt32(47936)) | (int)((uint)(number & ResourceReader.ReadInt32(47940)) >> ResourceReader.ReadInt32(47944)));
		}

		public static uint SwapBytes(this uint number)
		{
			return ((number & (uint)ResourceReader.ReadInt32(47948)) << ResourceReader.ReadInt32(47952)) | ((number & (uint)ResourceReader.ReadInt32(47956)) << ResourceReader.ReadInt32(47960)) | ((number & (uint)ResourceReader.ReadInt32(47964)) >> ResourceReader.ReadInt32(47968)) | ((number & (uint)ResourceReader.ReadInt32(47972)) >> ResourceReader.ReadInt32(47976));
		}

		public static ulong SwapBytes(this ulong number)
		{
			// Casting a negative Int32 to ulong sign-extends, while casting through uint
			// zero-extends. The mix of casts decides which upper bits each mask keeps.
			return ((number & (ulong)ResourceReader.ReadInt64(47980)) >> ResourceReader.ReadInt32(47988)) | ((number & (ulong)ResourceReader.ReadInt64(47992)) >> ResourceReader.ReadInt32(48000)) | ((number & (ulong)ResourceReader.ReadInt64(48004)) >> ResourceReader.ReadInt32(48012)) | ((number & (ulong)ResourceReader.ReadInt64(48016)) >> ResourceReader.ReadInt32(48024)) | ((number & (uint)ResourceReader.ReadInt32(48028)) << ResourceReader.ReadInt32(48032)) | ((number & (ulong)ResourceReader.ReadInt32(48036)) << ResourceReader.ReadInt32(48040)) | ((number & (ulong)ResourceReader.ReadInt32(48044)) << ResourceReader.ReadInt32(48048)) | ((number & (ulong)ResourceReader.ReadInt32(48052)) << ResourceReader.ReadInt32(48056));
		}

		/// <summary>
		/// Lengths are compared first, so arrays of different length are decided without reading
		/// their contents. Otherwise the first differing byte ends the scan.
		/// </summary>
		public static bool AreBytesEqual(byte[] a, byte[] b)
		{
			if (a.Length != b.Length)
			{
				return ResourceReader.ReadInt32(48060) != 0;
			}
			int i = ResourceReader.ReadInt32(48064);
			while (i < a.Length)
			{
				if (a[i] != b[i])
				{
					return ResourceReader.ReadInt32(48068) != 0;
				}
				i += ResourceReader.ReadInt32(48072);
			}
			return ResourceReader.ReadInt32(48076) != 0;
		}

		public static byte[] AesDecrypt(byte[] iv, byte[] data, int count)
		{
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = new System.Security.Cryptography.AesCryptoServiceProvider();
			aesCryptoServiceProvider.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48080);
			aesCryptoServiceProvider.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48084);
			// ResolveKeyBytes returns null when no table entry has this name, and that null is
			// passed straight on.
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (iv.Length != ResourceReader.ReadInt32(48088))
			{
				// Array.Resize copies into a new array, so the caller's buffer keeps its length. A
				// short input is zero-padded and a long one truncated.
				System.Array.Resize<byte>(ref iv, ResourceReader.ReadInt32(48092));
			}
			return aesCryptoServiceProvider.CreateDecryptor(key, iv).TransformFinalBlock(data, ResourceReader.ReadInt32(48096), count);
		}

		public static byte[] AesEncrypt(byte[] iv, byte[] data, int count)
		{
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = new System.Security.Cryptography.AesCryptoServiceProvider();
			aesCryptoServiceProvider.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48100);
			aesCryptoServiceProvider.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48104);
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (iv.Length != ResourceReader.ReadInt32(48108))
			{
				System.Array.Resize<byte>(ref iv, ResourceReader.ReadInt32(48112));
			}
			return aesCryptoServiceProvider.CreateEncryptor(key, iv).TransformFinalBlock(data, ResourceReader.ReadInt32(48116), count);
		}

		public static byte[] HexStringToBytes(this string hex)
		{
			CryptoHelpers.DecodeContext context = new CryptoHelpers.DecodeContext();
			context.text = hex;
			// Text whose length is not a multiple of the divisor gets one more character, so the
			// last slice SelectByte reads is complete.
			if (context.text.Length % ResourceReader.ReadInt32(48120) != 0)
			{
				context.text = context.text.PadLeft(context.text.Length + ResourceReader.ReadInt32(48124), (char)ResourceReader.ReadInt32(48128));
			}
			System.Collections.Generic.IEnumerable<int> indices = System.Linq.Enumerable.Range(ResourceReader.ReadInt32(48132), context.text.Length);
			// The delegate is cached lazily without a lock. A race only creates an equivalent
			// delegate twice.
			if (CryptoHelpers.evenIndexFilter == null)
			{
				CryptoHelpers.evenIndexFilter = new Func<int, bool>(CryptoHelpers.IsEvenIndex);
			}
			return System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Select<int, byte>(System.Linq.Enumerable.Where<int>(indices, CryptoHelpers.evenIndexFilter), new Func<int, byte>(context.SelectByte)));
		}

		public static byte[] ResolveKeyBytes(string name)
		{
			// Each entry is split on one separator: one field is the entry name compared with name, another
			// is the hex key. The first match wins and later duplicates are never reached. A split
			// with too few parts makes the indexing throw.
			string[] table = CryptoHelpers.KeyTable;
			for (int i = ResourceReader.ReadInt32(48136); i < table.Length; i += ResourceReader.ReadInt32(48172))
			{
				string entry = table[i];
				string value = entry;
				char[] nameSeparators = new char[ResourceReader.ReadInt32(48140)];
				nameSeparators[ResourceReader.ReadInt32(48144)] = (char)ResourceReader.ReadInt32(48148);
				string entryName = value.Split(nameSeparators)[ResourceReader.ReadInt32(48152)];
				if (entryName.ToLower() == name.ToLower())
				{
					string value2 = entry;
					char[] keySeparators = new char[ResourceReader.ReadInt32(48156)];
					keySeparators[ResourceReader.ReadInt32(48160)] = (char)ResourceReader.ReadInt32(48164);
					string keyHex = value2.Split(keySeparators)[ResourceReader.ReadInt32(48168)];
					return keyHex.HexStringToBytes();
				}
			}
			return null;
		}

		/// <summary>
		/// Any exception while reading or parsing is caught here. Callers get a fresh array
		/// instead.
		/// </summary>
		private static PS3FileSystem.SecureFileInfo[] ReadFileList()
		{
			PS3FileSystem.SecureFileInfo[] result;
			try
			{
				string text = new System.Net.WebClient().DownloadString(StringTable.ReadString(42500));
				if (text == null || text.Length < ResourceReader.ReadInt32(48176))
				{
					result = new PS3FileSystem.SecureFileInfo[ResourceReader.ReadInt32(48180)];
				}
				else
				{
					result = CryptoHelpers.ParseFileList(text);
				}
			}
			catch
			{
				result = new PS3FileSystem.SecureFileInfo[ResourceReader.ReadInt32(48184)];
			}
			return result;
		}

		public static PS3FileSystem.SecureFileInfo[] ParseFileList(string content)
		{
			System.Collections.Generic.List<PS3FileSystem.SecureFileInfo> list = new System.Collections.Generic.List<PS3FileSystem.SecureFileInfo>();
			System.IO.StringReader stringReader = new System.IO.StringReader(content);
			try
			{
				string line;
				// Phase one skips lines until one matches the header text. The matching line
				// itself is consumed.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48188))
				{
					if ((line = stringReader.ReadLine()).Contains(StringTable.ReadString(42583)))
					{
						break;
					}
					System.Windows.Forms.Application.DoEvents();
				}
				// Phase two takes the run of lines starting with the prefix. These entries carry
				// only the name, with the prefix removed, and empty other fields.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48196) && (line = stringReader.ReadLine()).StartsWith(StringTable.ReadString(42634)))
				{
					list.Add(new PS3FileSystem.SecureFileInfo(line.Replace(StringTable.ReadString(42634), ""), "", "", "", ResourceReader.ReadInt32(48192) != 0));
				}
				// In phase three, each prefixed name line must be followed by a line matching a
				// second prefix, then two lines whose split fields give the remaining values, then
				// one line that is dropped. If the second check fails, that line is already
				// consumed and the entry is skipped.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48244))
				{
					if (stringReader.Peek() > ResourceReader.ReadInt32(48240) && (line = stringReader.ReadLine()).StartsWith(StringTable.ReadString(42634)))
					{
						string name = line.Replace(StringTable.ReadString(42634), "");
						string id = "";
						string discHashKey = "";
						string secureFileId = "";
						if ((line = stringReader.ReadLine()).StartsWith(StringTable.ReadString(8765)))
						{
							id = line;
							string discHashKeyLine = stringReader.ReadLine();
							char[] discHashKeySeparators = new char[ResourceReader.ReadInt32(48200)];
							discHashKeySeparators[ResourceReader.ReadInt32(48204)] = (char)ResourceReader.ReadInt32(48208);
							discHashKey = discHashKeyLine.Split(discHashKeySeparators)[ResourceReader.ReadInt32(48212)];
							string secureFileIdLine = stringReader.ReadLine();
							char[] secureFileIdSeparators = new char[ResourceReader.ReadInt32(48216)];
							secureFileIdSeparators[ResourceReader.ReadInt32(48220)] = (char)ResourceReader.ReadInt32(48224);
							secureFileId = secureFileIdLine.Split(secureFileIdSeparators)[ResourceReader.ReadInt32(48228)];
							stringReader.ReadLine();
							// The flag takes a fixed value when secureFileId is null or empty.
							// Otherwise it is true only when secureFileId has the expected length.
							list.Add(new PS3FileSystem.SecureFileInfo(name, id, secureFileId, discHashKey, (string.IsNullOrEmpty(secureFileId) ? ResourceReader.ReadInt32(48236) : (secureFileId.Length == ResourceReader.ReadInt32(48232) ? 1 : 0)) != 0));
						}
					}
				}
				stringReader.Close();
			}
			finally
			{
				// The reader is disposed even when parsing throws, for example when a split line
				// has too few fields.
				if (stringReader != null)
				{
					stringReader.Dispose();
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The caller is blocked until the thread reaches the polled state, so the thread gives the
		/// caller no concurrency. loader.files keeps the preset array unless CaptureFiles has
		/// assigned it.
		/// </summary>
		public static PS3FileSystem.SecureFileInfo[] LoadFileListOnThread()
		{
			CryptoHelpers.FileListLoader loader = new CryptoHelpers.FileListLoader();
			loader.files = new PS3FileSystem.SecureFileInfo[ResourceReader.ReadInt32(48248)];
			ThreadStart start = new ThreadStart(loader.CaptureFiles);
			System.Threading.Thread thread = new System.Threading.Thread(start);
			thread.Start();
			while ((int)thread.ThreadState != ResourceReader.ReadInt32(48252))
			{
				System.Windows.Forms.Application.DoEvents();
			}
			return loader.files;
		}

		/// <summary>
		/// This returns a hash keyed with key over count bytes of data starting at offset. Nothing is
		/// copied.
		/// </summary>
		public static byte[] ComputeHmac(byte[] key, byte[] data, int offset, int count)
		{
			return new System.Security.Cryptography.HMACSHA1(key).ComputeHash(data, offset, count);
		}

		/// <summary>
		/// This opens the file at path and returns a hash of its contents keyed with key. Nothing is
		/// written. The stream is disposed even when hashing throws.
		/// </summary>
		public static byte[] ComputeHmac(string path, byte[] key)
		{
			byte[] result;
			System.IO.FileStream fileStream = new System.IO.FileStream(path, (System.IO.FileMode)ResourceReader.ReadInt32(48256));
			try
			{
				result = new System.Security.Cryptography.HMACSHA1(key).ComputeHash(fileStream);
				fileStream.Close();
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
				}
			}
			return result;
		}

		public static byte[] ComputeHmac(System.IO.Stream stream, byte[] key)
		{
			return new System.Security.Cryptography.HMACSHA1(key).ComputeHash(stream);
		}

		public static byte[] AesEncryptCounterMode(byte[] key, byte[] data, int length)
		{
			// Array.Resize gives a new array, truncated or zero-padded to the fixed length. The
			// caller's array is untouched because only the local parameter is reassigned.
			System.Array.Resize<byte>(ref key, ResourceReader.ReadInt32(48260));
			System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
			aes.Key = key;
			aes.BlockSize = ResourceReader.ReadInt32(48264);
			aes.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48268);
			aes.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48272);
			System.Security.Cryptography.Aes aes2 = System.Security.Cryptography.Aes.Create();
			aes2.Key = key;
			aes.BlockSize = ResourceReader.ReadInt32(48276);
			aes2.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48280);
			aes2.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48284);
			// Only whole blocks are processed. If length is not a multiple of the divisor, the trailing
			// bytes of the result stay zero.
			int blockCount = length / ResourceReader.ReadInt32(48288);
			byte[] result = new byte[length];
			for (int i = ResourceReader.ReadInt32(48292); i < blockCount; i += ResourceReader.ReadInt32(48360))
			{
				byte[] block = new byte[ResourceReader.ReadInt32(48296)];
				System.Array.Copy(data, i * ResourceReader.ReadInt32(48300), block, ResourceReader.ReadInt32(48304), ResourceReader.ReadInt32(48308));
				byte[] tweak = new byte[ResourceReader.ReadInt32(48312)];
				// The block index goes through SwapBytes before conversion, so its byte order
				// inside the tweak is set by SwapBytes, not by the host. Changing either step
				// changes every output block.
				System.Array.Copy(System.BitConverter.GetBytes(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48316), tweak, ResourceReader.ReadInt32(48320), ResourceReader.ReadInt32(48324));
				tweak = aes.CreateEncryptor().TransformFinalBlock(tweak, ResourceReader.ReadInt32(48328), tweak.Length);
				// Here the data block goes through the aes2 transform first and is XORed with the
				// encrypted index afterwards. AesEncryptCounterModeAlternate does the XOR first,
				// and swapping that order gives different output.
				block = aes2.CreateDecryptor().TransformFinalBlock(block, ResourceReader.ReadInt32(48332), block.Length);
				for (int j = ResourceReader.ReadInt32(48336); j < ResourceReader.ReadInt32(48344); j += ResourceReader.ReadInt32(48340))
				{
					block[j] ^= tweak[j];
				}
				System.Array.Copy(block, ResourceReader.ReadInt32(48348), result, i * ResourceReader.ReadInt32(48352), ResourceReader.ReadInt32(48356));
			}
			return result;
		}

		public static byte[] AesEncryptCounterModeAlternate(byte[] key, byte[] data, int length)
		{
			System.Array.Resize<byte>(ref key, ResourceReader.ReadInt32(48364));
			System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
			aes.Key = key;
			aes.BlockSize = ResourceReader.ReadInt32(48368);
			aes.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48372);
			aes.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48376);
			System.Security.Cryptography.Aes aes2 = System.Security.Cryptography.Aes.Create();
			aes2.Key = key;
			aes.BlockSize = ResourceReader.ReadInt32(48380);
			aes2.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48384);
			aes2.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48388);
			int blockCount = length / ResourceReader.ReadInt32(48392);
			byte[] result = new byte[length];
			for (int i = ResourceReader.ReadInt32(48396); i < blockCount; i += ResourceReader.ReadInt32(48464))
			{
				byte[] block = new byte[ResourceReader.ReadInt32(48400)];
				System.Array.Copy(data, i * ResourceReader.ReadInt32(48404), block, ResourceReader.ReadInt32(48408), ResourceReader.ReadInt32(48412));
				byte[] tweak = new byte[ResourceReader.ReadInt32(48416)];
				System.Array.Copy(System.BitConverter.GetBytes(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48420), tweak, ResourceReader.ReadInt32(48424), ResourceReader.ReadInt32(48428));
				tweak = aes.CreateEncryptor().TransformFinalBlock(tweak, ResourceReader.ReadInt32(48432), tweak.Length);
				for (int j = ResourceReader.ReadInt32(48436); j < ResourceReader.ReadInt32(48444); j += ResourceReader.ReadInt32(48440))
				{
					block[j] ^= tweak[j];
				}
				// The XOR with the encrypted index comes before the aes2 transform, the reverse of
				// AesEncryptCounterMode.
				block = aes2.CreateEncryptor().TransformFinalBlock(block, ResourceReader.ReadInt32(48448), block.Length);
				System.Array.Copy(block, ResourceReader.ReadInt32(48452), result, i * ResourceReader.ReadInt32(48456), ResourceReader.ReadInt32(48460));
			}
			return result;
		}

		private static bool IsEvenIndex(int index)
		{
			return index % ResourceReader.ReadInt32(48468) == ResourceReader.ReadInt32(48472);
		}

		private sealed class DecodeContext
		{
			public string text;

			/// <summary>
			/// Each index kept by the filter starts one slice of the text, and that slice is parsed
			/// into one byte.
			/// </summary>
			public byte SelectByte(int index)
			{
				return System.Convert.ToByte(this.text.Substring(index, ResourceReader.ReadInt32(53644)), ResourceReader.ReadInt32(53648));
			}
		}

		private sealed class FileListLoader
		{
			public PS3FileSystem.SecureFileInfo[] files;

			public void CaptureFiles()
			{
				this.files = CryptoHelpers.ReadFileList();
			}
		}
	}
}
