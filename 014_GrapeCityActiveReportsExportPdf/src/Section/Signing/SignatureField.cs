namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
	/// <summary>
	/// Represents the value of a signature field.
	/// </summary>
	/// <typeparam name="T">The type of field value</typeparam>
	public sealed class SignatureField<T>
	{
		/// <summary>
		/// The value is fixed at construction; only Visible and ShowLabel can change afterwards.
		/// </summary>
		private readonly T _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignatureField{T}"/> class.
		/// </summary>
		/// <param name="value">The signature field value</param>
		public SignatureField(T value) : this(value, true, true) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="SignatureField{T}"/> class.
		/// </summary>
		/// <param name="value">The signature field value</param>
		/// <param name="visible">Value that indicates whether this signature field is visible in the document</param>
		public SignatureField(T value, bool visible) : this(value, visible, true) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="SignatureField{T}"/> class.
		/// </summary>
		/// <param name="value">The signature field value</param>
		/// <param name="visible">Value that indicates whether this signature field is visible in the document</param>
		/// <param name="showLabel">Value that indicates whether this signature field's label is visible in the document</param>
		public SignatureField(T value, bool visible, bool showLabel)
		{
			// Fields built from a value are visible and labelled unless the caller says otherwise.
			_value = value;
			Visible = visible;
			ShowLabel = showLabel;
		}
		/// <summary>
		/// Gets the field value.
		/// </summary>
		public T Value { get { return _value; } }
		/// <summary>
		/// Gets or sets the value that indicates whether this signature field is visible in the document.
		/// </summary>
		public bool Visible { get; set; }
		/// <summary>
		/// Gets or sets the value that indicates whether this signature field's label is visible in the document.
		/// </summary>
		public bool ShowLabel { get; set; }
		/// <summary>
		/// Gets the field value as a string.
		/// </summary>
		public override string ToString()
		{
			// Interpolation turns a null value into an empty string, so this never returns null.
			return $"{_value}";
		}
		/// <summary>
		/// Defines an implicit conversion of a typed value to a <see cref="SignatureField{T}"/>.
		/// </summary>
		/// <param name="value">The value of signature field</param>
		public static implicit operator SignatureField<T>(T value) => new SignatureField<T>(value);

		/// <summary>
		/// Creates empty instance of SignatureField{T}.
		/// </summary>
		public static SignatureField<T> CreateEmpty()
		{
			// Holds default(T), for example null for string or DateTime.MinValue for DateTime, and
			// is both hidden and unlabelled.
			return new SignatureField<T>(default(T), false, false);
		}
	}
}
