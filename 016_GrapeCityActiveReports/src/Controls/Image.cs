/*
 * Wraps a report image so that it holds a decoded picture, the raw bytes it came from, or both,
 * and serializes it as a compact binary record. An already-decoded image gives its size and
 * resolution directly; SVG is the exception and is measured instead. Raw bytes are first passed
 * through the converter service to get a decoded form, and the size is then read from that form.
 * Saving can write a four-byte marker, then writes a one-byte format code, a 32-bit length and the
 * bytes. Loading reads that same layout and rebuilds the instance through the byte-stream
 * constructor, which also hashes the raw data.
 */
using System;
using System.IO;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.Documents.Svg;
using GrapeCity.ActiveReports.Rendering.Tools;

using ImageFormat = GrapeCity.ActiveReports.Document.Drawing.Imaging.ImageFormat;

namespace GrapeCity.ActiveReports.Controls
{
	#region Image

	/// <summary>
	/// <see cref="System.Drawing.Image"/> or <see cref="MemoryStream"/>
	/// </summary>
	[Serializable()]
	internal sealed class Image
	{
		#region Constants

		private const string MimeWmf = "image/wmf";
		private const string MimeEmf = "image/emf";

		/// <summary>
		/// Fallback resolution used when a source reports zero, and the resolution at which every
		/// SVG is measured.
		/// </summary>
		private const float DefaultResolution = 96;

		#endregion

		#region Fields

		/// <summary>
		/// Save(Stream) writes these bytes ahead of a record. Load compares them byte for byte when
		/// checkMagic is set and throws on a mismatch.
		/// </summary>
		private static readonly byte[] _magic = new byte[4] { 13, 13, 0, 0x04 };

		/// <summary>
		/// Acceptable result formats that TryConvertImage passes to the converter service for raw
		/// input.
		/// </summary>
		private static readonly Document.Drawing.Imaging.ImageFormat[] _allowedFormats = new Document.Drawing.Imaging.ImageFormat[]
		{
			Document.Drawing.Imaging.ImageFormat.Png,
			Document.Drawing.Imaging.ImageFormat.Jpeg,
			Document.Drawing.Imaging.ImageFormat.Emf,
			Document.Drawing.Imaging.ImageFormat.Wmf,
			Document.Drawing.Imaging.ImageFormat.Svg
		};

		/// <summary>
		/// Save picks the writer from RawFormat. EMF and WMF share one writer, which chooses the
		/// type byte itself. A format with no entry falls back to the PNG writer.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<Document.Drawing.Imaging.ImageFormat, Action<Image, BinaryWriter>> _formatMap =
			new System.Collections.Generic.Dictionary<Document.Drawing.Imaging.ImageFormat, Action<Image, BinaryWriter>>
			{
				{ Document.Drawing.Imaging.ImageFormat.Emf, (i, w) => i.SaveMetafile(w) },
				{ Document.Drawing.Imaging.ImageFormat.Wmf, (i, w) => i.SaveMetafile(w) },
				{ Document.Drawing.Imaging.ImageFormat.Png, (i, w) => i.SavePng(w) },
				{ Document.Drawing.Imaging.ImageFormat.Jpeg, (i, w) => i.SaveJpeg(w) },
				{ Document.Drawing.Imaging.ImageFormat.Svg, (i, w) => i.SaveSvg(w) },
			};

		/// <summary>
		/// Read by instance code only when saving an instance that has Value but no raw Stream, to
		/// re-encode the decoded image. It stays null for the parameterless constructor and for
		/// null input.
		/// </summary>
		private readonly IImageConverterService _imageConverterService;

		#endregion

		#region Properties

		/// <summary>
		/// Hash of the raw bytes from CalculateImageHash. It stays null when the constructor
		/// received null or the parameterless constructor was used.
		/// </summary>
		internal byte[] ImageHash { get; } = null;

		/// <summary>
		/// Image Stream
		/// </summary>
		internal MemoryStream Stream { get; } = null;

		/// <summary>
		/// Image
		/// </summary>
		public Document.Drawing.Image Value { get; }

		/// <summary>
		/// Stays 0, like Height and both resolutions, when the byte-stream constructor could not
		/// convert or measure the data.
		/// </summary>
		public int Width { get; private set; } = 0;

		public int Height { get; private set; } = 0;

		public float HorizontalResolution { get; private set; } = 0;

		public float VerticalResolution { get; private set; } = 0;

