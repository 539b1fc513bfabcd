/*
 * Decompresses a bit-packed, block-structured stream of Huffman-coded literals and back-references
 * into a destination stream. Inflate calls Decoder.Read in 81920-byte chunks until it returns 0.
 * Decoder keeps its state across Read calls. When blockType is negative it reads a block header,
 * then decodes that block into the caller's buffer. When a block yields nothing, blockType goes
 * back to -1, so one block can span several Read calls and a pending back-reference
 * (copyRemaining, copyDistance) resumes in the next call. BitReader supplies bits
 * least-significant first, and OutputWindow keeps a circular history of output bytes for
 * back-references to copy from.
 */
using System;
using System.IO;

namespace ActiveReports.Chart.Internal
{
	internal sealed class Inflater
	{
		public static void Inflate(Stream source, Stream destination)
		{
			byte[] buffer = new byte[81920];
			Inflater.Decoder decoder = new Inflater.Decoder(source);
			int count;
			// Read returns 0 only once the decoder has finished, and each partial count is written
			// out as it arrives.
			while ((count = decoder.Read(buffer, 0, buffer.Length)) > 0)
			{
				destination.Write(buffer, 0, count);
			}
		}

		public sealed class Decoder
		{
			public Decoder(Stream stream)
			{
				this.bitReader = new Inflater.BitReader(stream);
			}

			/// <summary>
			/// Fills up to count bytes and crosses block boundaries as needed. A DecodeBlock result
			/// of 0 means the current block is used up, so blockType is reset to -1 and the next
			/// header is read. Returns 0 once finished, and on every later call.
			/// </summary>
			public int Read(byte[] buffer, int offset, int count)
			{
				if (count == 0 || this.finished)
				{
					return 0;
				}
				int total = 0;
				while (total < count && !this.finished)
				{
					while (this.blockType < 0 && !this.finished)
					{
						// ReadBlockHeader returns false only after the block flagged as last has
						// already been read, which ends decoding.
						this.finished = !this.ReadBlockHeader();
					}
					if (this.finished)
					{
						break;
					}
					int read = this.DecodeBlock(buffer, offset + total, count - total);
					if (read > 0)
					{
						total += read;
					}
					else
					{
						this.blockType = -1;
					}
				}
				return total;
			}

			/// <summary>
			/// Reads a 1-bit last-block flag and a 3-bit block type. Type 5 aligns to a byte and
			/// takes a 16-bit byte count XORed with 47493, type 6 uses the fixed tables, and type 2
			/// reads its own code lengths and builds tables from them. Returns false without
			/// reading anything when the previous header was flagged last.
			/// </summary>
			private bool ReadBlockHeader()
			{
				if (this.lastBlock)
				{
					return false;
				}
				this.blockStartPosition = this.bitReader.bitPosition;
				this.lastBlock = (this.bitReader.ReadBits(1) > 0);
				this.blockType = this.bitReader.ReadBits(3);
				if (this.blockType == 5)
				{
					this.bitReader.AlignToByte();
					// After AlignToByte this 16-bit read consumes exactly two whole bytes, so the
					// bit buffer is left empty; ReadAlignedBytes depends on that because it reads
					// the stream directly.
					int length = this.bitReader.ReadBits(16) ^ 47493;
					this.storedRemaining = length;
					this.tables = null;
					this.blockFinished = true;
				}
				else if (this.blockType == 6)
				{
					this.storedRemaining = 0;
					this.tables = DeflateTables.FixedTables;
					this.blockFinished = false;
				}
				else if (this.blockType == 2)
				{
					HuffmanCode[] literalCodes;
					HuffmanCode[] distanceCodes;
					this.ReadDynamicCodes(this.bitReader, out literalCodes, out distanceCodes);
					this.tables = DeflateTables.BuildTables(literalCodes, distanceCodes);
					this.storedRemaining = 0;
					this.blockFinished = false;
				}
				this.currentPosition = this.bitReader.bitPosition;
				return true;
			}

