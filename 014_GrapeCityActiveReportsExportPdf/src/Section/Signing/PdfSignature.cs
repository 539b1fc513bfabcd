using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Export.Pdf.Internal;

namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
	/// <summary>
	/// Represents signature parameters of the PDF.
	/// </summary>
	[LocalizedDescription("Desc_PdfSigning")]
	public sealed class PdfSignature: ICloneable
	{
        /// <summary>
        /// All fields start empty or defaulted; the certificate is stored directly, not through the
        /// setter, so Name and DistinguishedName stay empty fields.
        /// </summary>
        internal PdfSignature()
        {
            InitCertificate(null);
        }

        /// <summary>
        /// Field values are hidden, empty SignatureField instances rather than null.
        /// </summary>
        private void InitCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
			// CreateEmpty fields are neither visible nor labelled, so a new signature shows no
			// text until values are assigned.
			SignDate = SignatureField<System.DateTime>.CreateEmpty();
			Reason = SignatureField<string>.CreateEmpty();
			Location = SignatureField<string>.CreateEmpty();
			Contact = SignatureField<string>.CreateEmpty();
			_name = SignatureField<string>.CreateEmpty();
			_distinguishedName = SignatureField<string>.CreateEmpty();
			_certificate = certificate;
			_certificationLevel = CertificationLevel.NotCertified;
			_visibilityType = VisibilityType.Invisible;
			_timeStamp = null;
			_visibleStamp = new PdfStamp();
		}

        /// <summary>
        /// Gets or sets the signing date.
        /// </summary>
        [Browsable(true)]
		[LocalizedDescription("Desc_PdfSign_Date")]
		[LocalizedLabel("SignatureLabel_Date")]
		public SignatureField<System.DateTime> SignDate
		{
			get { return _signDate; }
			// A null assignment becomes an empty field, so this getter never returns null;
			// Contact, Reason and Location follow the same rule.
			set { _signDate = value ?? SignatureField<System.DateTime>.CreateEmpty(); }
		}

		/// <summary>
		/// Gets or sets the contact name of the signer.
		/// </summary>
		[Browsable(true)]
		[LocalizedDescription("Desc_PdfSign_Contact")]
		[LocalizedLabel("SignatureLabel_Contact")]
		[DefaultValue(null)]
		public SignatureField<string> Contact
		{
			get { return _contact; }
			set { _contact = value ?? SignatureField<string>.CreateEmpty(); }
		}

		/// <summary>
		/// Gets or sets the reason for the signature. 
		/// </summary>
		[Browsable(true)]
		[LocalizedDescription("Desc_PdfSign_Reason")]
		[LocalizedLabel("SignatureLabel_Reason")]
		[DefaultValue(null)]
		public SignatureField<string> Reason
		{
			get { return _reason; }
			set { _reason = value ?? SignatureField<string>.CreateEmpty(); }
		}

		/// <summary>
		/// Gets or sets the location of the signer.
		/// </summary>
		[Browsable(true)]
		[LocalizedDescription("Desc_PdfSign_Location")]
		[LocalizedLabel("SignatureLabel_Location")]
		[DefaultValue(null)]
		public SignatureField<string> Location
		{
			get { return _location; }
			set { _location = value ?? SignatureField<string>.CreateEmpty(); }
		}
		
		/// <summary>
		/// Gets the signer name.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		[LocalizedLabel("SignatureLabel_Name")]
		public SignatureField<string> Name { get { return _name; } private set { _name = value; } }

		/// <summary>
		/// Gets the distinguished name taken from the certificate.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		[LocalizedLabel("SignatureLabel_DN")]
		public SignatureField<string> DistinguishedName { get { return _distinguishedName; } private set { _distinguishedName = value; } }

		/// <summary>
		/// Gets or sets the X509 certificate which is used to sign the document.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_PdfSign_Certificate")]
		[DefaultValue(null)]
		public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate
		{ 
			get { return _certificate; } 
			// Setting a certificate also refreshes Name and DistinguishedName from it; clearing it
			// sets both to null, since their private setters do not replace null.
			set
			{ 
				_certificate = value;
				if (_certificate != null)
				{
					var helper = new CertificateNameReader(_certificate);
					// A failure while reading the common name is swallowed and leaves the previous
					// Name in place; the distinguished name is still read.
					try { Name = new SignatureField<string>(helper.GetName()); } catch(System.Exception) { }
					// GetDistinguishedName returns the certificate's subject DN.
					DistinguishedName = new SignatureField<string>(helper.GetDistinguishedName());
				}
				else
				{
					Name = null;
					DistinguishedName = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the format of the signature.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(SignatureFormat.adbe_pkcs7_detached)]
		public SignatureFormat SignatureFormat { get; set; }

		/// <summary>
		/// Gets or sets the type of the digest algorithm.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(SignatureDigestAlgorithm.SHA1)]
		public SignatureDigestAlgorithm SignatureDigestAlgorithm { get; set; }

		/// <summary>
		/// Gets or sets the certification level of the signature.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(CertificationLevel.NotCertified)]
		public CertificationLevel CertificationLevel { get { return _certificationLevel; } set { _certificationLevel = value; } }

		/// <summary>
		/// Gets or sets the type which indicates whether a signature is visible in the rendered document or not.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(VisibilityType.Invisible)]
		public VisibilityType VisibilityType { get { return _visibilityType; } set { _visibilityType = value; } }
		
		/// <summary>
		/// Gets or sets the time stamp used to sign the document.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public TimeStamp TimeStamp { get { return _timeStamp; } set { _timeStamp = value; } }

		/// <summary>
		/// Gets or sets the visible stamp of the <see cref="PdfSignature"/>.
		/// </summary>
		[Browsable(false)]
		public PdfStamp Stamp { get { return _visibleStamp; } private set { _visibleStamp = value; } }

		private SignatureField<System.DateTime> _signDate;
		private SignatureField<string> _reason;
		private SignatureField<string> _contact;
		private SignatureField<string> _location;
		private SignatureField<string> _name;
		private SignatureField<string> _distinguishedName;
		private CertificationLevel _certificationLevel;
		private VisibilityType _visibilityType;
		private System.Security.Cryptography.X509Certificates.X509Certificate2 _certificate;
		private TimeStamp _timeStamp;
		private PdfStamp _visibleStamp;

		#region ICloneable Members
		/// <summary>
		/// Creates a new object that is a copy of the current configuration. 
		/// </summary>
		public object Clone()
		{
			// The new instance starts from the constructor defaults and then copies each setting
			// across.
			var newObj = new PdfSignature();

			// Going through the Certificate setter re-reads Name and DistinguishedName from the
			// certificate instead of copying the fields.
			newObj.Certificate = _certificate;
			// Field objects, the time stamp and the stamp are shared by reference, so changing
			// Visible on a field or editing the stamp affects both copies.
			newObj.Contact = _contact;
			newObj.Location = _location;
			newObj.Reason = _reason;
			newObj.SignDate = _signDate;
			newObj.CertificationLevel = _certificationLevel;
			newObj.TimeStamp = _timeStamp;
			newObj.VisibilityType = _visibilityType;
			newObj.Stamp = _visibleStamp;
			newObj.SignatureFormat = this.SignatureFormat;
			newObj.SignatureDigestAlgorithm = this.SignatureDigestAlgorithm;

			return newObj;
		}
		#endregion
	}
}