		/// <summary>
		/// Stays PNG when conversion fails, so Save then writes the raw Stream through the PNG
		/// writer.
		/// </summary>
		public ImageFormat RawFormat { get; } = ImageFormat.Png;

		/// <summary>
		/// Set from a record's type code by Load, or derived from RawFormat. It is NotSet until one
		/// of these assigns it.
		/// </summary>
		public SupportedImageFormat SupportedImageType { get; } = SupportedImageFormat.NotSet;

		#endregion

		/// <summary>
		/// Leaves Value and Stream null, so ToString reports "(None)".
		/// </summary>
		internal Image() { }

		/// <summary>
		/// Converts a System.Drawing image to the document image type, then follows the
		/// document-image constructor.
		/// </summary>
		internal Image(System.Drawing.Image image, IImageConverterService imageConverterService)
			:this(ImageFormatHelper.ToInternalImage(image), imageConverterService)
		{
		}

		internal Image(Document.Drawing.Image image, IImageConverterService imageConverterService)
		{
			// A null image leaves every member at its default, including a null converter service.
			if (image == null)
				return;

			_imageConverterService = imageConverterService;
			
			Value = image;

			// SVG size comes from measuring the document. Other formats take size from Value and
			// replace a zero resolution with the default.
			if (!SetImageSizeIfSvg(new MemoryStream(image.Data), image.RawFormat))
			{
				Height = Value.Height;
				Width = Value.Width;
				HorizontalResolution = Value.HorizontalResolution == 0 ? DefaultResolution : Value.HorizontalResolution;
				VerticalResolution = Value.VerticalResolution == 0 ? DefaultResolution : Value.VerticalResolution;
			}

			RawFormat = Value.RawFormat;

			// Gives Save raw bytes to write verbatim, so a decoded image is not re-encoded on
			// save.
			Stream = new MemoryStream(Value.Data);
			Stream.Position = 0;
			ImageHash = CalculateImageHash(Stream);
			SupportedImageType = GetSupportedImageType(Value.RawFormat);

		}

		/// <summary>
		/// Returns false for anything but SVG. For SVG it measures at the default resolution and
		/// rounds; for example, a measured 100.6 by 50.4 becomes Width 101 and Height 50.
		/// </summary>
		private bool SetImageSizeIfSvg(MemoryStream stream, Document.Drawing.Imaging.ImageFormat format)
		{
			var isSvg = format.Guid == ImageFormat.Svg.Guid;
			
			if (!isSvg)
				return false;

			var size = GetSvgImageSize(stream);

			Width = Convert.ToInt32(size.Width);
			Height = Convert.ToInt32(size.Height);
			HorizontalResolution = DefaultResolution;
			VerticalResolution = DefaultResolution;
			
			return true;
		}

		private static System.Drawing.SizeF GetSvgImageSize(Stream stream)
		{
			using (var svg = GcSvgDocument.FromStream(stream.MakeUndisposable()))
			{
				// Measures at the origin at the default resolution and returns the size of the
				// resulting bounds.
				System.Drawing.RectangleF bounds = svg.Measure(System.Drawing.PointF.Empty, DefaultResolution);
				return bounds.Size;
			}
		}

		/// <summary>
		/// The stream is kept as given, and the hash is taken before conversion; CalculateImageHash
		/// restores the position. If conversion or measuring fails, Stream and the hash are still
		/// set while Value stays null. ToString then reports "(Stream)", and Save still writes the
		/// bytes unchanged.
		/// </summary>
		internal Image(MemoryStream stream, IImageConverterService imageConverterService)
		{
			if (stream == null)
				return;

			_imageConverterService = imageConverterService;

			Stream = stream;

			ImageHash = CalculateImageHash(Stream);
			if (TryConvertImage(Stream, out var image, imageConverterService) && TryGetImageInfo(image, out var info))
			{
				Value = image;
				Height = info.Height;
				Width = info.Width;
				HorizontalResolution = info.HorizontalResolution;
				VerticalResolution = info.VerticalResolution;
				RawFormat = Value.RawFormat;
				SupportedImageType = GetSupportedImageType(Value.RawFormat);
			}
		}

		internal Image(MemoryStream stream, SupportedImageFormat format, IImageConverterService imageConverterService) :
			this(stream, imageConverterService)
		{
			// Runs after the chained constructor, so it overrides the code derived from RawFormat.
			// Load relies on this to keep the code read from a record even when conversion failed.
			SupportedImageType = format;
		}