			/// <summary>
			/// Writes decoded bytes at buffer[offset..] and returns how many it wrote, where 0
			/// means the block has nothing more to give. Every byte placed in the buffer is also
			/// written to the window so that later back-references can reach it.
			/// </summary>
			private int DecodeBlock(byte[] buffer, int offset, int count)
			{
				int start = offset;
				if (this.blockType == 5)
				{
					if (this.storedRemaining > 0)
					{
						int length = Math.Min(count, this.storedRemaining);
						long before = this.bitReader.bitPosition;
						this.bitReader.ReadAlignedBytes(buffer, offset, length);
						// Counts the bits the reader actually advanced instead of trusting the
						// requested length, because Stream.Read may return fewer bytes. A result
						// of 0 means the stream ended early and throws InvalidDataException.
						length = (int)((this.bitReader.bitPosition - before) >> 3);
						if (length <= 0)
						{
							throw new InvalidDataException();
						}
						this.window.WriteBytes(buffer, offset, length);
						offset += length;
						count -= length;
						this.storedRemaining -= length;
					}
				}
				else if (!this.blockFinished)
				{
					// Finishes a back-reference left pending by an earlier call whose buffer
					// filled up before the copy ended.
					if (this.copyRemaining > 0)
					{
						this.CopyMatch(buffer, ref offset, ref count);
					}
					if (count > 0)
					{
						while (count > 0)
						{
							int symbol = Inflater.Decoder.DecodeSymbol(this.bitReader, this.tables.LiteralLengthTree);
							// Symbol 256 ends the block: the bytes gathered so far are returned,
							// and the next call returns 0 for this block.
							this.blockFinished = (symbol == 256);
							if (this.blockFinished)
							{
								break;
							}
							if (symbol < 256)
							{
								buffer[offset++] = (byte)symbol;
								this.window.WriteByte((byte)symbol);
								count--;
							}
							else if (symbol <= 285)
							{
								int length = Inflater.Decoder.DecodeLength(this.bitReader, symbol);
								this.copyDistance = Inflater.Decoder.DecodeDistance(this.bitReader, this.tables.DistanceTree);
								// The distance must be at least 1, must fit in the window and must
								// not reach before the first byte ever written. For example, after
								// 10 output bytes a distance of 11 throws.
								if (this.copyDistance <= 0 || this.copyDistance > this.window.windowSize || (long)this.copyDistance > this.window.totalWritten)
								{
									throw new InvalidDataException();
								}
								this.copyRemaining = length;
								this.CopyMatch(buffer, ref offset, ref count);
							}
						}
					}
				}
				this.currentPosition = this.bitReader.bitPosition;
				return offset - start;
			}

			/// <summary>
			/// Copies min(copyRemaining, count) bytes from copyDistance back. The history slice
			/// holds at most copyDistance bytes, so a longer match repeats the slice, which
			/// reproduces overlapping matches: distance 3 over "abc" with length 7 gives "abcabca".
			/// Whatever does not fit stays in copyRemaining for the next call.
			/// </summary>
			private void CopyMatch(byte[] buffer, ref int offset, ref int count)
			{
				int length = Math.Min(this.copyRemaining, count);
				byte[] history = this.window.CopyHistory(this.copyDistance, Math.Min(length, this.copyDistance));
				this.copyRemaining -= length;
				count -= length;
				while (length > history.Length)
				{
					Array.Copy(history, 0, buffer, offset, history.Length);
					length -= history.Length;
					offset += history.Length;
					this.window.WriteBytes(history, 0, history.Length);
				}
				Array.Copy(history, 0, buffer, offset, length);
				offset += length;
				this.window.WriteBytes(history, 0, length);
			}

