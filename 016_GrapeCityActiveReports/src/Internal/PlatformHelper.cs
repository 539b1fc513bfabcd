using System;
using System.Security;
using System.Security.Permissions;
using System.Globalization;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Xml; 
using System.Runtime.CompilerServices;
using System.Text;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Rdl;
using Doc=GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Extensions for platform check
	/// </summary>
    internal static class PlatformHelper
	{
		/// <summary>
		/// Platform detection
		/// </summary>
		internal static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		private static bool? __isFullTrust;

		/// <summary>
		/// Determines if the execution environment is FullTrust.
		/// </summary>
		public static bool IsFullTrust
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Only a failed demand is cached; a successful check is recomputed on every call.
				if (__isFullTrust.HasValue)
					return __isFullTrust.Value;
				try
				{
					// Demanding unrestricted permissions throws SecurityException in partial
					// trust; if it passes, the domain's own trust flag decides the result.
					new PermissionSet(PermissionState.Unrestricted).Demand();
					return AppDomain.CurrentDomain.IsFullyTrusted;
				}
				catch (SecurityException)
				{
					__isFullTrust = false;
				}
				return __isFullTrust.Value;
			}
		}

		/// <summary>
		/// Scale of SizeF
		/// </summary>
		/// <param name="size"></param>
		/// <param name="scaleFactor"></param>
		/// <returns></returns>
		public static SizeF Scale(this SizeF size, float scaleFactor)
		{
			return new SizeF(size.Width * scaleFactor, size.Height * scaleFactor);
		}

		/// <summary>
		/// The low byte is red, then green, then blue, so 0x0000FF gives pure red; the top byte is
		/// ignored and alpha is always 255.
		/// </summary>
		internal static Color RGBIntToColor(int val)
		{
			return Color.FromArgb((val)&0xff, (val>>8)&0xff, (val>>16)&0xff);
		}
		
		internal static int ColorToRGBInt(Color color)
		{
			// Empty and Transparent are stored as white (0xFFFFFF), so reading one back yields
			// opaque white, not the original colour.
			if (color == Color.Empty || color == Color.Transparent)
				return 0xffffff;
			return color.R|(color.G<<8)|(color.B<<16);
		}
		
		#region Serialization utilities
		public static void WriteBoolAttr(XmlElement elm, string name, bool flag)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			attr.Value = flag ? "1" : "0";
			elm.Attributes.Append(attr);
		}

		public static void WriteStringAttr(XmlElement elm, string name, string val)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			attr.Value = val;
			elm.Attributes.Append(attr);
		}

		public static void WriteI4Attr(XmlElement elm, string name, int val)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			attr.Value = val.ToString();
			elm.Attributes.Append(attr);
		}

		public static void WriteLongAttr(XmlElement elm, string name, long val)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			attr.Value = val.ToString();
			elm.Attributes.Append(attr);
		}

		public static void WriteObjectAttr(XmlElement elm, string name, object val)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			attr.Value = val.ToString();
			elm.Attributes.Append(attr);
		}

		public static void WriteSingleAttr(XmlElement elm, string name, float val)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute(name);
			// Invariant culture keeps the decimal point stable, so ReadFloatAttribute can parse it
			// on any locale; WriteI4Attr and WriteLongAttr use the current culture.
			attr.Value = val.ToString(CultureInfo.InvariantCulture);
			elm.Attributes.Append(attr);
		}


		public static void WriteColorAttr(XmlElement elm, string name, Color color)
		{
			WriteI4Attr(elm, name, ColorToRGBInt(color));
		}

		public static void WriteFontAttr(XmlElement elm, Document.Drawing.Font font)
		{
			XmlAttribute attr = elm.OwnerDocument.CreateAttribute("Font");
			attr.Value = (String) font.Name;
			elm.Attributes.Append(attr);
			
			attr = elm.OwnerDocument.CreateAttribute("FontSize");
			attr.Value = (font.SizeInPoints).ToString(CultureInfo.InvariantCulture);
			elm.Attributes.Append(attr);

			// A regular style (0) writes no FontStyle attribute; ReadFont treats a missing
			// attribute as 0.
			if (font.Style != 0)
			{
				attr = elm.OwnerDocument.CreateAttribute("FontStyle");
				attr.Value = ((int) font.Style).ToString();
				elm.Attributes.Append(attr);
			}
		}
		#endregion

		#region DeSerialization utilities
		/// <summary>
		/// Reads Single Attribute from XML element
		/// </summary>
		/// <param name="controlNode">XmlNode</param>
		/// <param name="attributeName">Attribute Name</param>
		/// <param name="result">Result will be written here (0 if fail)</param>
		/// <returns>false if no attribute found or parsing failed</returns>
		public static bool ReadFloatAttribute(XmlNode controlNode, string attributeName, out float result)
		{
			XmlNode attrNode = controlNode.Attributes.GetNamedItem(attributeName);
			if (attrNode == null)
			{
				result = 0;
				return false;
			}
			return float.TryParse(attrNode.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		}


		/*Font attributes*/
		
		public static bool ReadFont(XmlNode controlNode, ref Document.Drawing.Font font)
		{
			// Returns false without touching font when either Font or FontSize is missing.
			XmlNode attrNode = controlNode.Attributes.GetNamedItem("Font");
			if (attrNode == null)
				return false;
			string fontName = attrNode.Value;
			
			attrNode = controlNode.Attributes.GetNamedItem("FontSize");
			if (attrNode == null)
				return false;

			float sizeInPoints = 0.0f;
			// When the invariant parse fails, the value is parsed again with the current culture;
			// this can throw FormatException.
			if (!float.TryParse(attrNode.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out sizeInPoints))
			{
				//For old previews, where saved with "r"
				sizeInPoints = Convert.ToSingle(attrNode.Value);
			}
			Doc.FontStyle fStyle;

			attrNode = controlNode.Attributes.GetNamedItem("FontStyle");
			if (attrNode == null)
				fStyle = 0;
			else
				fStyle = (Doc.FontStyle) int.Parse(attrNode.Value);

			font = new Doc.Font(fontName, sizeInPoints, fStyle);
			return true;
		}

		/// <summary>
		/// Returns the index of the first character not in the set, or -1 if all characters are
		/// allowed, including when searchStr is empty.
		/// </summary>
		private static int FindCharPosNotInSet(string searchStr, string setOfCharacters)
		{
			for (int index = 0; index < searchStr.Length; ++index)
			{
				if (setOfCharacters.IndexOf(searchStr[index]) == -1)
				{
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// Fills pagelist with page numbers from text such as "1,3-5", e.g. giving 1,3,4,5; returns
		/// false on null or bad input, and pagelist may then already hold some pages.
		/// </summary>
		public static bool ParseCommaDelimitedPageList(string rangeStr, ArrayList pagelist)
		{
			if (rangeStr == null)
				return false;

			// Cleared only after the null check, so a null input leaves the caller's list
			// unchanged.
			pagelist.Clear();

			// Valid chars are 0-9, comma, dash and space.  Nothing else can be found in the string.
			if (-1 != FindCharPosNotInSet(rangeStr, " 0123456789,-"))
			{
				return false;
			}

			// Parse the numbers and ranges.
			string subRangeStr = null;
			string remainingRangeStr = rangeStr;
			int commaIdx;

			// For each subpart between commas.
			do
			{
				// remainingRangeStr is suffix of the orig string, starting at each subpart
				// subRangeStr is substring of the orig string, from comma to comma
				commaIdx = remainingRangeStr.IndexOf(',');
				subRangeStr = null;
				if (commaIdx != -1)
				{
					// an empty subpart is skipped
					if (commaIdx == 0)
					{
						remainingRangeStr = remainingRangeStr.Substring(commaIdx + 1);
						continue;
					}
					subRangeStr = remainingRangeStr.Substring(0, commaIdx);
					remainingRangeStr = remainingRangeStr.Substring(commaIdx + 1);
					// a trailing comma ends the list
					if (remainingRangeStr.Length == 0)
					{
						remainingRangeStr = null;
						commaIdx = -1;
					}
				}
				else
				{
					subRangeStr = remainingRangeStr;
				}

				// figure out if there's a range like A-B or just one number
				int numEndIdx = subRangeStr.IndexOf('-');
				if (numEndIdx == -1)
				{
					// There is no dash in subparts.  This is a single number.
					int num;
					try
					{
						// An empty or all-space part such as "1, ,2" makes the conversion throw,
						// so the whole list is rejected.
						num = Convert.ToInt32(subRangeStr);
					}
					catch (Exception)
					{
						return false;
					}
					pagelist.Add(num);
					continue;
				}

				// If the dash is the first character, the subpart is skipped.
				if (0 == numEndIdx)
				{
					// A part like "-5" adds no pages but does not fail the parse.
					continue;
				}

				// This string is a range like A-B. A and B are our numbers.
				string numABeginStr = null;
				string numBEndStr = null;

				// parse out the numbers from the range string like "24-33" or "12-4"
				numABeginStr = subRangeStr.Substring(0, numEndIdx);
				// A is before the dash
				numBEndStr = subRangeStr.Substring(numEndIdx + 1);
				// B is after the dash

				// make out them as the whole numbers
				int bgnNum = 0;
				int endNum = 0;
				try
				{
					bgnNum = Convert.ToInt32(numABeginStr);
					endNum = Convert.ToInt32(numBEndStr);
				}
				catch (Exception)
				{
					return false;
				}

				// Loop through all numbers from min to max of A and B.
				// so for A-B as 24-33 or 12-4, we will expand to (24,25 or 4,5)...(32,33 or 11,12)
				for (int loopNum = Math.Min(bgnNum, endNum); loopNum <= Math.Max(bgnNum, endNum); ++loopNum)
				{
					pagelist.Add(loopNum);
				}
			}
			//we are done if there is no further comma
			while (commaIdx != -1);

			return true;
		}
		

		#region Xml Stuff
		public static string ReadCDataUTF8(XmlNode node)
		{
			if (node.ChildNodes.Count == 0)
				return null;
			XmlCDataSection cdata=node.ChildNodes[0] as XmlCDataSection;
			if (cdata != null)
			{
				try
				{
					// Encoding to UTF-8 and decoding again returns the CDATA text unchanged except
					// for invalid surrogates; only the first child is examined.
					byte[] barr=Encoding.UTF8.GetBytes(cdata.Data);
					return new String(Encoding.UTF8.GetChars(barr));
				}
				catch (Exception)
				{
				}
			}

			return null;
		}

		public static Byte[] ReadCDataToByteArray(XmlNode node)
		{
			if (node.ChildNodes.Count == 0)
				return null;

			XmlCDataSection cdata=node.ChildNodes[0] as XmlCDataSection;
			if (cdata != null)
			{
				try
				{
					return Encoding.UTF8.GetBytes(cdata.Data);
				}
				catch (Exception)
				{
				}
			}

			return null;
		}
		#endregion
	
		#region Hex utilities

		internal static class HexEncoder
		{
			static readonly char[] hexTable = new char[]{'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F'};
			static readonly int[] convTable;

			static HexEncoder()
			{
				convTable = new int[256];
				for (int i = 0; i < 256; i++) convTable[i] = 255;
				for (int i = '0'; i <= '9'; i++) convTable[i] = i - '0';
				for (int i = 'A'; i <= 'F'; i++) convTable[i] = i - 'A' + 10;
				for (int i = 'a'; i <= 'f'; i++) convTable[i] = i - 'a' + 10;
			}

			public static string Encode(Stream stm, long size = -1)
			{
				// A size of -1 means the bytes from the current position to the end; bytes are
				// consumed from the stream.
				if (size == -1)
					size = stm.Length - stm.Position;
				if (size == 0)
					return null;
				char[] chars = new char[2 * size];
				int j = 0;
				for (long i = 0; i < size; i++)
				{
					// ReadByte returns -1 at the end of the stream, and the cast turns that into
					// 0xFF.
					byte b = (byte) stm.ReadByte();
					chars[j++] = hexTable[(b >> 4) & 0xf];
					chars[j++] = hexTable[b & 0xf];
				}
				return new String(chars);
			}

			public static string Encode(byte[] array)
			{
				var size = array.Length;
				var chars = new char[2 * size];
				var j = 0;
				for (long i = 0; i < size; i++)
				{
					var b = array[i];
					chars[j++] = hexTable[(b >> 4) & 0xf];
					chars[j++] = hexTable[b & 0xf];
				}
				return new String(chars);
			}

			public static char[] EncodeASCII(string value)
			{
				if (string.IsNullOrEmpty(value))
					return new char[0];
				char[] chars = new char[value.Length * 2];
				int j = 0;
				for (int i = 0; i < value.Length; i++)
				{
					// Only the low byte of each character is kept, so non-ASCII characters lose
					// their high bits.
					byte b = (byte) value[i];
					chars[j++] = hexTable[(b >> 4) & 0xf];
					chars[j++] = hexTable[b & 0xf];
				}
				return chars;
			}

			public static Byte[] ConvertToBytes(string buffer)
			{
				// The array is sized for a string with no whitespace; when whitespace is skipped,
				// the tail stays zero-filled, with no count returned.
				Byte[] ret = new Byte[buffer.Length / 2];
				int count = 0;
				for (int i = 0; i < buffer.Length; i++)
				{
					byte din = (byte) buffer[i];
					byte value = (byte) convTable[din];
					// Tab, LF, CR and space between byte pairs are skipped; any other non-hex
					// character ends decoding and returns the bytes decoded so far.
					if (value == 255)
					{
						switch (din)
						{
							case 0x09: case 0x0a: case 0x0d: case 0x20:
								continue;
						}
						return ret;
					}
					value <<= 4;
					i++;
					// A character with a code above 255 is truncated by the byte cast before the
					// table lookup; an odd-length string reads past the end and throws.
					din = (byte) buffer[i];
					int ch = convTable[din];
					// An invalid second digit of a pair returns null, unlike an invalid first
					// digit.
					if (ch == 255)
						return null;
					value += (byte) ch;
					ret[count++] = value;
				}
				return ret;
			}

			public static MemoryStream ConvertToStream(string buffer, int offset = 0)
			{
				var size = buffer.Length - offset;
				// The capacity is twice the number of decoded bytes, since each byte takes two hex
				// characters.
				MemoryStream stm = new MemoryStream(size);
				for (int i = 0; i < size; i++)
				{
					byte din = (byte) buffer[i + offset];
					byte value = (byte) convTable[din];
					if (value == 255)
					{
						switch (din)
						{
							case 0x09: case 0x0a: case 0x0d: case 0x20:
								continue;
						}
						// The stream is rewound so callers can read it at once, as on a normal
						// finish.
						stm.Seek(0, SeekOrigin.Begin);
						return stm;
					}
					value <<= 4;
					din = (byte) buffer[++i + offset];
					int ch = convTable[din];
					if (ch == 255)
						return null;
					value += (byte) ch;
					stm.WriteByte(value);
				}
				stm.Seek(0, SeekOrigin.Begin);
				return stm;
			}
		}

	
		#endregion
		#endregion
	}
}
