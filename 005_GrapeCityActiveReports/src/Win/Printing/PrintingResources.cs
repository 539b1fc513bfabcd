/*
 * Gives localized display strings for paper sizes out of the resources embedded in this assembly.
 * One ResourceManager is created on first use of any string and then kept for the life of the
 * process. Each string property asks it for the key spelled like the property, in the culture held
 * by Culture. Nothing caches the strings themselves, so a new Culture takes effect on the very
 * next read. Lookup falls back through parent cultures to the neutral resources, and a key found
 * in none of them gives null rather than an exception.
 */
using System.Globalization;
using System.Resources;

namespace GrapeCity.ActiveReports.Win.Printing
{
	/// <summary>
	/// Display names of the paper sizes, read from PrintingResources.resx.
	/// </summary>
	internal static class PrintingResources
	{
		/// <summary>
		/// Null until ResourceManager is first read; after that it holds the single instance that
		/// every property below uses.
		/// </summary>
		private static ResourceManager _resourceManager;

		/// <summary>
		/// The ?? assignment builds the manager only while the field is still null, so later reads
		/// return the same instance. The base name must equal the namespace-qualified name the
		/// .resx is embedded under, and the assembly argument ties lookup to this assembly and its
		/// satellite assemblies. A wrong base name does not fail here: the first GetString call
		/// throws MissingManifestResourceException instead.
		/// </summary>
		internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("GrapeCity.ActiveReports.Win.Printing.PrintingResources", typeof(PrintingResources).Assembly));

		/// <summary>
		/// Null by default, in which case GetString uses the current UI culture of the calling
		/// thread. Being static, a value set here applies to every caller on every thread until it
		/// is set again.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Every property follows this pattern, reading the manager afresh on each access. The key
		/// is a literal string, so renaming a property leaves its lookup unchanged. A key edited
		/// here must still match an entry name in the .resx, or the property gives null.
		/// </summary>
		internal static string A2 => ResourceManager.GetString("A2", Culture);

		internal static string A3 => ResourceManager.GetString("A3", Culture);

		internal static string A3Extra => ResourceManager.GetString("A3Extra", Culture);

		internal static string A3ExtraTransverse => ResourceManager.GetString("A3ExtraTransverse", Culture);

		internal static string A3Rotated => ResourceManager.GetString("A3Rotated", Culture);

		internal static string A3Transverse => ResourceManager.GetString("A3Transverse", Culture);

		internal static string A4 => ResourceManager.GetString("A4", Culture);

		internal static string A4Extra => ResourceManager.GetString("A4Extra", Culture);

		internal static string A4Plus => ResourceManager.GetString("A4Plus", Culture);

		internal static string A4Rotated => ResourceManager.GetString("A4Rotated", Culture);

		internal static string A4Small => ResourceManager.GetString("A4Small", Culture);

		internal static string A4Transverse => ResourceManager.GetString("A4Transverse", Culture);

		internal static string A5 => ResourceManager.GetString("A5", Culture);

		internal static string A5Extra => ResourceManager.GetString("A5Extra", Culture);

		internal static string A5Rotated => ResourceManager.GetString("A5Rotated", Culture);

		internal static string A5Transverse => ResourceManager.GetString("A5Transverse", Culture);

		internal static string A6 => ResourceManager.GetString("A6", Culture);

		internal static string A6Rotated => ResourceManager.GetString("A6Rotated", Culture);

		internal static string APlus => ResourceManager.GetString("APlus", Culture);

		internal static string B4 => ResourceManager.GetString("B4", Culture);

		internal static string B4Envelope => ResourceManager.GetString("B4Envelope", Culture);

		internal static string B4JisRotated => ResourceManager.GetString("B4JisRotated", Culture);

		internal static string B5 => ResourceManager.GetString("B5", Culture);

		internal static string B5Envelope => ResourceManager.GetString("B5Envelope", Culture);

		internal static string B5Extra => ResourceManager.GetString("B5Extra", Culture);

		internal static string B5JisRotated => ResourceManager.GetString("B5JisRotated", Culture);

		internal static string B5Transverse => ResourceManager.GetString("B5Transverse", Culture);

		internal static string B6Envelope => ResourceManager.GetString("B6Envelope", Culture);

		internal static string B6Jis => ResourceManager.GetString("B6Jis", Culture);

		internal static string B6JisRotated => ResourceManager.GetString("B6JisRotated", Culture);

		internal static string BPlus => ResourceManager.GetString("BPlus", Culture);

		internal static string C3Envelope => ResourceManager.GetString("C3Envelope", Culture);

		internal static string C4Envelope => ResourceManager.GetString("C4Envelope", Culture);