			/// <summary>
			/// Decodes and discards up to count bytes, returning true when all of them were skipped
			/// and false when the data ended first.
			/// </summary>
			public bool SkipBytes(int count)
			{
				byte[] buffer = new byte[1024];
				int read;
				while (count > 0 && (read = this.Read(buffer, 0, Math.Min(1024, count))) > 0)
				{
					count -= read;
				}
				return count <= 0;
			}

			public void DiscardAll()
			{
				byte[] buffer = new byte[1024];
				while (this.Read(buffer, 0, 1024) > 0)
				{
				}
			}

			/// <summary>
			/// Walks the tree one bit per level, taking Zero on 0 and One on 1, until it reaches a
			/// leaf. A missing branch means the bits match no code and throws InvalidDataException.
			/// </summary>
			private static int DecodeSymbol(Inflater.BitReader reader, HuffmanNode node)
			{
				while (node != null && !node.IsLeaf)
				{
					node = ((reader.ReadBits(1) == 0) ? node.Zero : node.One);
				}
				if (node == null)
				{
					throw new InvalidDataException();
				}
				return node.Symbol;
			}

			private static int DecodeLength(Inflater.BitReader reader, int symbol)
			{
				int baseLength;
				int extraBits;
				DeflateTables.GetLengthBase(symbol, out baseLength, out extraBits);
				if (extraBits > 0)
				{
					return baseLength + reader.ReadBits(extraBits);
				}
				return baseLength;
			}

			/// <summary>
			/// The decoded symbol indexes DistanceBase and DistanceExtra, and the extra bits read
			/// from the stream are added to the base.
			/// </summary>
			private static int DecodeDistance(Inflater.BitReader reader, HuffmanNode tree)
			{
				int symbol = Inflater.Decoder.DecodeSymbol(reader, tree);
				int baseDistance = DeflateTables.DistanceBase[symbol];
				int extraBits = DeflateTables.DistanceExtra[symbol];
				if (extraBits > 0)
				{
					int extra = reader.ReadBits(extraBits);
					return baseDistance + extra;
				}
				return baseDistance;
			}

			/// <summary>
			/// Reads the three counts and then the code-length lengths, builds a tree from them,
			/// and decodes literalCount + distanceCount lengths as one run. The first literalCount
			/// lengths go to the literal/length codes and the rest to the distance codes. The 5-,
			/// 5- and 4-bit fields allow 257..288 literal codes, 1..32 distance codes and 4..19
			/// code-length lengths.
			/// </summary>
			private void ReadDynamicCodes(Inflater.BitReader reader, out HuffmanCode[] literalCodes, out HuffmanCode[] distanceCodes)
			{
				int literalCount = reader.ReadBits(5) + 257;
				int distanceCount = reader.ReadBits(5) + 1;
				int codeLengthCount = reader.ReadBits(4) + 4;
				int[] order = DeflateTables.CodeLengthOrder;
				int[] codeLengthLengths = new int[19];
				for (int i = 0; i < codeLengthCount; i++)
				{
					// Code-length lengths arrive in the permuted order of CodeLengthOrder, and any not sent
					// stay 0.
					codeLengthLengths[order[i]] = reader.ReadBits(3);
				}
				HuffmanNode codeLengthTree = DeflateTables.BuildCodeLengthTree(codeLengthLengths);
				HuffmanNode tree = DeflateTables.CheckTree(codeLengthTree);
				int[] lengths = Inflater.Decoder.ReadCodeLengths(reader, tree, literalCount + distanceCount);
				literalCodes = new HuffmanCode[literalCount];
				for (int j = 0; j < literalCount; j++)
				{
					literalCodes[j].Length = lengths[j];
				}
				DeflateTables.AssignCodes(literalCodes);
				distanceCodes = new HuffmanCode[distanceCount];
				for (int k = 0; k < distanceCount; k++)
				{
					distanceCodes[k].Length = lengths[k + literalCount];
				}
				DeflateTables.AssignCodes(distanceCodes);
			}

