using System.IO;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The constant tables of the compressed block format and the building of its decoding trees
	/// from code lengths (canonical codes, first bit read is the code's highest bit).
	/// </summary>
	internal static class DeflateTables
	{
		/// <summary>Order in which the code-length code lengths are sent.</summary>
		internal static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

		private static readonly int[] lengthBase = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258 };

		private static readonly int[] lengthExtra = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0 };

		/// <summary>Base distance of each distance symbol.</summary>
		internal static readonly int[] DistanceBase = { 1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769, 1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577 };

		/// <summary>Extra bits of each distance symbol.</summary>
		internal static readonly int[] DistanceExtra = { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };

		/// <summary>The fixed tables of a block of type 6.</summary>
		internal static readonly HuffmanTables FixedTables = BuildFixedTables();

		private static HuffmanTables BuildFixedTables()
		{
			HuffmanCode[] literals = new HuffmanCode[288];
			for (int i = 0; i < 288; i++)
				literals[i].Length = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
			HuffmanCode[] distances = new HuffmanCode[30];
			for (int i = 0; i < 30; i++)
				distances[i].Length = 5;
			AssignCodes(literals);
			AssignCodes(distances);
			return BuildTables(literals, distances);
		}

		/// <summary>Builds both trees from codes whose values are already assigned.</summary>
		internal static HuffmanTables BuildTables(HuffmanCode[] literalCodes, HuffmanCode[] distanceCodes)
		{
			HuffmanTables tables = new HuffmanTables();
			tables.LiteralLengthTree = BuildTree(literalCodes);
			tables.DistanceTree = BuildTree(distanceCodes);
			return tables;
		}

		/// <summary>Base length and extra bits of a length symbol (257 to 285).</summary>
		internal static void GetLengthBase(int symbol, out int baseLength, out int extraBits)
		{
			if (symbol < 257 || symbol > 285)
				throw new InvalidDataException();
			baseLength = lengthBase[symbol - 257];
			extraBits = lengthExtra[symbol - 257];
		}

		/// <summary>Builds the tree of the code-length alphabet from its lengths.</summary>
		internal static HuffmanNode BuildCodeLengthTree(int[] lengths)
		{
			HuffmanCode[] codes = new HuffmanCode[lengths.Length];
			for (int i = 0; i < lengths.Length; i++)
				codes[i].Length = lengths[i];
			AssignCodes(codes);
			return BuildTree(codes);
		}

		/// <summary>Checks that a code-length tree can decode at all.</summary>
		internal static HuffmanNode CheckTree(HuffmanNode tree)
		{
			if (tree == null || (!tree.IsLeaf && tree.Zero == null && tree.One == null))
				throw new InvalidDataException();
			return tree;
		}

		/// <summary>Assigns canonical code values from the lengths: shorter codes first, then by symbol.</summary>
		internal static void AssignCodes(HuffmanCode[] codes)
		{
			int[] lengthCount = new int[16];
			foreach (HuffmanCode code in codes)
				lengthCount[code.Length]++;
			lengthCount[0] = 0;
			int[] nextCode = new int[16];
			int value = 0;
			for (int bits = 1; bits < 16; bits++)
			{
				value = (value + lengthCount[bits - 1]) << 1;
				nextCode[bits] = value;
			}
			for (int i = 0; i < codes.Length; i++)
			{
				if (codes[i].Length != 0)
					codes[i].Value = nextCode[codes[i].Length]++;
			}
		}

		private static HuffmanNode BuildTree(HuffmanCode[] codes)
		{
			HuffmanNode root = new HuffmanNode();
			for (int symbol = 0; symbol < codes.Length; symbol++)
			{
				int length = codes[symbol].Length;
				if (length == 0)
					continue;
				HuffmanNode node = root;
				for (int bit = length - 1; bit >= 0; bit--)
				{
					if (node.IsLeaf)
						throw new InvalidDataException();
					bool one = ((codes[symbol].Value >> bit) & 1) != 0;
					HuffmanNode next = one ? node.One : node.Zero;
					if (next == null)
					{
						next = new HuffmanNode();
						if (one)
							node.One = next;
						else
							node.Zero = next;
					}
					node = next;
				}
				node.IsLeaf = true;
				node.Symbol = symbol;
			}
			return root;
		}
	}
}
