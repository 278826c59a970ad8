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
				string[] a = new string[ResourceReader.ReadInt32(47892)];
				a[ResourceReader.ReadInt32(47896)] = StringTable.ReadString(41440);
				a[ResourceReader.ReadInt32(47900)] = StringTable.ReadString(41543);
				a[ResourceReader.ReadInt32(47904)] = StringTable.ReadString(41646);
				a[ResourceReader.ReadInt32(47908)] = StringTable.ReadString(41773);
				a[ResourceReader.ReadInt32(47912)] = StringTable.ReadString(41896);
				a[ResourceReader.ReadInt32(47916)] = StringTable.ReadString(42009);
				a[ResourceReader.ReadInt32(47920)] = StringTable.ReadString(42122);
				a[ResourceReader.ReadInt32(47924)] = StringTable.ReadString(42237);
				a[ResourceReader.ReadInt32(47928)] = StringTable.ReadString(42352);
				return a;
			}
		}

		public static ushort SwapBytes(this ushort a)
		{
			// After promotion the masked values are ints. Bits shifted above 16 are dropped by the
			// final cast to ushort.
			return (ushort)(((a & ResourceReader.ReadInt32(47932)) << ResourceReader.ReadInt32(47936)) | (int)((uint)(a & ResourceReader.ReadInt32(47940)) >> ResourceReader.ReadInt32(47944)));
		}

		public static uint SwapBytes(this uint a)
		{
			return ((a & (uint)ResourceReader.ReadInt32(47948)) << ResourceReader.ReadInt32(47952)) | ((a & (uint)ResourceReader.ReadInt32(47956)) << ResourceReader.ReadInt32(47960)) | ((a & (uint)ResourceReader.ReadInt32(47964)) >> ResourceReader.ReadInt32(47968)) | ((a & (uint)ResourceReader.ReadInt32(47972)) >> ResourceReader.ReadInt32(47976));
		}

		public static ulong SwapBytes(this ulong a)
		{
			// Casting a negative Int32 to ulong sign-extends, while casting through uint
			// zero-extends. The mix of casts decides which upper bits each mask keeps.
			return ((a & (ulong)ResourceReader.ReadInt64(47980)) >> ResourceReader.ReadInt32(47988)) | ((a & (ulong)ResourceReader.ReadInt64(47992)) >> ResourceReader.ReadInt32(48000)) | ((a & (ulong)ResourceReader.ReadInt64(48004)) >> ResourceReader.ReadInt32(48012)) | ((a & (ulong)ResourceReader.ReadInt64(48016)) >> ResourceReader.ReadInt32(48024)) | ((a & (uint)ResourceReader.ReadInt32(48028)) << ResourceReader.ReadInt32(48032)) | ((a & (ulong)ResourceReader.ReadInt32(48036)) << ResourceReader.ReadInt32(48040)) | ((a & (ulong)ResourceReader.ReadInt32(48044)) << ResourceReader.ReadInt32(48048)) | ((a & (ulong)ResourceReader.ReadInt32(48052)) << ResourceReader.ReadInt32(48056));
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

		public static byte[] AesDecrypt(byte[] a, byte[] b, int c)
		{
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = new System.Security.Cryptography.AesCryptoServiceProvider();
			aesCryptoServiceProvider.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48080);
			aesCryptoServiceProvider.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48084);
			// ResolveKeyBytes returns null when no table entry has this name, and that null is
			// passed straight on.
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (a.Length != ResourceReader.ReadInt32(48088))
			{
				// Array.Resize copies into a new array, so the caller's buffer keeps its length. A
				// short input is zero-padded and a long one truncated.
				System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48092));
			}
			return aesCryptoServiceProvider.CreateDecryptor(key, a).TransformFinalBlock(b, ResourceReader.ReadInt32(48096), c);
		}

		public static byte[] AesDecryptAlternate(byte[] a, byte[] b, int c)
		{
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = new System.Security.Cryptography.AesCryptoServiceProvider();
			aesCryptoServiceProvider.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48100);
			aesCryptoServiceProvider.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48104);
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (a.Length != ResourceReader.ReadInt32(48108))
			{
				System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48112));
			}
			return aesCryptoServiceProvider.CreateEncryptor(key, a).TransformFinalBlock(b, ResourceReader.ReadInt32(48116), c);
		}

		public static byte[] HexStringToBytes(this string a)
		{
			CryptoHelpers.DecodeContext context = new CryptoHelpers.DecodeContext();
			context.text = a;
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

		public static byte[] ResolveKeyBytes(string a)
		{
			// Each entry is split on one separator: one field is the name compared with a, another
			// is the hex key. The first match wins and later duplicates are never reached. A split
			// with too few parts makes the indexing throw.
			string[] array = CryptoHelpers.KeyTable;
			for (int i = ResourceReader.ReadInt32(48136); i < array.Length; i += ResourceReader.ReadInt32(48172))
			{
				string text = array[i];
				string value = text;
				char[] separators = new char[ResourceReader.ReadInt32(48140)];
				separators[ResourceReader.ReadInt32(48144)] = (char)ResourceReader.ReadInt32(48148);
				string text2 = value.Split(separators)[ResourceReader.ReadInt32(48152)];
				if (text2.ToLower() == a.ToLower())
				{
					string value2 = text;
					char[] separators2 = new char[ResourceReader.ReadInt32(48156)];
					separators2[ResourceReader.ReadInt32(48160)] = (char)ResourceReader.ReadInt32(48164);
					string text3 = value2.Split(separators2)[ResourceReader.ReadInt32(48168)];
					return text3.HexStringToBytes();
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

		public static PS3FileSystem.SecureFileInfo[] ParseFileList(string a)
		{
			System.Collections.Generic.List<PS3FileSystem.SecureFileInfo> list = new System.Collections.Generic.List<PS3FileSystem.SecureFileInfo>();
			System.IO.StringReader stringReader = new System.IO.StringReader(a);
			try
			{
				string text;
				// Phase one skips lines until one matches the header text. The matching line
				// itself is consumed.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48188))
				{
					if ((text = stringReader.ReadLine()).Contains(StringTable.ReadString(42583)))
					{
						break;
					}
					System.Windows.Forms.Application.DoEvents();
				}
				// Phase two takes the run of lines starting with the prefix. These entries carry
				// only the name, with the prefix removed, and empty other fields.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48196) && (text = stringReader.ReadLine()).StartsWith(StringTable.ReadString(42634)))
				{
					list.Add(new PS3FileSystem.SecureFileInfo(text.Replace(StringTable.ReadString(42634), ""), "", "", "", ResourceReader.ReadInt32(48192) != 0));
				}
				// In phase three, each prefixed name line must be followed by a line matching a
				// second prefix, then two lines whose split fields give the remaining values, then
				// one line that is dropped. If the second check fails, that line is already
				// consumed and the entry is skipped.
				while (stringReader.Peek() > ResourceReader.ReadInt32(48244))
				{
					if (stringReader.Peek() > ResourceReader.ReadInt32(48240) && (text = stringReader.ReadLine()).StartsWith(StringTable.ReadString(42634)))
					{
						string text2 = text.Replace(StringTable.ReadString(42634), "");
						string text3 = "";
						string text4 = "";
						string text5 = "";
						if ((text = stringReader.ReadLine()).StartsWith(StringTable.ReadString(8765)))
						{
							text3 = text;
							string line4 = stringReader.ReadLine();
							char[] separators4 = new char[ResourceReader.ReadInt32(48200)];
							separators4[ResourceReader.ReadInt32(48204)] = (char)ResourceReader.ReadInt32(48208);
							text4 = line4.Split(separators4)[ResourceReader.ReadInt32(48212)];
							string line5 = stringReader.ReadLine();
							char[] separators5 = new char[ResourceReader.ReadInt32(48216)];
							separators5[ResourceReader.ReadInt32(48220)] = (char)ResourceReader.ReadInt32(48224);
							text5 = line5.Split(separators5)[ResourceReader.ReadInt32(48228)];
							stringReader.ReadLine();
							// The flag takes a fixed value when text5 is null or empty.
							// Otherwise it is true only when text5 has the expected length.
							list.Add(new PS3FileSystem.SecureFileInfo(text2, text3, text5, text4, (string.IsNullOrEmpty(text5) ? ResourceReader.ReadInt32(48236) : (text5.Length == ResourceReader.ReadInt32(48232) ? 1 : 0)) != 0));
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
		/// This returns a hash keyed with a over e bytes of b starting at offset c. Nothing is
		/// copied.
		/// </summary>
		public static byte[] CopyRange(byte[] a, byte[] b, int c, int e)
		{
			return new System.Security.Cryptography.HMACSHA1(a).ComputeHash(b, c, e);
		}

		/// <summary>
		/// This opens the file at a and returns a hash of its contents keyed with b. Nothing is
		/// written. The stream is disposed even when hashing throws.
		/// </summary>
		public static byte[] WriteBytes(string a, byte[] b)
		{
			byte[] result;
			System.IO.FileStream fileStream = new System.IO.FileStream(a, (System.IO.FileMode)ResourceReader.ReadInt32(48256));
			try
			{
				result = new System.Security.Cryptography.HMACSHA1(b).ComputeHash(fileStream);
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

		public static byte[] WriteBytes(System.IO.Stream a, byte[] b)
		{
			return new System.Security.Cryptography.HMACSHA1(b).ComputeHash(a);
		}

		public static byte[] AesEncryptCounterMode(byte[] a, byte[] b, int c)
		{
			// Array.Resize gives a new array, truncated or zero-padded to the fixed length. The
			// caller's array is untouched because only the local parameter is reassigned.
			System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48260));
			System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
			aes.Key = a;
			aes.BlockSize = ResourceReader.ReadInt32(48264);
			aes.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48268);
			aes.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48272);
			System.Security.Cryptography.Aes aes2 = System.Security.Cryptography.Aes.Create();
			aes2.Key = a;
			aes.BlockSize = ResourceReader.ReadInt32(48276);
			aes2.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48280);
			aes2.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48284);
			// Only whole blocks are processed. If c is not a multiple of the divisor, the trailing
			// bytes of the result stay as CreateArray left them.
			int num = c / ResourceReader.ReadInt32(48288);
			byte[] array = new byte[c];
			for (int i = ResourceReader.ReadInt32(48292); i < num; i += ResourceReader.ReadInt32(48360))
			{
				byte[] key = new byte[ResourceReader.ReadInt32(48296)];
				System.Array.Copy(b, i * ResourceReader.ReadInt32(48300), key, ResourceReader.ReadInt32(48304), ResourceReader.ReadInt32(48308));
				byte[] array2 = new byte[ResourceReader.ReadInt32(48312)];
				// The block index goes through SwapBytes before conversion, so its byte order
				// inside the tweak is set by SwapBytes, not by the host. Changing either step
				// changes every output block.
				System.Array.Copy(System.BitConverter.GetBytes(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48316), array2, ResourceReader.ReadInt32(48320), ResourceReader.ReadInt32(48324));
				array2 = aes.CreateEncryptor().TransformFinalBlock(array2, ResourceReader.ReadInt32(48328), array2.Length);
				// Here the data block goes through the aes2 transform first and is XORed with the
				// encrypted index afterwards. AesEncryptCounterModeAlternate does the XOR first,
				// and swapping that order gives different output.
				key = aes2.CreateDecryptor().TransformFinalBlock(key, ResourceReader.ReadInt32(48332), key.Length);
				for (int j = ResourceReader.ReadInt32(48336); j < ResourceReader.ReadInt32(48344); j += ResourceReader.ReadInt32(48340))
				{
					key[j] ^= array2[j];
				}
				System.Array.Copy(key, ResourceReader.ReadInt32(48348), array, i * ResourceReader.ReadInt32(48352), ResourceReader.ReadInt32(48356));
			}
			return array;
		}

		public static byte[] AesEncryptCounterModeAlternate(byte[] a, byte[] b, int c)
		{
			System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48364));
			System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
			aes.Key = a;
			aes.BlockSize = ResourceReader.ReadInt32(48368);
			aes.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48372);
			aes.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48376);
			System.Security.Cryptography.Aes aes2 = System.Security.Cryptography.Aes.Create();
			aes2.Key = a;
			aes.BlockSize = ResourceReader.ReadInt32(48380);
			aes2.Mode = (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48384);
			aes2.Padding = (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48388);
			int num = c / ResourceReader.ReadInt32(48392);
			byte[] array = new byte[c];
			for (int i = ResourceReader.ReadInt32(48396); i < num; i += ResourceReader.ReadInt32(48464))
			{
				byte[] key = new byte[ResourceReader.ReadInt32(48400)];
				System.Array.Copy(b, i * ResourceReader.ReadInt32(48404), key, ResourceReader.ReadInt32(48408), ResourceReader.ReadInt32(48412));
				byte[] array2 = new byte[ResourceReader.ReadInt32(48416)];
				System.Array.Copy(System.BitConverter.GetBytes(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48420), array2, ResourceReader.ReadInt32(48424), ResourceReader.ReadInt32(48428));
				array2 = aes.CreateEncryptor().TransformFinalBlock(array2, ResourceReader.ReadInt32(48432), array2.Length);
				for (int j = ResourceReader.ReadInt32(48436); j < ResourceReader.ReadInt32(48444); j += ResourceReader.ReadInt32(48440))
				{
					key[j] ^= array2[j];
				}
				// The XOR with the encrypted index comes before the aes2 transform, the reverse of
				// AesEncryptCounterMode.
				key = aes2.CreateEncryptor().TransformFinalBlock(key, ResourceReader.ReadInt32(48448), key.Length);
				System.Array.Copy(key, ResourceReader.ReadInt32(48452), array, i * ResourceReader.ReadInt32(48456), ResourceReader.ReadInt32(48460));
			}
			return array;
		}

		private static bool IsEvenIndex(int a)
		{
			return a % ResourceReader.ReadInt32(48468) == ResourceReader.ReadInt32(48472);
		}

		private sealed class DecodeContext
		{
			public string text;

			/// <summary>
			/// Each index kept by the filter starts one slice of the text, and that slice is parsed
			/// into one byte.
			/// </summary>
			public byte SelectByte(int a)
			{
				return System.Convert.ToByte(this.text.Substring(a, ResourceReader.ReadInt32(53644)), ResourceReader.ReadInt32(53648));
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