			/// <summary>
			/// Symbols below 16 are lengths themselves. Symbol 16 repeats the previous length 3..6
			/// times and is rejected at index 0 or when it would run past count. Symbols 17 and 18
			/// leave 3..10 and 11..138 zeros just by skipping, since the array starts zeroed. i
			/// moves by repeat - 1 because the for loop adds the final 1.
			/// </summary>
			private static int[] ReadCodeLengths(Inflater.BitReader reader, HuffmanNode tree, int count)
			{
				int[] lengths = new int[count];
				for (int i = 0; i < count; i++)
				{
					int symbol = Inflater.Decoder.DecodeSymbol(reader, tree);
					if (symbol >= 16)
					{
						if (symbol == 16)
						{
							int repeat = reader.ReadBits(2) + 3;
							if (i == 0 || i + repeat > count)
							{
								throw new InvalidDataException();
							}
							for (int j = 0; j < repeat; j++)
							{
								lengths[i + j] = lengths[i - 1];
							}
							i += repeat - 1;
						}
						else if (symbol == 17)
						{
							int zeros = reader.ReadBits(3) + 3;
							i += zeros - 1;
						}
						else if (symbol == 18)
						{
							int zeros = reader.ReadBits(7) + 11;
							i += zeros - 1;
						}
					}
					else
					{
						lengths[i] = symbol;
					}
				}
				return lengths;
			}

			private Inflater.BitReader bitReader;

			/// <summary>
			/// Circular history of output bytes, sized 32769, that back-references copy from.
			/// </summary>
			private Inflater.OutputWindow window = new Inflater.OutputWindow(32769);

			private HuffmanTables tables;

			private bool lastBlock;

			private int storedRemaining;

			private long blockStartPosition;

			private long currentPosition;

			private bool finished;

			/// <summary>
			/// Bytes still owed by a back-reference that did not fit the last buffer; copyDistance
			/// keeps its distance.
			/// </summary>
			private int copyRemaining;

			/// <summary>
			/// -1 means a header must be read before the next byte can be decoded.
			/// </summary>
			private int blockType = -1;

			private int copyDistance = -1;

			/// <summary>
			/// Set once symbol 256 ends a coded block.
			/// </summary>
			private bool blockFinished;
		}

		/// <summary>
		/// Supplies bits least-significant first from a 32-bit buffer that is filled one byte at a
		/// time. bitPosition counts every bit consumed, including the bits AlignToByte drops.
		/// </summary>
		private sealed class BitReader
		{
			internal BitReader(Stream stream)
			{
				this.stream = stream;
			}

			/// <summary>
			/// Loads whole bytes until count unread bits are buffered and returns the low count
			/// bits above bitsConsumed. It then empties the buffer if every bit has been used, or
			/// else drops the consumed whole bytes so that bitsConsumed stays below 8. Example:
			/// with 3 unread bits and count 5, one byte is loaded to give 11 unread bits, and 6
			/// remain afterwards. At end of stream ReadByte returns -1, and the checked conversion
			/// to uint throws OverflowException.
			/// </summary>
			internal int ReadBits(int count)
			{
				this.bitPosition += (long)count;
				for (int i = count - (this.bitsAvailable - this.bitsConsumed); i > 0; i -= 8)
				{
					this.bitBuffer = (checked((uint)this.stream.ReadByte()) << this.bitsAvailable) | this.bitBuffer;
					this.bitsAvailable += 8;
				}
				int result = (int)(this.bitBuffer >> this.bitsConsumed & (uint)(1 << count) - 1);
				this.bitsConsumed += count;
				if (this.bitsAvailable == this.bitsConsumed)
				{
					this.bitsAvailable = (this.bitsConsumed = 0);
					this.bitBuffer = 0U;
					return result;
				}
				if (this.bitsConsumed >= 8)
				{
					this.bitBuffer >>= this.bitsConsumed;
					this.bitsAvailable -= this.bitsConsumed;
					this.bitsConsumed = 0;
				}
				return result;
			}

