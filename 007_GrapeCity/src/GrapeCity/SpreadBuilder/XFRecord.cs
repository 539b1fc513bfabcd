using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// An extended format (XF) record: the font, number format, alignment, borders and fill that
	/// cells share. Records in the table are never changed: a change is made on a clone, which
	/// the table then finds or adds.
	/// </summary>
	internal class XFRecord
	{
		/// <summary>
		/// Index of the parent style XF; 0xFFF for a style XF.
		/// </summary>
		public ushort xformatRecordId;
		public bool xfIsStyle;
		public ushort xfIndexFont;
		public ushort FormatID;
		public bool fontInXFRecord;
		public bool xfUsesAttr;
		public bool xfSubProperties;
		public bool xfUsesFill;
		public XFRecord8_hAlignments xfhAlign;
		public XFRecord8_vAlignments xfvAlign = XFRecord8_vAlignments.Bottom;
		public bool xfAtrWrapText;
		public bool xfJustifyLast;
		public bool xfAtrShrinkToFit;
		public byte xfIndent;
		public byte xfReadingOrder;
		/// <summary>
		/// 0..90 counterclockwise, 91..180 clockwise (90 + angle), 255 stacked.
		/// </summary>
		public ushort rotation;
		public ushort xfFillPattern;
		public ushort xfFillColorIndex;
		public ushort xfBackgroundColor;
		public bool xfPatternColorDefault;
		public bool xfBackgroundColorDefault;
		public bool xfFontIsAutoColored = true;
		public BorderLineStyle m_bdgLeft, m_bdgRight, m_bdgTop, m_bdgBottom, m_bdgDiagonal;
		public byte m_bdgDiagonalType;
		public ushort m_bLeftColor, m_bRightColor, m_bTopColor, m_bBottomColor, m_bDiagColor;

		public bool WrapText
		{
			get => xfAtrWrapText;
			set => xfAtrWrapText = value;
		}

		public XFRecord Clone() => (XFRecord)MemberwiseClone();

		public XFRecord GetWritableClone() => Clone();

		object Key => ((xformatRecordId, xfIsStyle, xfIndexFont, FormatID, fontInXFRecord, xfUsesAttr, xfSubProperties, xfUsesFill),
			(xfhAlign, xfvAlign, xfAtrWrapText, xfJustifyLast, xfAtrShrinkToFit, xfIndent, xfReadingOrder, rotation),
			(xfFillPattern, xfFillColorIndex, xfBackgroundColor, xfPatternColorDefault, xfBackgroundColorDefault, xfFontIsAutoColored),
			(m_bdgLeft, m_bdgRight, m_bdgTop, m_bdgBottom, m_bdgDiagonal, m_bdgDiagonalType),
			(m_bLeftColor, m_bRightColor, m_bTopColor, m_bBottomColor, m_bDiagColor));

		public override bool Equals(object obj) => obj is XFRecord other && Key.Equals(other.Key);

		public override int GetHashCode() => Key.GetHashCode();
	}
}
