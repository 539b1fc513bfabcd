using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// The licence provider of section reports. No licence key is installed with this library, so it grants the trial
	/// licence only: reports run, and the evaluation mark stays on their pages.
	/// </summary>
	internal sealed class ReportLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
			=> new ReportLicense(type, true);

		/// <summary>Whether the licence is one this provider granted (the trial licence is one).</summary>
		internal static bool IsLicensed(License license) => license is ReportLicense;

		/// <summary>Whether the licence is a trial licence.</summary>
		internal static bool IsTrial(License license) => !(license is ReportLicense report) || report.IsTrial;

		private sealed class ReportLicense : License
		{
			private readonly Type _type;

			public ReportLicense(Type type, bool isTrial)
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
