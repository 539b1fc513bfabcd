namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
	/// <summary>The format of the signature.</summary>
	public enum SignatureFormat
	{
		adbe_pkcs7_detached
	}

	/// <summary>The digest algorithm of the signature.</summary>
	public enum SignatureDigestAlgorithm
	{
		SHA1,
		SHA256,
		SHA384,
		SHA512
	}

	/// <summary>What changes a certified document allows.</summary>
	public enum CertificationLevel
	{
		NotCertified
	}

	/// <summary>Whether the signature shows on the page.</summary>
	public enum VisibilityType
	{
		Invisible,
		/// <summary>The stamp shows its text.</summary>
		Text,
		/// <summary>The stamp shows its image.</summary>
		Image,
		/// <summary>The stamp shows its image and its text.</summary>
		ImageText
	}

	/// <summary>The alignment of the text and image of the signature stamp.</summary>
	public enum Alignment
	{
		Right
	}
}
