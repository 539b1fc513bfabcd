using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	/// <summary>
	/// The licence provider of the PDF export. No licence key is installed with this library, so it grants the
	/// trial licence only: the export works, and the evaluation marks that the rest of the library puts on the
	/// pages stay.
	/// </summary>
	internal sealed class PdfLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
			=> new PdfLicense(type, true);

		/// <summary>Whether the licence is one this provider granted (the trial licence is one).</summary>
		internal static bool IsLicensed(License license) => license is PdfLicense;

		/// <summary>Whether the licence grants the professional features (a trial licence does not).</summary>
		internal static bool IsProLicensed(License license) => license is PdfLicense pdf && !pdf.IsTrial;

		/// <summary>Whether the licence is a trial licence.</summary>
		internal static bool IsTrial(License license) => !(license is PdfLicense pdf) || pdf.IsTrial;

		private sealed class PdfLicense : License
		{
			private readonly Type _type;

			public PdfLicense(Type type, bool isTrial)
			{
				_type = type;
				IsTrial = isTrial;
			}

			public bool IsTrial { get; }

			public override string LicenseKey => string.Empty;

			public override void Dispose()
			{
			}

			public override string ToString() => _type.FullName + (IsTrial ? " (trial)" : string.Empty);
		}
	}
}
