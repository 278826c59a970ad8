using System;
using System.IO;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace NorveTor.Compressions.huffman
{
	/// <summary>
	/// This is a Huffman compression method intended to compress any file type by any length.
	/// This compression will compress the file by substituting bytes with frequency based variable length coding.
	/// This method is being recommened to use on files with a limited substitution vocabulary and will not be useful to compress random files.
	/// </summary>
	/// <example> 
	/// The follwing example shows how to compress and save an input file.
	/// <code   lang="C#"> 
	/// FileStream InputStream = new FileStream("EnterFilenameHere", FileMode.OpenOrCreate);  
	/// Huffman h = new Huffman();                    
	/// h.Compress(InputStream, "EnterCompressedOutputFilenameHere", null);
	/// h.Dispose(); 
	/// </code>
	/// </example>
	/// <example> 
	/// The follwing example shows how to uncompress and save a compressed file.
	/// <code   lang="C#"> 
	/// FileStream Input = new FileStream("EnterFilenameHere", FileMode.OpenOrCreate);
	/// using (Huffman h = new Huffman())
	/// {
	/// 	h.Extract(Input, "EnterExtractedOutputFilenameHere", null);
	/// }
	/// </code>
	/// </example>
	/// <example> 
	/// The follwing example shows how to compress and save a password protected file.
	/// <code   lang="C#"> 
	/// FileStream InputStream = new FileStream("EnterFilenameHere", FileMode.OpenOrCreate);  
	/// Huffman h = new Huffman();
	/// h.Compress(InputStream, "EnterCompressedOutputFilenameHere", "Password".ToCharArray());
	/// h.Dispose(); 
	/// </code>
	/// </example>
	/// <example> 
	/// The follwing example shows how to uncompress and save a password protected compressed file.
	/// <code   lang="C#"> 
	/// FileStream Input = new FileStream("EnterFilenameHere", FileMode.OpenOrCreate);
	/// using (Huffman h = new Huffman())
	/// {
	///    h.Extract(Input, "EnterExtractedOutputFilenameHere", "Password".ToCharArray());
	/// } 
	/// </code>
	/// </example>
	public class Huffman:IDisposable
	{
		/// <summary>
		/// Huffman FrequencyTable class.
		/// This class is holding the existing frequency table
		/// </summary>
		/// <remarks>
		/// This table is holding the appearances of each byte in the file.
		/// </remarks>
		[Serializable]
		internal sealed class FrequencyTable
		{
			/// <summary>
			/// The two arrays run in parallel with equal length. After SortTable they are ordered
			/// by descending frequency.
			/// </summary>
			public byte[] FoundBytes;		// The bytes that exist in the data
			public uint[] Frequency;		// The frequency of each of the existing bytes
		}

		/// <summary>
		/// A node of the Huffman tree.
		/// Leaves hold a byte value of the data, inner nodes join two subtrees.
		/// </summary>
		internal sealed class HuffmanNode
		{
			public HuffmanNode Left, Right;
			public HuffmanNode Parent;
			public byte Symbol;
			/// <summary>
			/// A ulong weight holds sums of many uint frequencies.
			/// </summary>
			public ulong Weight;
		}

		/// <summary>
		/// The Huffman tree built from a frequency table.
		/// </summary>
		internal sealed class HuffmanTree
		{
			/// <summary>
			/// Leaves[i] is the leaf for Table.FoundBytes[i].
			/// </summary>
			public readonly HuffmanNode[] Leaves;
			public readonly FrequencyTable Table;
			public readonly HuffmanNode Root;
			private ArrayList Nodes = new ArrayList();

			internal HuffmanTree(FrequencyTable FT)
			{
				// Empty data gets one unused symbol, so the tree still has a root with two branches.
				if (FT.FoundBytes.Length == 0)
					FT = new FrequencyTable() { FoundBytes = new byte[1], Frequency = new uint[1] };
				ushort Count = (ushort)FT.FoundBytes.Length;
				Table = FT;
				Leaves = new HuffmanNode[Count];

				if (Count > 1)
				{
					for (ushort i = 0; i < Count; i++)
					{
						Leaves[i] = new HuffmanNode();
						Leaves[i].Symbol = FT.FoundBytes[i];
						Leaves[i].Weight = FT.Frequency[i];
					}

					Nodes.AddRange(Leaves);
					Root = BuildTree();
				}
				else
				{
					HuffmanNode Leaf = new HuffmanNode();
					Leaf.Symbol = FT.FoundBytes[0];
					Leaf.Weight = FT.Frequency[0];
					Root = new HuffmanNode();
					// With a single symbol both branches lead to the same leaf. Each byte is then
					// coded as one bit, and either bit value decodes to that symbol.
					Root.Left = Root.Right = Leaves[0] = Leaf;
					Leaf.Parent = Root;
				}

				// The work list is needed only while building.
				Nodes.Clear();
				Nodes = null;
			}

			/// <summary>
			/// Joins the two lightest nodes until a single root remains.
			/// </summary>
			private HuffmanNode BuildTree()
			{
				HuffmanNode Smallest, Next;
				HuffmanNode Parent = null;

				while (Nodes.Count > 1)
				{
					// Compressor and extractor rebuild the tree from the same header table, so the
					// selection order here must stay deterministic. Any change makes existing
					// files decode wrongly.
					TakeTwoSmallest(out Smallest, out Next);
					Parent = new HuffmanNode();
					Parent.Weight = Next.Weight + Smallest.Weight;
					Parent.Left = Smallest;
					Parent.Right = Next;
					Smallest.Parent = Next.Parent = Parent;
					Nodes.Add(Parent);
				}

				return Parent;
			}

			/// <summary>
			/// Removes the two nodes with the lowest weight from the work list.
			/// </summary>
			private void TakeTwoSmallest(out HuffmanNode First, out HuffmanNode Second)
			{
				// Two nodes are removed from the list, so it must hold at least two. BuildTree
				// only calls this while Count is above 1.
				First = Second = null;
				ulong Min = ulong.MaxValue;
				HuffmanNode Node = null;
				int Index = 0;
				int Last = Nodes.Count - 1;

				for (int i = Last; i != -1; i--)
				{
					Node = (HuffmanNode)Nodes[i];
					// The strict comparison means that among equal weights the node with the
					// highest list index is taken. Parents are appended at the end, so they win
					// ties.
					if (Node.Weight < Min)
					{
						Min = Node.Weight;
						First = Node;
						Index = i;
					}
				}
				Nodes.RemoveAt(Index);

				// The list shrank by one when the first node was removed.
				Last--;
				Min = ulong.MaxValue;
				for (int i = Last; i > -1; i--)
				{
					Node = (HuffmanNode)Nodes[i];
					if (Node.Weight < Min)
					{
						Min = Node.Weight;
						Second = Node;
						Index = i;
					}
				}
				Nodes.RemoveAt(Index);
			}
		}

		#region Bit handleing methods
		internal struct BitBuffer
		{
			public byte Buffer;
			private byte count;

			public bool IsFull()
			{
				return count == 8;
			}

			public bool IsEmpty()
			{
				return count == 0;
			}

			public byte GetBitCount()
			{
				return count;
			}

			public void Clear()
			{
				Buffer = 0;
				count = 0;
			}

			/// <summary>
			/// Since we add each turn some bits from the tree path we need a function to add bit and care for it.
			/// </summary>
			public void WriteBit(bool bit)
			{
				if (count == 8) throw new Exception("BitWriter Is complete");
				// The new bit enters at bit 7 and earlier bits move down, so after 8 writes the
				// first bit written sits in bit 0, which ReadBit returns first. For example,
				// writing 1 then seven 0s gives 0x01.
				Buffer >>= 1;
				if (bit)
					Buffer |= 0x80;

				count++;
			}

			public bool ReadBit()
			{
				if (count == 0) throw new Exception("BitReader is empty");
				bool ret = (Buffer & 1) != 0;
				count--;
				Buffer >>= 1;
				return ret;
			}

			public void Load(byte Data)
			{
				Buffer = Data;
				count = 8;
			}
		}
		#endregion

		// The fileheader contains general information on the compressed file.
		// If the file is not password protected the Key will be zero.
		[Serializable]
		internal sealed class FileHeader
		{
			/// <summary>
			/// The header is stored with BinaryFormatter, which records fields by name. Renaming or
			/// retyping these fields changes the file format.
			/// </summary>
			public readonly byte version;
			public readonly FrequencyTable FT;
			public readonly long OriginalSize;
			public readonly byte ComplementsBits;
			public readonly ushort Key;

			/// <summary>
			/// OriginalSize is only copied, so passing it by ref has no other effect.
			/// </summary>
			public FileHeader(byte Version, FrequencyTable FT, ref long OriginalSize, byte ComplementsBits, ushort Key)
			{
				version = Version;
				this.FT = FT;
				this.OriginalSize = OriginalSize;
				this.ComplementsBits = ComplementsBits;
				this.Key = Key;
			}
		}

		// Only the header types may be read back from a stream.
		private sealed class HeaderBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Type names are compared by FullName, which for these nested types includes the
				// enclosing Huffman class. Renaming or moving these classes makes existing files
				// unreadable.
				if (typeName == typeof(FileHeader).FullName)
					return typeof(FileHeader);
				if (typeName == typeof(FrequencyTable).FullName)
					return typeof(FrequencyTable);

				throw new SerializationException("Unexpected type in file header: " + typeName);
			}
		}

		// Decompressing and Compressing tables
		byte[] ByteConverter = new byte[Byte.MaxValue + 1];
		/// <summary>
		/// Founds is allocated and released within each CreateFrequencyTable call.
		/// </summary>
		bool[] Founds;

		// Temporary tabels
		ArrayList ByteOrFrequencyList = new ArrayList();
		ArrayList FrequencyList = new ArrayList();
		ArrayList ExistingBytesList = new ArrayList();

		BinaryFormatter FileHeaderFormatter = new BinaryFormatter() { Binder = new HeaderBinder() };
		/// <summary>
		/// The tables, lists and BW are shared per instance, so one instance must not run two
		/// operations at once.
		/// </summary>
		BitBuffer BW = new BitBuffer();



		// Events As in API
		/// <summary>
		/// Whenever you want to extract a password locked file you are asking for a password.
		/// If the user enters the wrong password this event is invoked on a new thread.
		/// </summary>
		[Category("Behavior"),Description("Invoked whenever attempt to extract password protected file\\stream by using the wrong password. In case this event isn't handaled by the users an exeption will be thrown(in password error case).")]
		public event WrongPasswordEventHandler WrongPassword;

		/// <summary>
		/// Invoked while compressing or extracting, each time another part of the data has been processed.
		/// </summary>
		[Category("Action"), Description("This is Asynchronic event and invoked only from xxxxWithProgress functions. Invoked whenever another 1 percent of the function is done.")]
		public event PercentCompletedEventHandler PercentCompleted;


		#region File compressing methods
		/// <summary>
		/// This method <c>CreateFrequencyTable</c> creates the existing bytes table with their frequencies.
		/// </summary>
		/// <remarks>
		/// If an existing byte frequency table wont be passed into the compressed file the extraction method wont know how to extract it.
		/// </remarks>
		/// <returns>
		/// Returns the frequency table for huffman compression
		/// </returns>
		private FrequencyTable CreateFrequencyTable(System.IO.Stream FileData)
		{
			// Getting basic data on the input file
			long Position = FileData.Position;

			FrequencyTable FT = new FrequencyTable();
			Founds = new bool[Byte.MaxValue + 1];

			// Create an existing bytes table..
			byte bbyte;
			while (FileData.Position != FileData.Length)
			{
				bbyte = (byte)FileData.ReadByte();

				if (Founds[bbyte])
				{
					// During counting, ByteConverter holds the first-seen insertion index.
					// SortTable replaces it afterwards.
					FrequencyList[ByteConverter[bbyte]] = (uint)FrequencyList[ByteConverter[bbyte]] + 1u;
				}
				else
				{
					Founds[bbyte] = true;
					// ArrayList.Add returns the new index. There are at most 256 distinct bytes,
					// so the index fits in a byte.
					ByteConverter[bbyte] = (byte)(ExistingBytesList.Add(bbyte));
					FrequencyList.Add(1u);
				}
			}

			int NumberOfBytesFound = ExistingBytesList.Count;
			FT.FoundBytes = new byte[NumberOfBytesFound];
			FT.Frequency = new uint[NumberOfBytesFound];
			short counter = (short)NumberOfBytesFound;


			for (short i = 0; i < counter; i++)
			{
				FT.FoundBytes[i] = (byte)ExistingBytesList[i];
				FT.Frequency[i] = (uint)FrequencyList[i];
			}

			SortTable(FT.Frequency, FT.FoundBytes, counter);

			Founds = null;
			ExistingBytesList.Clear();
			FrequencyList.Clear();
			// Rewinds to where counting began, so the compress loop reads the same bytes again.
			FileData.Seek(Position, SeekOrigin.Begin);
			return FT;
		}

		/// <summary>
		/// This method <c>CreatePasswordKey</c> converts the password string into a numeric value.
		/// This value will be used when creating the huffman file header.
		/// </summary>
		/// <remarks>
		/// A single password is only allowed to contain up to 16 characters.
		/// </remarks>
		/// <returns>
		/// Returns the numeric value for the password parameter
		/// </returns>
		private ushort CreatePasswordKey(char[] Pass)
		{
			// A null password gives key 0, which the header treats as no password.
			if (Pass == null)
			{
				return 0;
			}
			else if (Pass.Length > 16)
			{
				throw new Exception("The password contains " + Pass.Length + " characters!\r\nThis is a longer password than a 16 character string.");
			}

			byte HowMany = (byte)Pass.Length;
			ushort ret = 0;
			for (byte i = 0; i < HowMany; i++)
			{
				// The sum wraps in 16 bits. For example, "ab" gives ('a'+1)*0 + ('b'+1)*1 = 99.
				ret += (ushort)((Pass[i] + 1) * i);
			}

			return ret;
		}

		/// <summary>
		/// This method <c>SortTable</c> is sorting the existing bytes frequency table and the found bytes in the file.
		/// </summary>
		/// <remarks>
		/// The table is sorted by descending frequency with a bubble sort that stops once a pass makes no swap.
		/// </remarks>
		private void SortTable(uint[] Frequency, byte[] Bytes, short Size)
		{
			// temp var for the function
			Size--;
			// Loop starts true so the first pass always runs. The sort stops after a pass with no
			// swap.
			bool Loop = true;
			byte tempB;
			uint tempF;

			// bubble sort with lock mechanism to find if the bubble sort is done
			for (short i = 0; i < Size; i++)
			{
				for (short j = 0; j < Size; j++)
				{
					// Only strictly smaller frequencies swap, so equal frequencies keep their
					// first-seen order. That order is stored in the header and fixes the tree
					// shape.
					if (Frequency[j] < Frequency[j + 1])
					{
						Loop = true;
						tempF = Frequency[j];
						Frequency[j] = Frequency[j + 1];
						Frequency[j + 1] = tempF;

						tempB = Bytes[j];
						Bytes[j] = Bytes[j + 1];
						Bytes[j + 1] = tempB;
					}
				}

				if (!Loop)
				{
					break;
				}
				Loop = false;
			}


			// now we update the byte conversion table.
			for (short i = 0; i < Frequency.Length; i++)
			{
				// After sorting, ByteConverter maps a byte to its index in FoundBytes, which is
				// also its index in HuffmanTree.Leaves. Compress looks up leaves through it.
				ByteConverter[Bytes[i]] = (byte)i;
			}
		}

		/// <summary>
		/// Function <c>Compress</c> compresing the inout stream data and saves it into a temporary output stream object.
		/// </summary>
		/// <param name="Data">The input data stream to compress.</param>
		/// <param name="Password">The password argument.</param>
		/// <returns>
		/// Returns the output compressed file stream holder.
		/// </returns>
		public System.IO.Stream Compress(System.IO.Stream Data, char[] Password)
		{
			string file = Path.GetTempFileName();

			// Data is expected at position 0 and must be seekable. The table is counted from the
			// current position, while the loop below reads Data.Length bytes and the header
			// records Data.Length as the original size.
			FrequencyTable FT = CreateFrequencyTable(Data);
			HuffmanTree FT_TREE = new HuffmanTree(FT);

			FileStream FOS = new FileStream(file, FileMode.Create);
			// ComplementsBits is computed from the tree before any data is written, because the
			// header precedes the coded bytes.
			WriteFileHeader(FOS, FT, Data.Length, 0, FindNumberOfZerosBeforeSettingTheBits(FT_TREE), Password);

			long SizeOfInput = Data.Length;
			uint CounterData = 0;
			byte CurrentByte;
			HuffmanNode Node = null;
			float ratio = 0;

			#region Main Loop
			for (long l = 0; l < SizeOfInput; l += 1)
			{
				CurrentByte = (byte)Data.ReadByte();
				Node = FT_TREE.Leaves[ByteConverter[CurrentByte]];

				// Walk from the leaf up to the root, recording the branch taken at each step.
				while (Node.Parent != null)
				{
					// True marks a left branch, and Extract follows Left when it reads a true bit.
					ByteOrFrequencyList.Add(Node.Parent.Left == Node);
					Node = Node.Parent;
				}

				// The path was collected from the leaf to the root, so reverse it.
				ByteOrFrequencyList.Reverse();
				CounterData = (uint)ByteOrFrequencyList.Count;

				// Write the hoffman encoding to the file
				for (ushort i = 0; i < CounterData; i += 1)
				{
					BW.WriteBit((bool)ByteOrFrequencyList[i]);

					if (BW.IsFull())
					{
						FOS.WriteByte(BW.Buffer);
						BW.Clear();
					}
				}
				ByteOrFrequencyList.Clear();

				// ratio grows by 0.2 each time progress passes ratio plus 0.1. The event therefore
				// fires near 10, 30, 50, 70 and 90 percent, at most five times, on the calling
				// thread.
				if ((float)l / (float)SizeOfInput - ratio > 0.1f)
				{
					ratio += 0.2f;
					if (PercentCompleted != null)
					{
						PercentCompleted();
					}
				}
			}
			#endregion


			if (!BW.IsEmpty())
			{
				// Padding with zeros pushes the real bits into the low positions, so the decoder
				// reads them before the padding. For example, 3 real bits end in bits 0 to 2, and
				// the 5 zeros fill bits 3 to 7.
				for (byte i = (byte)(8 - BW.GetBitCount()), f = 0; f < i; f += 1)
				{
					BW.WriteBit(false);
				}

				FOS.WriteByte(BW.Buffer);
				BW.Clear();
			}

			// The caller owns the returned stream. The temporary file is left on disk.
			FOS.Seek(0, SeekOrigin.Begin);
			return FOS;
		}

		/// <summary>
		/// Function <c>Compress</c> compresing the inout stream data and saves it into a wanted output file.
		/// </summary>
		/// <param name="Data">The input data stream to compress.</param>
		/// <param name="OutputFile">The path and the name for the output compressed file.</param>
		/// <param name="Password">The password argument.</param>
		public void Compress(System.IO.Stream Data, string OutputFile, char[] Password)
		{
			FrequencyTable FT = CreateFrequencyTable(Data);
			HuffmanTree FT_TREE = new HuffmanTree(FT);

			FileStream FOS = new FileStream(OutputFile, FileMode.Create);
			WriteFileHeader(FOS, FT, Data.Length, 0, FindNumberOfZerosBeforeSettingTheBits(FT_TREE), Password);

			long SizeOfInput = Data.Length;
			uint CounterData = 0;
			byte CurrentByte;
			HuffmanNode Node = null;
			float ratio = 0;

			#region Main Loop
			for (long l = 0; l < SizeOfInput; l += 1)
			{
				CurrentByte = (byte)Data.ReadByte();
				Node = FT_TREE.Leaves[ByteConverter[CurrentByte]];

				// Walk from the leaf up to the root, recording the branch taken at each step.
				while (Node.Parent != null)
				{
					ByteOrFrequencyList.Add(Node.Parent.Left == Node);
					Node = Node.Parent;
				}

				// The path was collected from the leaf to the root, so reverse it.
				ByteOrFrequencyList.Reverse();
				CounterData = (uint)ByteOrFrequencyList.Count;

				for (ushort i = 0; i < CounterData; i += 1)
				{
					BW.WriteBit((bool)ByteOrFrequencyList[i]);

					if (BW.IsFull())
					{
						FOS.WriteByte(BW.Buffer);
						BW.Clear();
					}
				}
				ByteOrFrequencyList.Clear();

				if ((float)l / (float)SizeOfInput - ratio > 0.1f)
				{
					ratio += 0.2f;
					if (PercentCompleted != null)
					{
						PercentCompleted();
					}
				}
			}
			#endregion


			if (!BW.IsEmpty())
			{
				for (byte i = (byte)(8 - BW.GetBitCount()), f = 0; f < i; f += 1)
				{
					BW.WriteBit(false);
				}

				FOS.WriteByte(BW.Buffer);
				BW.Clear();
			}

			FOS.Seek(0, SeekOrigin.Begin);
			FOS.Close();
		}

		/// <summary>
		/// This method <c>WriteFileHeader</c> formatting the header into a byte array and writing the contect to the file.
		/// </summary>
		private void WriteFileHeader(Stream Out, FrequencyTable FT, long OriginalFileSize, byte Version, byte ComplementsBits, char[] Password)
		{
			FileHeader FH = new FileHeader(Version, FT, ref OriginalFileSize, ComplementsBits, CreatePasswordKey(Password));
			FileHeaderFormatter.Serialize(Out, FH);
		}

		/// <summary>
		/// This method <c>FindNumberOfZerosBeforeSettingTheBits</c> finds the number of padding bits in the last byte of the compressed data.
		/// </summary>
		/// <returns>
		/// Returns the nuber of bits which are complementaty in the last byte.
		/// </returns>
		private byte FindNumberOfZerosBeforeSettingTheBits(HuffmanTree Tree)
		{
			// the depth of each leaf is the length of its code
			short Leaves = (short)Tree.Leaves.Length;
			ushort[] Depths = new ushort[Leaves];
			long ComplimentsBits = 0;
			while (--Leaves != -1)
			{
				HuffmanNode Node = Tree.Leaves[Leaves];
				while (Node.Parent != null)
				{
					Node = Node.Parent;
					Depths[Leaves]++;
				}
				// Depth times frequency summed over all leaves is the total number of coded bits.
				// Leaves and Table.Frequency share the same index.
				ComplimentsBits += Depths[Leaves] * Tree.Table.Frequency[Leaves];
			}
			// The result is in the range 1 to 8, and it is 8 when the bit total is a multiple of
			// 8. For example, 13 bits gives 13 % 8 = 5, so 3 padding bits. Empty input gives 0
			// bits, so 8.
			return (byte)(8 - ComplimentsBits % 8);
		}
		#endregion

		#region File uncompressing
		/// <summary>
		/// Function <c>Extract</c> extracting the inout stream data and saves it into a temporary output stream object.
		/// </summary>
		/// <param name="Data">The input compressed data stream to extract.</param>
		/// <param name="Password">The password argument.</param>
		/// <remarks>In case the file password is expecting and uninserted WrongPassword event will be invoked.</remarks>
		public System.IO.Stream Extract(System.IO.Stream Data, char[] Password)
		{

			Data.Seek(0, SeekOrigin.Begin);
			string file = Path.GetTempFileName();


			// IsArchivedStream rewinds to 0, so Deserialize starts at the header. Its end position
			// marks where the coded bytes begin.
			if (!IsArchivedStream(Data)) throw new Exception("Data input stream isn't a Haffman compressed file");

			FileHeader Header = (FileHeader)FileHeaderFormatter.Deserialize(Data);

			// A zero key marks an unprotected file, and the Password argument is then not checked.
			if (Header.Key != 0)
			{
				if (Header.Key != CreatePasswordKey(Password))
				{
					if (WrongPassword != null)
					{
						// The handler runs on a new thread and this method returns null at once
						// without waiting for it. No output is decoded.
						new Thread(new ThreadStart(WrongPassword.Invoke)).Start();
						return null;
					}
					else
						throw new Exception("WrongPassword");
				}
			}


			HuffmanTree FT_TREE = new HuffmanTree(Header.FT);
			FileStream FOS = new FileStream(file, FileMode.Create);
			BitBuffer BR = new BitBuffer();
			long SizeOfGFData = Data.Length - Data.Position;

			// FindNumberOfZerosBeforeSettingTheBits gives 8, not 0, when the last byte is full; one
			// more load is then needed so that byte is decoded in the loop.
			if (Header.ComplementsBits == 8)
				SizeOfGFData++;

			HuffmanNode Node = null;
			long Current = SizeOfGFData;
			float ratio = 0f;
			bool Finished = false;

			while (!Finished)
			{
				Node = FT_TREE.Root;
				while (Node.Left != null && Node.Right != null)
				{
					if (BR.IsEmpty())
					{
						BR.Load((byte)Data.ReadByte());
						// The counter reaches zero when the last coded byte is loaded. The walk
						// stops there and leaves all 8 bits of that byte to the tail step below,
						// so the padding can be left out.
						if ((--SizeOfGFData) == 0)
						{
							Finished = true;
							break;
						}
					}

					Node = BR.ReadBit() ? Node.Left : Node.Right;
				}

				if (Finished)
					break;

				FOS.WriteByte(Node.Symbol);


				if (((float)(Current - SizeOfGFData) / (float)Current) - ratio > 0.1f)
				{
					ratio += 0.2f;
					if (PercentCompleted != null)
					{
						PercentCompleted();
					}
				}
			}

			// decode the valid bits of the last byte
			short Bits = (byte)(BR.GetBitCount() - Header.ComplementsBits);
			// Bits is 8 minus the padding count. For example, with ComplementsBits 3 the last byte
			// holds 5 real bits. With ComplementsBits 8 it is 0 and nothing is decoded here.
			if (Bits != 0)
			{
				// Node is where the main walk stopped, so a code that began in the previous byte
				// is finished from there. The walk restarts at the root only if Node is a leaf.
				bool Restart = (Node.Left != null ? false : Node.Right == null);
				while (Bits > 0)
				{
					if (Restart)
						Node = FT_TREE.Root;

					// Each bit read lowers Bits, and a walk stops at a leaf, so padding bits after
					// the last complete code are never read.
					while (Node.Left != null && Node.Right != null)
					{
						Node = BR.ReadBit() ? Node.Left : Node.Right;
						Bits--;
					}
					FOS.WriteByte(Node.Symbol);
					Restart = true;
				}
			}

			FOS.Seek(0, SeekOrigin.Begin);
			return FOS;
		}


		/// <summary>
		/// Function <c>Extract</c> extracting the inout stream data and saves it into a wanted output file.
		/// </summary>
		/// <param name="Data">The input compressed data stream to extract.</param>
		/// <param name="OutputFile">The path and the filename of the extracted file.</param>
		/// <param name="Password">The password argument.</param>
		/// <returns>returns a boolian value representing if the file had been successfuly extracted.</returns>
		/// <remarks>In case the file password is expecting and uninserted WrongPassword event will be invoked.</remarks>
		public bool Extract(System.IO.Stream Data, string OutputFile, char[] Password)
		{
			Data.Seek(0, SeekOrigin.Begin);

			if (!IsArchivedStream(Data)) throw new Exception("Data input stream isn't a Haffman compressed file");

			FileHeader Header = (FileHeader)FileHeaderFormatter.Deserialize(Data);
			if (Header.Key != 0)
			{
				if (Header.Key != CreatePasswordKey(Password))
				{
					if (WrongPassword != null)
					{
						new Thread(new ThreadStart(WrongPassword.Invoke)).Start();
						return false;
					}
					else
						throw new Exception("WrongPassword");
				}
			}


			HuffmanTree FT_TREE = new HuffmanTree(Header.FT);
			FileStream FOS = new FileStream(OutputFile, FileMode.Create);
			BitBuffer BR = new BitBuffer();
			long SizeOfGFData = Data.Length - Data.Position;

			// This mirrors the temporary-stream Extract; with no padding, the extra count lets the
			// full last byte decode in the main loop.
			if (Header.ComplementsBits == 8)
				SizeOfGFData++;

			HuffmanNode Node = null;
			long Current = SizeOfGFData;
			float ratio = 0f;
			bool Finished = false;

			while (!Finished)
			{
				Node = FT_TREE.Root;
				while (Node.Left != null && Node.Right != null)
				{
					if (BR.IsEmpty())
					{
						BR.Load((byte)Data.ReadByte());
						if ((--SizeOfGFData) == 0)
						{
							Finished = true;
							break;
						}
					}

					Node = BR.ReadBit() ? Node.Left : Node.Right;
				}

				if (Finished)
					break;

				FOS.WriteByte(Node.Symbol);


				if (((float)(Current - SizeOfGFData) / (float)Current) - ratio > 0.1f)
				{
					ratio += 0.2f;
					if (PercentCompleted != null)
					{
						PercentCompleted();
					}
				}
			}

			// decode the valid bits of the last byte
			short Bits = (byte)(BR.GetBitCount() - Header.ComplementsBits);
			if (Bits != 0)
			{
				bool Restart = (Node.Left != null ? false : Node.Right == null);
				while (Bits > 0)
				{
					if (Restart)
						Node = FT_TREE.Root;

					while (Node.Left != null && Node.Right != null)
					{
						Node = BR.ReadBit() ? Node.Left : Node.Right;
						Bits--;
					}
					FOS.WriteByte(Node.Symbol);
					Restart = true;
				}
			}
			FOS.Close();


			return true;
		}
		#endregion

		#region Extracting Sytream Api
		/// <summary>
		/// This method <c>IsArchivedStream</c> checks it the file the stream represents has a huffman file header.
		/// </summary>
		/// <remarks>This functionality is very helpfull when opening compressed files</remarks>
		/// <returns>returns a boolian value representing if the file has been compressed by this API or not.</returns>
		public bool IsArchivedStream(System.IO.Stream Data)
		{
			// The stream is rewound on both success and failure. Any exception, including the
			// binder's, yields false.
			Data.Seek(0, SeekOrigin.Begin);
			bool ret = true;

			try
			{
				FileHeader Header = (FileHeader)FileHeaderFormatter.Deserialize(Data);
			}
			catch (Exception) { ret = false; }
			finally { Data.Seek(0, SeekOrigin.Begin); }

			return ret;
		}

		/// <summary>
		/// This method <c>IsPasswardProtectedStream</c> checks whether the archived compressed file was secured by a password.
		/// </summary>
		/// <remarks>This functionality is very helpfull when opening compressed and password protected files</remarks>
		/// <returns>returns a boolian value representing if the file has been compressed by a password.</returns>
		public bool IsPasswardProtectedStream(System.IO.Stream Data)
		{
			Data.Seek(0, SeekOrigin.Begin);
			bool ret = false;

			try
			{
				FileHeader Header = (FileHeader)FileHeaderFormatter.Deserialize(Data);
				ret = Header.Key != 0;
				Header = null;
			}
			catch (Exception) { throw new Exception("Data input stream isn't a Haffman compressed file"); }

			finally { Data.Seek(0, SeekOrigin.Begin); }

			return ret;
		}

		/// <summary>
		/// This method <c>GetArchivingRatio</c> returns the compression level of a certain file.
		/// </summary>
		/// <returns>returns the size of the compressed data as a percentage of the original size.</returns>
		public float GetArchivingRatio(System.IO.Stream Data)
		{
			Data.Seek(0, SeekOrigin.Begin);
			float Ratio;

			try
			{
				FileHeader Header = (FileHeader)FileHeaderFormatter.Deserialize(Data);
				// Data.Length includes the header. For example, a 40 byte archive of 100 original
				// bytes gives 40. Float division by a zero OriginalSize gives Infinity or NaN
				// instead of throwing.
				Ratio = 100f * Data.Length / Header.OriginalSize;

				Header = null;
			}
			catch (Exception) { throw new Exception("Data input stream isn't a Haffman compressed file"); }

			finally { Data.Seek(0, SeekOrigin.Begin); }

			return Ratio;
		}
		#endregion

		/// <summary>
		/// After this, Compress and Extract on the same instance fail, because the tables and
		/// formatter are gone.
		/// </summary>
		public void Dispose()
		{
			#region initilazing the veriables
			ExistingBytesList = null;
			Founds = null;
			ByteOrFrequencyList = null;
			FileHeaderFormatter = null;
			FrequencyList = null;
			ByteConverter = null;
			WrongPassword = null;
			PercentCompleted = null;
			#endregion
		}
	}
}