		/// <summary>
		/// Returns a short description of the content
		/// </summary>
		public override string ToString()
		{
			// Value is checked first, so an instance that has both reports "(Image)".
			if (Value != null)
				return "(Image)";
			else if (Stream != null)
				return "(Stream)";
			else
				return "(None)";
		}

		/// <summary>
		/// Create <see cref="Image"/> from <see cref="Stream"/>
		/// </summary>
		public static Image FromStream(Stream stream, IImageConverterService imageConverterService)
		{
			// Copies stream.Length bytes into a new buffer, so the caller's stream is not kept by
			// the new instance.
			return new Image(new MemoryStream(ReadWholeStream(stream)), imageConverterService);
		}

		/// <summary>
		/// Save to Stream
		/// </summary>
		internal void Save(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);

			// Writes the marker first, giving the layout that LoadFrom(Stream, true) expects.
			Save(writer, true);
		}

		/// <summary>
		/// Save to Stream
		/// </summary>
		internal void Save(BinaryWriter writer, bool writeMagic)
		{
			// Without the marker, the record matches what LoadFrom(BinaryReader) reads. With it,
			// the record matches LoadFrom(Stream, true).
			if (writeMagic)
				writer.Write(_magic);


			// For a format with no entry, the PNG writer is used, and it writes the raw Stream
			// bytes unchanged when present.
			if (_formatMap.TryGetValue(RawFormat, out var saveFunction) == false)
			{
				saveFunction = _formatMap[Document.Drawing.Imaging.ImageFormat.Png];
			}
			saveFunction(this, writer);
		}

		/// <summary>
		/// Load from Stream
		/// </summary>
		internal static Image LoadFrom(Stream stream, bool bCheckMagic, IImageConverterService imageConverterService)
		{
			return Load(stream, bCheckMagic, imageConverterService);
		}

		/// <summary>
		/// Load from Stream
		/// </summary>
		internal static Image LoadFrom(BinaryReader reader, IImageConverterService imageConverterService)
		{
			return Load(reader, imageConverterService);
		}

		/// <summary>
		/// These values are the type bytes written to and read from records, so existing numbers
		/// must keep their values. No save method writes NotSet, and Load rejects it.
		/// </summary>
		internal enum SupportedImageFormat : byte
		{
			Jpg = 0,
			Emf = 1,
			Png = 2,
			Wmf = 3,
			Svg = 4,
			NotSet = 255,
		}

		#region Private

		#region Read/Write/Compare Raw data

		/// <summary>
		/// Reads the given number of bytes from the stream
		/// </summary>
		/// <param name="bytesToRead">the number of bytes to read</param>
		private static byte[] ReadFirstNBytesFromStream(Stream stream, int bytesToRead)
		{
			byte[] retVal = new byte[bytesToRead];
			stream.Read(retVal, 0, bytesToRead);
			return retVal;
		}

		private static byte[] ReadWholeStream(Stream stream)
		{
			return ReadFirstNBytesFromStream(stream, (int)stream.Length);
		}

		private static void StoreWholeStream(MemoryStream streamToStore, BinaryWriter writer)
		{
			// Record body is a 32-bit length followed by the bytes. ToArray returns the whole
			// buffer whatever the stream's Position is.
			writer.Write(Convert.ToInt32(streamToStore.Length));
			writer.Write(streamToStore.ToArray());
		}

		#endregion

		#region Image to/from stream

		private void WriteImageAs(Document.Drawing.Image image, Document.Drawing.Imaging.ImageFormat format, BinaryWriter writer)
		{
			using (var memoryStream = new MemoryStream(image.Data))
			{
				// Asks the converter for the target format. If it returns no stream, the original
				// bytes are written under the requested type code.
				StoreWholeStream(_imageConverterService.Convert(memoryStream, new[] { format }, true).MemoryStream ?? memoryStream, writer);
			}
		}

		#endregion

		#region Save and Load by specific formats

		/// <summary>
		/// Saves Jpeg stream to binary stream
		/// </summary>
		/// <param name="writer">Target Stream</param>
		private void SaveJpeg(BinaryWriter writer)
		{
			// Write the image type as one byte
			writer.Write((byte)SupportedImageFormat.Jpg);

			// A raw Stream is preferred. Re-encoding happens only for an instance that has just a
			// decoded image.
			if (Stream != null)
				StoreWholeStream(Stream, writer);
			else
				WriteImageAs(Value, Document.Drawing.Imaging.ImageFormat.Jpeg, writer);
		}
		