			/// <summary>
			/// Drops the unread bits of the current byte and adds them to bitPosition, so the next
			/// read starts on a byte boundary.
			/// </summary>
			internal void AlignToByte()
			{
				if (this.bitsAvailable != this.bitsConsumed)
				{
					this.bitPosition += (long)(this.bitsAvailable - this.bitsConsumed);
				}
				this.bitsAvailable = (this.bitsConsumed = 0);
				this.bitBuffer = 0U;
			}

			/// <summary>
			/// Reads straight from the stream and bypasses the bit buffer, so it only yields the
			/// right bytes when that buffer is empty. bitPosition advances by 8 for each byte
			/// actually read, which may be fewer than count.
			/// </summary>
			internal void ReadAlignedBytes(byte[] buffer, int offset, int count)
			{
				int read = this.stream.Read(buffer, offset, count);
				this.bitPosition += (long)(read << 3);
			}

			private uint bitBuffer;

			private int bitsConsumed;

			private int bitsAvailable;

			private Stream stream;

			internal long bitPosition;
		}

		/// <summary>
		/// Circular buffer of the most recent windowSize output bytes. position is the next slot to
		/// write and wraps to 0, and totalWritten counts every byte ever written.
		/// </summary>
		private sealed class OutputWindow
		{
			internal OutputWindow(int size)
			{
				this.windowSize = size;
				this.buffer = new byte[size];
			}

			internal void WriteByte(byte value)
			{
				this.buffer[this.position++] = value;
				if (this.position >= this.windowSize)
				{
					this.position = 0;
				}
				this.totalWritten += 1L;
			}

			/// <summary>
			/// When count is at least windowSize, only the last windowSize bytes are kept;
			/// otherwise the bytes are copied in, split in two when the write passes the end of the
			/// array. Example: windowSize 10, position 8 and count 5 write 2 bytes at 8..9 and 3
			/// bytes at 0..2, leaving position 3.
			/// </summary>
			internal void WriteBytes(byte[] data, int offset, int count)
			{
				this.totalWritten += (long)count;
				if (count >= this.windowSize)
				{
					Array.Copy(data, offset + count - this.windowSize, this.buffer, 0, this.windowSize);
					this.position = 0;
					return;
				}
				if (this.position + count > this.windowSize)
				{
					int firstPart = this.windowSize - this.position;
					Array.Copy(data, offset, this.buffer, this.position, firstPart);
					Array.Copy(data, offset + firstPart, this.buffer, 0, this.position + count - this.windowSize);
					this.position = this.position + count - this.windowSize;
					return;
				}
				Array.Copy(data, offset, this.buffer, this.position, count);
				this.position += count;
				if (this.position == this.windowSize)
				{
					this.position = 0;
				}
			}

			/// <summary>
			/// Returns length bytes that start distance back from position, reading from the end of
			/// the array when that start wraps around. Example: windowSize 10, position 2, distance
			/// 5 and length 4 give wrapped 3, so bytes 7..9 are taken and then byte 0. CopyMatch
			/// passes a length no greater than distance.
			/// </summary>
			internal byte[] CopyHistory(int distance, int length)
			{
				byte[] result = new byte[length];
				if (this.position >= distance)
				{
					Array.Copy(this.buffer, this.position - distance, result, 0, length);
				}
				else
				{
					int wrapped = distance - this.position;
					if (wrapped >= length)
					{
						Array.Copy(this.buffer, this.windowSize - wrapped, result, 0, length);
					}
					else
					{
						Array.Copy(this.buffer, this.windowSize - wrapped, result, 0, wrapped);
						Array.Copy(this.buffer, 0, result, wrapped, length - wrapped);
					}
				}
				return result;
			}

			private byte[] buffer;

			private int position;

			internal int windowSize;

			internal long totalWritten;
		}
	}
}
