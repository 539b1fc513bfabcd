/*
 * Supplies paper sizes without consulting any printer. A fixed table of standard paper kinds, each
 * with a display name from PaperSizeNameResolver and dimensions in hundredths of an inch, is built
 * on first access and kept in a static collection shared by every instance. The default paper is
 * the table's first entry. The current paper is a separate per-instance value that starts as
 * Letter and changes only through the PaperSize setter. Width and height are reported in inches by
 * dividing the current paper's dimensions by 100.
 */
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Win.Printing;

namespace GrapeCity.ActiveReports.Win.Internal
{
	using PrinterSettings = System.Drawing.Printing.PrinterSettings;
	/// <summary>
	/// Like the PrintDocument-backed provider it derives from PaperSizeProviderBase, but nothing
	/// here reads printer settings, so the same list and sizes come back whether or not a printer
	/// is available.
	/// </summary>
	internal class VirtualPaperSizeProvider : PaperSizeProviderBase
	{
		/// <summary>
		/// Left null until PaperSizes is first read, then reused by all instances, so the name
		/// resolver normally runs over the table once rather than once per provider.
		/// </summary>
		private static PrinterSettings.PaperSizeCollection _virtualPaperSizes;
		/// <summary>
		/// Current paper for this instance, starting as Letter at 850 by 1100, which PaperWidth and
		/// PaperHeight turn into 8.5 by 11 inches. Its name is the fixed text Letter rather than a
		/// resolved name, and it is a separate object from the table's Letter entry.
		/// </summary>
		private PaperSize _virtualPaperSize = new DDPaperSize(PaperKind.Letter, "Letter", 850, 1100);

		public override PaperSize DefaultPaperSize
		{
			// Element 0 of the table is the Letter entry, so the default is Letter, cached in the
			// inherited field after the first read; reordering GetVirtualPaperSizes would change
			// which paper becomes the default.
			get => _defaultPaperSize ?? (_defaultPaperSize = PaperSizes[0]);
		}

		/// <summary>
		/// Builds the collection from the array on the first read and returns that same collection
		/// afterwards; because the field is static, any change made to it is seen by every
		/// provider.
		/// </summary>
		public override PrinterSettings.PaperSizeCollection PaperSizes => _virtualPaperSizes ?? (_virtualPaperSizes = new PrinterSettings.PaperSizeCollection(GetVirtualPaperSizes()));

		/// <summary>
		/// Divides hundredths of an inch by 100, so an A4 entry at 827 gives 8.27 inches. The
		/// CSheet, DSheet and ESheet entries carry 0 by 0, so selecting one of them yields 0 for
		/// both width and height.
		/// </summary>
		public override float PaperWidth => _virtualPaperSize.Width / 100f;

		/// <summary>
		/// Same conversion for height: A4 at 1169 gives 11.69 inches, Ledger at 1100 gives 11.
		/// </summary>
		public override float PaperHeight => _virtualPaperSize.Height / 100f;

		/// <summary>
		/// Stores the given value without checking it against PaperSizes and leaves the cached
		/// default untouched; later reads of PaperWidth and PaperHeight use this value directly.
		/// </summary>
		public override PaperSize PaperSize { get => _virtualPaperSize; set => _virtualPaperSize = value; }