		/// <summary>
		/// Saves SVG stream to binary stream
		/// </summary>
		/// <param name="writer">Target Stream</param>
		private void SaveSvg(BinaryWriter writer)
		{
			// Write the image type as one byte and the length as four bytes.
			writer.Write((byte)SupportedImageFormat.Svg);

			if (Stream != null)
				StoreWholeStream(Stream, writer);
		}

		/// <summary>
		/// Saves metafile image to binary stream
		/// </summary>
		/// <param name="writer">Target stream</param>
		private void SaveMetafile(BinaryWriter writer)
		{
			// WMF is chosen when the stored code or the decoded format says WMF, otherwise EMF.
			// For example, an EMF loaded from a record coded Wmf is written back as Wmf.
			SupportedImageFormat format = (SupportedImageType == SupportedImageFormat.Wmf || Value.RawFormat.Guid == ImageFormat.Wmf.Guid)
				? SupportedImageFormat.Wmf
				: SupportedImageFormat.Emf;

			writer.Write((byte)format);

			if (Stream != null)
			{
				StoreWholeStream(Stream, writer);
			}

			else
				using (var memoryStream = new MemoryStream(Value.Data))
				{
					// The conversion target follows SupportedImageType only. The original bytes
					// are written if the converter returns no stream.
					StoreWholeStream(
						_imageConverterService
						.Convert(memoryStream, new[] { SupportedImageType == SupportedImageFormat.Wmf ? Document.Drawing.Imaging.ImageFormat.Wmf : Document.Drawing.Imaging.ImageFormat.Emf }, true)
						.MemoryStream ?? memoryStream, writer);
				}
		}

		/// <summary>
		/// Saves png image to binary stream
		/// </summary>
		/// <param name="writer">Target Stream</param>
		private void SavePng(BinaryWriter writer)
		{
			// Write the image type as one byte and the length as int (4 bytes)
			writer.Write((byte)SupportedImageFormat.Png);

			// Also serves every format that has no writer of its own in the format map.
			if (Stream != null)
			{
				StoreWholeStream(Stream, writer);
			}
			else
			{
				WriteImageAs(Value, Document.Drawing.Imaging.ImageFormat.Png, writer);
			}
		}



		#endregion

		#region Image data processing helpers