		internal static string C5Envelope => ResourceManager.GetString("C5Envelope", Culture);

		internal static string CSheet => ResourceManager.GetString("CSheet", Culture);

		internal static string DLEnvelope => ResourceManager.GetString("DLEnvelope", Culture);

		internal static string DSheet => ResourceManager.GetString("DSheet", Culture);

		internal static string ESheet => ResourceManager.GetString("ESheet", Culture);

		internal static string Envelope6 => ResourceManager.GetString("Envelope6", Culture);

		internal static string Envelope65 => ResourceManager.GetString("Envelope65", Culture);

		internal static string Executive => ResourceManager.GetString("Executive", Culture);

		internal static string Folio => ResourceManager.GetString("Folio", Culture);

		internal static string GermanLegalFanfold => ResourceManager.GetString("GermanLegalFanfold", Culture);

		internal static string GermanStandardFanfold => ResourceManager.GetString("GermanStandardFanfold", Culture);

		internal static string InviteEnvelope => ResourceManager.GetString("InviteEnvelope", Culture);

		/// <summary>
		/// A key separate from B4, so the two can carry different display text in each culture.
		/// </summary>
		internal static string IsoB4 => ResourceManager.GetString("IsoB4", Culture);

		internal static string ItalyEnvelope => ResourceManager.GetString("ItalyEnvelope", Culture);

		internal static string JapaneseDoublePostcard => ResourceManager.GetString("JapaneseDoublePostcard", Culture);

		internal static string JapaneseDoublePostcardRotated => ResourceManager.GetString("JapaneseDoublePostcardRotated", Culture);

		internal static string JapaneseEnvelopeChouNumber3 => ResourceManager.GetString("JapaneseEnvelopeChouNumber3", Culture);

		internal static string JapaneseEnvelopeChouNumber3Rotated => ResourceManager.GetString("JapaneseEnvelopeChouNumber3Rotated", Culture);

		internal static string JapaneseEnvelopeChouNumber4 => ResourceManager.GetString("JapaneseEnvelopeChouNumber4", Culture);

		internal static string JapaneseEnvelopeChouNumber4Rotated => ResourceManager.GetString("JapaneseEnvelopeChouNumber4Rotated", Culture);

		internal static string JapaneseEnvelopeKakuNumber2 => ResourceManager.GetString("JapaneseEnvelopeKakuNumber2", Culture);

		internal static string JapaneseEnvelopeKakuNumber2Rotated => ResourceManager.GetString("JapaneseEnvelopeKakuNumber2Rotated", Culture);

		internal static string JapaneseEnvelopeKakuNumber3 => ResourceManager.GetString("JapaneseEnvelopeKakuNumber3", Culture);

		internal static string JapaneseEnvelopeKakuNumber3Rotated => ResourceManager.GetString("JapaneseEnvelopeKakuNumber3Rotated", Culture);

		internal static string JapaneseEnvelopeYouNumber4 => ResourceManager.GetString("JapaneseEnvelopeYouNumber4", Culture);

		internal static string JapaneseEnvelopeYouNumber4Rotated => ResourceManager.GetString("JapaneseEnvelopeYouNumber4Rotated", Culture);

		internal static string JapanesePostcard => ResourceManager.GetString("JapanesePostcard", Culture);

		internal static string JapanesePostcardRotated => ResourceManager.GetString("JapanesePostcardRotated", Culture);

		internal static string Ledger => ResourceManager.GetString("Ledger", Culture);

		internal static string Legal => ResourceManager.GetString("Legal", Culture);

		internal static string LegalExtra => ResourceManager.GetString("LegalExtra", Culture);

		internal static string Letter => ResourceManager.GetString("Letter", Culture);

		internal static string LetterExtra => ResourceManager.GetString("LetterExtra", Culture);

		internal static string LetterExtraTransverse => ResourceManager.GetString("LetterExtraTransverse", Culture);

		internal static string LetterPlus => ResourceManager.GetString("LetterPlus", Culture);

		internal static string LetterRotated => ResourceManager.GetString("LetterRotated", Culture);

		internal static string LetterSmall => ResourceManager.GetString("LetterSmall", Culture);

		internal static string LetterTransverse => ResourceManager.GetString("LetterTransverse", Culture);

		internal static string MonarchEnvelope => ResourceManager.GetString("MonarchEnvelope", Culture);

		internal static string Note => ResourceManager.GetString("Note", Culture);

		internal static string Number10Envelope => ResourceManager.GetString("Number10Envelope", Culture);

		internal static string Number11Envelope => ResourceManager.GetString("Number11Envelope", Culture);

		internal static string Number12Envelope => ResourceManager.GetString("Number12Envelope", Culture);