		/// <summary>
		/// Returns the fixed catalogue of paper kinds, each given as kind, display name, width,
		/// then height in hundredths of an inch. Ledger and the rotated kinds, such as A3Rotated at
		/// 1654 by 1169, list the larger dimension first, so orientation is carried by the numbers
		/// themselves. Several kinds share dimensions, for example Letter, LetterSmall and Note at
		/// 850 by 1100.
		/// </summary>
		private static PaperSize[] GetVirtualPaperSizes()
		{
			// One resolver supplies the display names for every entry except the last, Custom,
			// whose name is the fixed text ARCustomForm.
			var paperSizeResolver = new PaperSizeNameResolver();

			// Allocates a new array on each call, and PaperSizes calls this only while its static
			// field is null. Letter must stay first here because DefaultPaperSize takes element 0.
			return new PaperSize[]
			{
				new DDPaperSize(PaperKind.Letter, paperSizeResolver.ResolvePaperName(PaperKind.Letter), 850, 1100),
				new DDPaperSize(PaperKind.LetterSmall, paperSizeResolver.ResolvePaperName(PaperKind.LetterSmall), 850, 1100),
				new DDPaperSize(PaperKind.Tabloid, paperSizeResolver.ResolvePaperName(PaperKind.Tabloid), 1100, 1700),
				new DDPaperSize(PaperKind.Ledger, paperSizeResolver.ResolvePaperName(PaperKind.Ledger), 1700, 1100),
				new DDPaperSize(PaperKind.Legal, paperSizeResolver.ResolvePaperName(PaperKind.Legal), 850, 1400),
				new DDPaperSize(PaperKind.Statement, paperSizeResolver.ResolvePaperName(PaperKind.Statement), 550, 850),
				new DDPaperSize(PaperKind.Executive, paperSizeResolver.ResolvePaperName(PaperKind.Executive), 725, 1050),
				new DDPaperSize(PaperKind.A3, paperSizeResolver.ResolvePaperName(PaperKind.A3), 1169, 1654),
				new DDPaperSize(PaperKind.A4, paperSizeResolver.ResolvePaperName(PaperKind.A4), 827, 1169),
				new DDPaperSize(PaperKind.A4Small, paperSizeResolver.ResolvePaperName(PaperKind.A4Small), 827, 1169),
				new DDPaperSize(PaperKind.A5, paperSizeResolver.ResolvePaperName(PaperKind.A5), 583, 827),
				new DDPaperSize(PaperKind.B4, paperSizeResolver.ResolvePaperName(PaperKind.B4), 1012, 1433),
				new DDPaperSize(PaperKind.B5, paperSizeResolver.ResolvePaperName(PaperKind.B5), 717, 1012),
				new DDPaperSize(PaperKind.Folio, paperSizeResolver.ResolvePaperName(PaperKind.Folio), 850, 1300),
				new DDPaperSize(PaperKind.Quarto, paperSizeResolver.ResolvePaperName(PaperKind.Quarto), 846, 1083),
				new DDPaperSize(PaperKind.Standard10x14, paperSizeResolver.ResolvePaperName(PaperKind.Standard10x14), 1000, 1400),
				new DDPaperSize(PaperKind.Standard11x17, paperSizeResolver.ResolvePaperName(PaperKind.Standard11x17), 1100, 1700),
				new DDPaperSize(PaperKind.Note, paperSizeResolver.ResolvePaperName(PaperKind.Note), 850, 1100),
				new DDPaperSize(PaperKind.Number9Envelope, paperSizeResolver.ResolvePaperName(PaperKind.Number9Envelope), 388, 888),
				new DDPaperSize(PaperKind.Number10Envelope, paperSizeResolver.ResolvePaperName(PaperKind.Number10Envelope), 413, 950),
				new DDPaperSize(PaperKind.Number11Envelope, paperSizeResolver.ResolvePaperName(PaperKind.Number11Envelope), 450, 1038),
				new DDPaperSize(PaperKind.Number12Envelope, paperSizeResolver.ResolvePaperName(PaperKind.Number12Envelope), 475, 1100),
				new DDPaperSize(PaperKind.Number14Envelope, paperSizeResolver.ResolvePaperName(PaperKind.Number14Envelope), 500, 1150),
				new DDPaperSize(PaperKind.CSheet, paperSizeResolver.ResolvePaperName(PaperKind.CSheet), 0, 0),
				new DDPaperSize(PaperKind.DSheet, paperSizeResolver.ResolvePaperName(PaperKind.DSheet), 0, 0),
				new DDPaperSize(PaperKind.ESheet, paperSizeResolver.ResolvePaperName(PaperKind.ESheet), 0, 0),
				new DDPaperSize(PaperKind.DLEnvelope, paperSizeResolver.ResolvePaperName(PaperKind.DLEnvelope), 433, 866),
				new DDPaperSize(PaperKind.C5Envelope, paperSizeResolver.ResolvePaperName(PaperKind.C5Envelope), 638, 902),
				new DDPaperSize(PaperKind.C3Envelope, paperSizeResolver.ResolvePaperName(PaperKind.C3Envelope), 1276, 1803),
				new DDPaperSize(PaperKind.C4Envelope, paperSizeResolver.ResolvePaperName(PaperKind.C4Envelope), 902, 1276),
				new DDPaperSize(PaperKind.C6Envelope, paperSizeResolver.ResolvePaperName(PaperKind.C6Envelope), 449, 638),
				new DDPaperSize(PaperKind.C65Envelope, paperSizeResolver.ResolvePaperName(PaperKind.C65Envelope), 449, 902),
				new DDPaperSize(PaperKind.B4Envelope, paperSizeResolver.ResolvePaperName(PaperKind.B4Envelope), 984, 1390),
				new DDPaperSize(PaperKind.B5Envelope, paperSizeResolver.ResolvePaperName(PaperKind.B5Envelope), 693, 984),
				new DDPaperSize(PaperKind.B6Envelope, paperSizeResolver.ResolvePaperName(PaperKind.B6Envelope), 693, 492),
				new DDPaperSize(PaperKind.ItalyEnvelope, paperSizeResolver.ResolvePaperName(PaperKind.ItalyEnvelope), 433, 906),
				new DDPaperSize(PaperKind.MonarchEnvelope, paperSizeResolver.ResolvePaperName(PaperKind.MonarchEnvelope), 388, 750),
				new DDPaperSize(PaperKind.PersonalEnvelope, paperSizeResolver.ResolvePaperName(PaperKind.PersonalEnvelope), 362, 650),
				new DDPaperSize(PaperKind.USStandardFanfold, paperSizeResolver.ResolvePaperName(PaperKind.USStandardFanfold), 1487, 1100),
				new DDPaperSize(PaperKind.GermanStandardFanfold, paperSizeResolver.ResolvePaperName(PaperKind.GermanStandardFanfold), 850, 1200),
				new DDPaperSize(PaperKind.GermanLegalFanfold, paperSizeResolver.ResolvePaperName(PaperKind.GermanLegalFanfold), 850, 1300),
				new DDPaperSize(PaperKind.IsoB4, paperSizeResolver.ResolvePaperName(PaperKind.IsoB4), 984, 1390),
				new DDPaperSize(PaperKind.JapanesePostcard, paperSizeResolver.ResolvePaperName(PaperKind.JapanesePostcard), 394, 583),
				new DDPaperSize(PaperKind.JapanesePostcardRotated, paperSizeResolver.ResolvePaperName(PaperKind.JapanesePostcardRotated), 583, 394),
				new DDPaperSize(PaperKind.Standard9x11, paperSizeResolver.ResolvePaperName(PaperKind.Standard9x11), 900, 1100),
				new DDPaperSize(PaperKind.Standard10x11, paperSizeResolver.ResolvePaperName(PaperKind.Standard10x11), 1000, 1100),
				new DDPaperSize(PaperKind.Standard15x11, paperSizeResolver.ResolvePaperName(PaperKind.Standard15x11), 1500, 1100),
				new DDPaperSize(PaperKind.InviteEnvelope, paperSizeResolver.ResolvePaperName(PaperKind.InviteEnvelope), 866, 866),
				new DDPaperSize(PaperKind.LetterExtra, paperSizeResolver.ResolvePaperName(PaperKind.LetterExtra), 950, 1200),
				new DDPaperSize(PaperKind.LegalExtra, paperSizeResolver.ResolvePaperName(PaperKind.LegalExtra), 950, 1500),
				new DDPaperSize(PaperKind.TabloidExtra, paperSizeResolver.ResolvePaperName(PaperKind.TabloidExtra), 1169, 1800),
				new DDPaperSize(PaperKind.A4Extra, paperSizeResolver.ResolvePaperName(PaperKind.A4Extra), 927, 1269),
				new DDPaperSize(PaperKind.LetterTransverse, paperSizeResolver.ResolvePaperName(PaperKind.LetterTransverse), 850, 1100),
				new DDPaperSize(PaperKind.A4Transverse, paperSizeResolver.ResolvePaperName(PaperKind.A4Transverse), 827, 1169),
				new DDPaperSize(PaperKind.LetterExtraTransverse, paperSizeResolver.ResolvePaperName(PaperKind.LetterExtraTransverse), 950, 1200),
				new DDPaperSize(PaperKind.APlus, paperSizeResolver.ResolvePaperName(PaperKind.APlus), 893, 1401),
				new DDPaperSize(PaperKind.BPlus, paperSizeResolver.ResolvePaperName(PaperKind.BPlus), 1200, 1917),
				new DDPaperSize(PaperKind.LetterPlus, paperSizeResolver.ResolvePaperName(PaperKind.LetterPlus), 850, 1269),
				new DDPaperSize(PaperKind.A4Plus, paperSizeResolver.ResolvePaperName(PaperKind.A4Plus), 826, 1300),
				new DDPaperSize(PaperKind.A5Transverse, paperSizeResolver.ResolvePaperName(PaperKind.A5Transverse), 583, 827),
				new DDPaperSize(PaperKind.B5Transverse, paperSizeResolver.ResolvePaperName(PaperKind.B5Transverse), 717, 1012),
				new DDPaperSize(PaperKind.A3Extra, paperSizeResolver.ResolvePaperName(PaperKind.A3Extra), 1269, 1753),
				new DDPaperSize(PaperKind.A3Rotated, paperSizeResolver.ResolvePaperName(PaperKind.A3Rotated), 1654, 1169),
				new DDPaperSize(PaperKind.A5Extra, paperSizeResolver.ResolvePaperName(PaperKind.A5Extra), 683, 926),
				new DDPaperSize(PaperKind.B5Extra, paperSizeResolver.ResolvePaperName(PaperKind.B5Extra), 793, 1085),
				new DDPaperSize(PaperKind.A2, paperSizeResolver.ResolvePaperName(PaperKind.A2), 1653, 2339),
				new DDPaperSize(PaperKind.A3Transverse, paperSizeResolver.ResolvePaperName(PaperKind.A3Transverse), 1169, 1654),
				new DDPaperSize(PaperKind.A3ExtraTransverse, paperSizeResolver.ResolvePaperName(PaperKind.A3ExtraTransverse), 1269, 1753),
				new DDPaperSize(PaperKind.A6, paperSizeResolver.ResolvePaperName(PaperKind.A6), 413, 582),
				new DDPaperSize(PaperKind.A6Rotated, paperSizeResolver.ResolvePaperName(PaperKind.A6Rotated), 582, 413),
				new DDPaperSize(PaperKind.A5Rotated, paperSizeResolver.ResolvePaperName(PaperKind.A5Rotated), 827, 583),
				new DDPaperSize(PaperKind.B4JisRotated, paperSizeResolver.ResolvePaperName(PaperKind.B4JisRotated), 1433, 1012),
				new DDPaperSize(PaperKind.B5JisRotated, paperSizeResolver.ResolvePaperName(PaperKind.B5JisRotated), 1012, 717),
				new DDPaperSize(PaperKind.B6Jis, paperSizeResolver.ResolvePaperName(PaperKind.B6Jis), 504, 717),
				new DDPaperSize(PaperKind.B6JisRotated, paperSizeResolver.ResolvePaperName(PaperKind.B6JisRotated), 717, 504),
				new DDPaperSize(PaperKind.Standard12x11, paperSizeResolver.ResolvePaperName(PaperKind.Standard12x11), 1200, 1100),
				new DDPaperSize(PaperKind.Custom, "ARCustomForm", 1200, 1100),
			};
		}
	}
}