		/// <summary>
		/// When the converter reports SVG, the image is built from the original stream with the
		/// measured size at the default resolution. Otherwise the converted stream is used. Returns
		/// false for null input or when no converted stream comes back.
		/// </summary>
		private static bool TryConvertImage(MemoryStream stream, out Document.Drawing.Image image, IImageConverterService imageConverterService)
		{
			image = null;

			if (stream != null)
			{
				ImageData imageData = imageConverterService.Convert(stream, _allowedFormats, true);

				if (imageData.ImageFormat != null && imageData.ImageFormat.Guid.Equals(Document.Drawing.Imaging.ImageFormat.Svg.Guid))
				{
					var size = GetSvgImageSize(stream);
					image = Document.Drawing.Image.FromStream(stream, imageData.ImageFormat,  Convert.ToInt32(size.Width), Convert.ToInt32(size.Height), DefaultResolution, DefaultResolution);
				}
				else if (imageData.MemoryStream != null)
				{
					image = Document.Drawing.Image.FromStream(imageData.MemoryStream);
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Carries size and resolution from TryGetImageInfo to the constructor, which copies them
		/// into the properties.
		/// </summary>
		private struct ImageInfo2
		{
			public float HorizontalResolution;
			public float VerticalResolution;
			public int Height;
			public int Width;
		}

		/// <summary>
		/// Returns false only for a null image. Zero resolutions become the default; for example, 0
		/// by 72 becomes 96 by 72.
		/// </summary>
		private static bool TryGetImageInfo(Document.Drawing.Image image, out ImageInfo2 info)
		{
			if (image == null)
			{
				info = new ImageInfo2();
				return false;
			}
			else
			{
				int width = image.Width;
				info.Height = image.Height;
				info.VerticalResolution = image.VerticalResolution;
				info.HorizontalResolution = image.HorizontalResolution;

				// Because && binds tighter than ||, every WMF takes this branch, and an EMF takes
				// it only when its size is empty. In this branch System.Drawing decodes the bytes
				// to supply size and resolution.
				if (image.Size.IsEmpty && image.RawFormat == Document.Drawing.Imaging.ImageFormat.Emf ||
				                       image.RawFormat == Document.Drawing.Imaging.ImageFormat.Wmf)
				{
					using (MemoryStream memoryStream = new MemoryStream(image.Data))
					{
						System.Drawing.Image img = System.Drawing.Image.FromStream(memoryStream);
						info.Width = img.Width;
						info.Height = img.Height;
						info.VerticalResolution = img.VerticalResolution;
						info.HorizontalResolution = img.HorizontalResolution;
					}
				}
				else
				{
					info.Width = width;
				}

				if (info.HorizontalResolution == 0f)
				{
					info.HorizontalResolution = DefaultResolution;
				}

				if (info.VerticalResolution == 0f)
				{
					info.VerticalResolution = DefaultResolution;
				}
			}

			return true;
		}

		#endregion

		#region Utils

		/// <summary>
		/// Compare to Array
		/// </summary>
		/// <param name="expected">Expected Array</param>
		/// <param name="tested"> Array for test</param>
		/// <returns>
		/// True, when are equal
		/// False, isn't equal
		/// </returns>
		private static bool IsArraysMatch(byte[] expected, byte[] tested)
		{
			//The arrays have different lengths
			if (tested.Length != expected.Length)
				return false;

			// Lengths are compared first so that indexing stays in range. The loop returns false
			// at the first differing byte.
			int i;
			//Comparing...
			for (i = 0; i < expected.Length; i++)
			{
				if (tested[i] != expected[i])
					return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Internal method that loads Image
		/// </summary>
		/// <param name="stream">Source Stream</param>
		/// <param name="checkMagic">Check magic bytes</param>
		private static Image Load(Stream stream, bool checkMagic, IImageConverterService imageConverterService)
		{
			if (checkMagic)
			{
				byte[] magicCheck = new byte[_magic.Length];
				// Reads exactly the marker's length before the type byte, so the record reader
				// starts on the format code.
				stream.Read(magicCheck, 0, _magic.Length);

				// if magic separator doesn't match, throw an exception
				if (!IsArraysMatch(_magic, magicCheck))
					throw new ApplicationException("Magic number is incorrect");
			}

			// Disposing the reader also closes the caller's stream.
			using (BinaryReader binaryReader = new BinaryReader(stream))
			{
				return Load(binaryReader, imageConverterService);
			}
		}

		/// <summary>
		/// Load the image from the reader.
		/// </summary>
		private static Image Load(BinaryReader reader, IImageConverterService imageConverterService)
		{
			// The type byte comes first, then the length and the bytes. For example, code 2 with
			// length 1000 yields an image coded Png, built from the next 1000 bytes. An unknown
			// code such as 255 throws InvalidDataException.
			SupportedImageFormat verificationData = (SupportedImageFormat)reader.ReadByte();
			switch (verificationData)
			{
				case SupportedImageFormat.Emf:
				case SupportedImageFormat.Png:
				case SupportedImageFormat.Wmf:
				case SupportedImageFormat.Jpg:
				case SupportedImageFormat.Svg:

					int length = reader.ReadInt32();
					byte[] data = reader.ReadBytes(length);

					return new Image(new MemoryStream(data), verificationData, imageConverterService);
				default:
					throw new InvalidDataException("Unknown type of image: " + verificationData);
			}
		}

		/// <summary>
		/// Hashes from position 0, then restores the original position so callers see the stream
		/// unchanged. Null input gives an empty array.
		/// </summary>
		private static byte[] CalculateImageHash(Stream stream)
		{
			if (stream == null)
				return new byte[0];
			var initialPosition = stream.Position;
			stream.Position = 0;
			var calculatedHash = HashCalculator.ComputeSimpleHash(stream);
			stream.Position = initialPosition;
			return calculatedHash;
		}

			/// <summary>
			/// Matches formats by Guid. Anything other than JPEG, EMF, WMF or SVG is coded as PNG,
			/// in line with Save's fallback to the PNG writer.
			/// </summary>
			private static SupportedImageFormat GetSupportedImageType(ImageFormat format)
			{
				if (format.Guid == ImageFormat.Jpeg.Guid)
				{
					return SupportedImageFormat.Jpg;
				}
				else if (format.Guid == ImageFormat.Emf.Guid)
				{
					return SupportedImageFormat.Emf;
				}
				else if (format.Guid == ImageFormat.Wmf.Guid)
				{
					return SupportedImageFormat.Wmf;
				}
				else if (format.Guid == ImageFormat.Svg.Guid)
				{
					return SupportedImageFormat.Svg;
				}
				else
				{
					return SupportedImageFormat.Png;
				}
			}

			#endregion
		}
	#endregion
}
