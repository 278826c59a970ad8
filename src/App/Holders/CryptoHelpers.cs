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
				string[] a = StringArrayFactory.Create(ResourceReader.ReadInt32(47892));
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
			if (ByteArrayLength.GetLength(a) != ByteArrayLength.GetLength(b))
			{
				return ResourceReader.ReadInt32(48060) != 0;
			}
			int i = ResourceReader.ReadInt32(48064);
			while (i < ByteArrayLength.GetLength(a))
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
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = ObjectHolder34.Run();
			InstanceHolder192.Invoke(aesCryptoServiceProvider, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48080));
			SharedHolder103.Invoke(aesCryptoServiceProvider, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48084));
			// ResolveKeyBytes returns null when no table entry has this name, and that null is
			// passed straight on.
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (ByteArrayLength.GetLength(a) != ResourceReader.ReadInt32(48088))
			{
				// Array.Resize copies into a new array, so the caller's buffer keeps its length. A
				// short input is zero-padded and a long one truncated.
				System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48092));
			}
			return StaticHolder135.Invoke(SingletonHolder0662.Invoke(aesCryptoServiceProvider, key, a), b, ResourceReader.ReadInt32(48096), c);
		}

		public static byte[] AesDecryptAlternate(byte[] a, byte[] b, int c)
		{
			System.Security.Cryptography.AesCryptoServiceProvider aesCryptoServiceProvider = ObjectHolder34.Run();
			InstanceHolder192.Invoke(aesCryptoServiceProvider, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48100));
			SharedHolder103.Invoke(aesCryptoServiceProvider, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48104));
			byte[] key = ResolveKeyBytes(StringTable.ReadString(42463));
			if (ByteArrayLength.GetLength(a) != ResourceReader.ReadInt32(48108))
			{
				System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48112));
			}
			return StaticHolder135.Invoke(SingletonHolder0472.Invoke(aesCryptoServiceProvider, key, a), b, ResourceReader.ReadInt32(48116), c);
		}

		public static byte[] HexStringToBytes(this string a)
		{
			CryptoHelpers.DecodeContext context = new CryptoHelpers.DecodeContext();
			context.text = a;
			// Text whose length is not a multiple of the divisor gets one more character, so the
			// last slice SelectByte reads is complete.
			if (SingletonHolder0623.Invoke(context.text) % ResourceReader.ReadInt32(48120) != 0)
			{
				context.text = SingletonHolder019.Invoke(context.text, SingletonHolder0623.Invoke(context.text) + ResourceReader.ReadInt32(48124), (char)ResourceReader.ReadInt32(48128));
			}
			System.Collections.Generic.IEnumerable<int> indices = SingletonHolder88.Run(ResourceReader.ReadInt32(48132), SingletonHolder0623.Invoke(context.text));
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
			for (int i = ResourceReader.ReadInt32(48136); i < StringArrayLength.GetLength(array); i += ResourceReader.ReadInt32(48172))
			{
				string text = array[i];
				string value = text;
				char[] separators = CharArrayFactory.Create(ResourceReader.ReadInt32(48140));
				separators[ResourceReader.ReadInt32(48144)] = (char)ResourceReader.ReadInt32(48148);
				string text2 = SingletonHolder0710.Invoke(value, separators)[ResourceReader.ReadInt32(48152)];
				if (InstanceSlot091.Apply(ObjectHolder08.Call(text2), ObjectHolder08.Call(a)))
				{
					string value2 = text;
					char[] separators2 = CharArrayFactory.Create(ResourceReader.ReadInt32(48156));
					separators2[ResourceReader.ReadInt32(48160)] = (char)ResourceReader.ReadInt32(48164);
					string text3 = SingletonHolder0710.Invoke(value2, separators2)[ResourceReader.ReadInt32(48168)];
					return text3.HexStringToBytes();
				}
			}
			return null;
		}

		/// <summary>
		/// Any exception while reading or parsing is caught here. Callers get a fresh array from
		/// SecureFileInfoArrayHelper instead.
		/// </summary>
		private static PS3FileSystem.SecureFileInfo[] ReadFileList()
		{
			PS3FileSystem.SecureFileInfo[] result;
			try
			{
				string text = InstanceHolder1224.Run(Zephyr2.Run(), StringTable.ReadString(42500));
				if (text == null || SingletonHolder0623.Invoke(text) < ResourceReader.ReadInt32(48176))
				{
					result = SecureFileInfoArrayHelper.CreateArray(ResourceReader.ReadInt32(48180));
				}
				else
				{
					result = CryptoHelpers.ParseFileList(text);
				}
			}
			catch
			{
				result = SecureFileInfoArrayHelper.CreateArray(ResourceReader.ReadInt32(48184));
			}
			return result;
		}

		public static PS3FileSystem.SecureFileInfo[] ParseFileList(string a)
		{
			System.Collections.Generic.List<PS3FileSystem.SecureFileInfo> list = ObjectHolder111.Run();
			System.IO.StringReader stringReader = Holder029.Run(a);
			try
			{
				string text;
				// Phase one skips lines until one matches the header text. The matching line
				// itself is consumed.
				while (InstanceHolder67.Invoke(stringReader) > ResourceReader.ReadInt32(48188))
				{
					if (SingletonHolder0673.Invoke(text = ObjectHolder36.Invoke(stringReader), StringTable.ReadString(42583)))
					{
						break;
					}
					SingletonHolder100.Run();
				}
				// Phase two takes the run of lines starting with the prefix. These entries carry
				// only the name, with the prefix removed, and empty other fields.
				while (InstanceHolder67.Invoke(stringReader) > ResourceReader.ReadInt32(48196) && SingletonHolder0953.Invoke(text = ObjectHolder36.Invoke(stringReader), StringTable.ReadString(42634)))
				{
					SingletonHolder1133.Invoke(list, StaticHolder0673.Run(InstanceSlot074.Invoke(text, StringTable.ReadString(42634), ""), "", "", "", ResourceReader.ReadInt32(48192) != 0));
				}
				// In phase three, each prefixed name line must be followed by a line matching a
				// second prefix, then two lines whose split fields give the remaining values, then
				// one line that is dropped. If the second check fails, that line is already
				// consumed and the entry is skipped.
				while (InstanceHolder67.Invoke(stringReader) > ResourceReader.ReadInt32(48244))
				{
					if (InstanceHolder67.Invoke(stringReader) > ResourceReader.ReadInt32(48240) && SingletonHolder0953.Invoke(text = ObjectHolder36.Invoke(stringReader), StringTable.ReadString(42634)))
					{
						string text2 = InstanceSlot074.Invoke(text, StringTable.ReadString(42634), "");
						string text3 = "";
						string text4 = "";
						string text5 = "";
						if (SingletonHolder0953.Invoke(text = ObjectHolder36.Invoke(stringReader), StringTable.ReadString(8765)))
						{
							text3 = text;
							string line4 = ObjectHolder36.Invoke(stringReader);
							char[] separators4 = CharArrayFactory.Create(ResourceReader.ReadInt32(48200));
							separators4[ResourceReader.ReadInt32(48204)] = (char)ResourceReader.ReadInt32(48208);
							text4 = SingletonHolder0710.Invoke(line4, separators4)[ResourceReader.ReadInt32(48212)];
							string line5 = ObjectHolder36.Invoke(stringReader);
							char[] separators5 = CharArrayFactory.Create(ResourceReader.ReadInt32(48216));
							separators5[ResourceReader.ReadInt32(48220)] = (char)ResourceReader.ReadInt32(48224);
							text5 = SingletonHolder0710.Invoke(line5, separators5)[ResourceReader.ReadInt32(48228)];
							ObjectHolder36.Invoke(stringReader);
							// The flag takes a fixed value when StaticHolder089 accepts text5.
							// Otherwise it is true only when text5 has the expected length.
							SingletonHolder1133.Invoke(list, StaticHolder0673.Run(text2, text3, text5, text4, (StaticHolder089.Run(text5) ? ResourceReader.ReadInt32(48236) : (SingletonHolder0623.Invoke(text5) == ResourceReader.ReadInt32(48232) ? 1 : 0)) != 0));
						}
					}
				}
				StaticHolder103.Invoke(stringReader);
			}
			finally
			{
				// The reader is disposed even when parsing throws, for example when a split line
				// has too few fields.
				if (stringReader != null)
				{
					ComponentDisposer.Invoke(stringReader);
				}
			}
			return SharedHolder102.Invoke(list);
		}

		/// <summary>
		/// The caller is blocked until the thread reaches the polled state, so the thread gives the
		/// caller no concurrency. loader.files keeps the preset array unless CaptureFiles has
		/// assigned it.
		/// </summary>
		public static PS3FileSystem.SecureFileInfo[] LoadFileListOnThread()
		{
			CryptoHelpers.FileListLoader loader = new CryptoHelpers.FileListLoader();
			loader.files = SecureFileInfoArrayHelper.CreateArray(ResourceReader.ReadInt32(48248));
			ThreadStart start = new ThreadStart(loader.CaptureFiles);
			System.Threading.Thread thread = SingletonHolder1002.Run(start);
			SingletonHolder070.Invoke(thread);
			while ((int)StaticHolder102.Invoke(thread) != ResourceReader.ReadInt32(48252))
			{
				SingletonHolder100.Run();
			}
			return loader.files;
		}

		/// <summary>
		/// This returns a hash keyed with a over e bytes of b starting at offset c. Nothing is
		/// copied.
		/// </summary>
		public static byte[] CopyRange(byte[] a, byte[] b, int c, int e)
		{
			return InstanceHolder502.Run(KeyedHashFactory.Run(a), b, c, e);
		}

		/// <summary>
		/// This opens the file at a and returns a hash of its contents keyed with b. Nothing is
		/// written. The stream is disposed even when hashing throws.
		/// </summary>
		public static byte[] WriteBytes(string a, byte[] b)
		{
			byte[] result;
			System.IO.FileStream fileStream = ObjectHolder47.Run(a, (System.IO.FileMode)ResourceReader.ReadInt32(48256));
			try
			{
				result = StaticHolder0492.Run(KeyedHashFactory.Run(b), fileStream);
				StreamCloser.Invoke(fileStream);
			}
			finally
			{
				if (fileStream != null)
				{
					ComponentDisposer.Invoke(fileStream);
				}
			}
			return result;
		}

		public static byte[] WriteBytes(System.IO.Stream a, byte[] b)
		{
			return StaticHolder0492.Run(KeyedHashFactory.Run(b), a);
		}

		public static byte[] AesEncryptCounterMode(byte[] a, byte[] b, int c)
		{
			// Array.Resize gives a new array, truncated or zero-padded to the fixed length. The
			// caller's array is untouched because only the local parameter is reassigned.
			System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48260));
			System.Security.Cryptography.Aes aes = StaticHolder1312.Run();
			SingletonHolder116.Invoke(aes, a);
			InstanceSlot075.Invoke(aes, ResourceReader.ReadInt32(48264));
			InstanceHolder192.Invoke(aes, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48268));
			SharedHolder103.Invoke(aes, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48272));
			System.Security.Cryptography.Aes aes2 = StaticHolder1312.Run();
			SingletonHolder116.Invoke(aes2, a);
			InstanceSlot075.Invoke(aes, ResourceReader.ReadInt32(48276));
			InstanceHolder192.Invoke(aes2, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48280));
			SharedHolder103.Invoke(aes2, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48284));
			// Only whole blocks are processed. If c is not a multiple of the divisor, the trailing
			// bytes of the result stay as CreateArray left them.
			int num = c / ResourceReader.ReadInt32(48288);
			byte[] array = ByteArrayHelper.CreateArray(c);
			for (int i = ResourceReader.ReadInt32(48292); i < num; i += ResourceReader.ReadInt32(48360))
			{
				byte[] key = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(48296));
				InstanceHolder0852.Apply(b, i * ResourceReader.ReadInt32(48300), key, ResourceReader.ReadInt32(48304), ResourceReader.ReadInt32(48308));
				byte[] array2 = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(48312));
				// The block index goes through SwapBytes before conversion, so its byte order
				// inside the tweak is set by SwapBytes, not by the host. Changing either step
				// changes every output block.
				InstanceHolder0852.Apply(UInt64BytesConverter.Run(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48316), array2, ResourceReader.ReadInt32(48320), ResourceReader.ReadInt32(48324));
				array2 = StaticHolder135.Invoke(EncryptorFactory.Invoke(aes), array2, ResourceReader.ReadInt32(48328), (int)ByteArrayLength.GetLength(array2));
				// Here the data block goes through the aes2 transform first and is XORed with the
				// encrypted index afterwards. AesEncryptCounterModeAlternate does the XOR first,
				// and swapping that order gives different output.
				key = StaticHolder135.Invoke(SingletonHolder43.Invoke(aes2), key, ResourceReader.ReadInt32(48332), (int)ByteArrayLength.GetLength(key));
				for (int j = ResourceReader.ReadInt32(48336); j < ResourceReader.ReadInt32(48344); j += ResourceReader.ReadInt32(48340))
				{
					key[j] ^= array2[j];
				}
				InstanceHolder0852.Apply(key, ResourceReader.ReadInt32(48348), array, i * ResourceReader.ReadInt32(48352), ResourceReader.ReadInt32(48356));
			}
			return array;
		}

		public static byte[] AesEncryptCounterModeAlternate(byte[] a, byte[] b, int c)
		{
			System.Array.Resize<byte>(ref a, ResourceReader.ReadInt32(48364));
			System.Security.Cryptography.Aes aes = StaticHolder1312.Run();
			SingletonHolder116.Invoke(aes, a);
			InstanceSlot075.Invoke(aes, ResourceReader.ReadInt32(48368));
			InstanceHolder192.Invoke(aes, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48372));
			SharedHolder103.Invoke(aes, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48376));
			System.Security.Cryptography.Aes aes2 = StaticHolder1312.Run();
			SingletonHolder116.Invoke(aes2, a);
			InstanceSlot075.Invoke(aes, ResourceReader.ReadInt32(48380));
			InstanceHolder192.Invoke(aes2, (System.Security.Cryptography.CipherMode)ResourceReader.ReadInt32(48384));
			SharedHolder103.Invoke(aes2, (System.Security.Cryptography.PaddingMode)ResourceReader.ReadInt32(48388));
			int num = c / ResourceReader.ReadInt32(48392);
			byte[] array = ByteArrayHelper.CreateArray(c);
			for (int i = ResourceReader.ReadInt32(48396); i < num; i += ResourceReader.ReadInt32(48464))
			{
				byte[] key = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(48400));
				InstanceHolder0852.Apply(b, i * ResourceReader.ReadInt32(48404), key, ResourceReader.ReadInt32(48408), ResourceReader.ReadInt32(48412));
				byte[] array2 = ByteArrayHelper.CreateArray(ResourceReader.ReadInt32(48416));
				InstanceHolder0852.Apply(UInt64BytesConverter.Run(SwapBytes((ulong)i)), ResourceReader.ReadInt32(48420), array2, ResourceReader.ReadInt32(48424), ResourceReader.ReadInt32(48428));
				array2 = StaticHolder135.Invoke(EncryptorFactory.Invoke(aes), array2, ResourceReader.ReadInt32(48432), (int)ByteArrayLength.GetLength(array2));
				for (int j = ResourceReader.ReadInt32(48436); j < ResourceReader.ReadInt32(48444); j += ResourceReader.ReadInt32(48440))
				{
					key[j] ^= array2[j];
				}
				// The XOR with the encrypted index comes before the aes2 transform, the reverse of
				// AesEncryptCounterMode.
				key = StaticHolder135.Invoke(EncryptorFactory.Invoke(aes2), key, ResourceReader.ReadInt32(48448), (int)ByteArrayLength.GetLength(key));
				InstanceHolder0852.Apply(key, ResourceReader.ReadInt32(48452), array, i * ResourceReader.ReadInt32(48456), ResourceReader.ReadInt32(48460));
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
				return SingletonHolder1385.Run(InstanceSlot085.Invoke(this.text, a, ResourceReader.ReadInt32(53644)), ResourceReader.ReadInt32(53648));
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