		internal static string Number14Envelope => ResourceManager.GetString("Number14Envelope", Culture);

		internal static string Number9Envelope => ResourceManager.GetString("Number9Envelope", Culture);

		internal static string PersonalEnvelope => ResourceManager.GetString("PersonalEnvelope", Culture);

		internal static string Prc16K => ResourceManager.GetString("Prc16K", Culture);

		internal static string Prc16KRotated => ResourceManager.GetString("Prc16KRotated", Culture);

		internal static string Prc32K => ResourceManager.GetString("Prc32K", Culture);

		internal static string Prc32KBig => ResourceManager.GetString("Prc32KBig", Culture);

		internal static string Prc32KBigRotated => ResourceManager.GetString("Prc32KBigRotated", Culture);

		internal static string Prc32KRotated => ResourceManager.GetString("Prc32KRotated", Culture);

		internal static string PrcEnvelopeNumber1 => ResourceManager.GetString("PrcEnvelopeNumber1", Culture);

		internal static string PrcEnvelopeNumber10 => ResourceManager.GetString("PrcEnvelopeNumber10", Culture);

		internal static string PrcEnvelopeNumber10Rotated => ResourceManager.GetString("PrcEnvelopeNumber10Rotated", Culture);

		internal static string PrcEnvelopeNumber1Rotated => ResourceManager.GetString("PrcEnvelopeNumber1Rotated", Culture);

		internal static string PrcEnvelopeNumber2 => ResourceManager.GetString("PrcEnvelopeNumber2", Culture);

		internal static string PrcEnvelopeNumber2Rotated => ResourceManager.GetString("PrcEnvelopeNumber2Rotated", Culture);

		internal static string PrcEnvelopeNumber3 => ResourceManager.GetString("PrcEnvelopeNumber3", Culture);

		internal static string PrcEnvelopeNumber3Rotated => ResourceManager.GetString("PrcEnvelopeNumber3Rotated", Culture);

		internal static string PrcEnvelopeNumber4 => ResourceManager.GetString("PrcEnvelopeNumber4", Culture);

		internal static string PrcEnvelopeNumber4Rotated => ResourceManager.GetString("PrcEnvelopeNumber4Rotated", Culture);

		internal static string PrcEnvelopeNumber5 => ResourceManager.GetString("PrcEnvelopeNumber5", Culture);

		internal static string PrcEnvelopeNumber5Rotated => ResourceManager.GetString("PrcEnvelopeNumber5Rotated", Culture);

		internal static string PrcEnvelopeNumber6 => ResourceManager.GetString("PrcEnvelopeNumber6", Culture);

		internal static string PrcEnvelopeNumber6Rotated => ResourceManager.GetString("PrcEnvelopeNumber6Rotated", Culture);

		internal static string PrcEnvelopeNumber7 => ResourceManager.GetString("PrcEnvelopeNumber7", Culture);

		internal static string PrcEnvelopeNumber7Rotated => ResourceManager.GetString("PrcEnvelopeNumber7Rotated", Culture);

		internal static string PrcEnvelopeNumber8 => ResourceManager.GetString("PrcEnvelopeNumber8", Culture);

		internal static string PrcEnvelopeNumber8Rotated => ResourceManager.GetString("PrcEnvelopeNumber8Rotated", Culture);

		internal static string PrcEnvelopeNumber9 => ResourceManager.GetString("PrcEnvelopeNumber9", Culture);

		internal static string PrcEnvelopeNumber9Rotated => ResourceManager.GetString("PrcEnvelopeNumber9Rotated", Culture);

		internal static string Quarto => ResourceManager.GetString("Quarto", Culture);

		internal static string Standard10x11 => ResourceManager.GetString("Standard10x11", Culture);

		internal static string Standard10x14 => ResourceManager.GetString("Standard10x14", Culture);

		internal static string Standard11x17 => ResourceManager.GetString("Standard11x17", Culture);

		internal static string Standard12x11 => ResourceManager.GetString("Standard12x11", Culture);

		internal static string Standard15x11 => ResourceManager.GetString("Standard15x11", Culture);

		internal static string Standard9x11 => ResourceManager.GetString("Standard9x11", Culture);

		internal static string Statement => ResourceManager.GetString("Statement", Culture);

		internal static string Tabloid => ResourceManager.GetString("Tabloid", Culture);

		internal static string TabloidExtra => ResourceManager.GetString("TabloidExtra", Culture);

		/// <summary>
		/// A new paper size needs a property in this pattern and a matching entry in the neutral
		/// .resx. Without an entry in a culture's satellite .resx, that culture shows the neutral
		/// text.
		/// </summary>
		internal static string USStandardFanfold => ResourceManager.GetString("USStandardFanfold", Culture);
	}
}
