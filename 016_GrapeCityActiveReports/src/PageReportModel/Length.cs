/*
 * A size kept as a number and the unit it was written in, turned into inches whenever it is
 * converted, compared, hashed or subtracted. Parse splits the text into a number and the trailing
 * letters, which must name one of five units. A length whose unit is Undefined is the empty
 * length: it converts to zero, equals only another undefined length, and prints as an empty
 * string.
 */
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A size as a report template writes it ("2.5cm", "10pt", "1in", "25mm"): a value and its unit.
    /// The default (empty) length is undefined.
    /// </summary>
    public struct Length : IEquatable<Length>
    {
        public enum Unit
        {
            Undefined,
            Inch,
            Centimeter,
            Millimeter,
            Point,
            Pica
        }

        public static readonly Length Empty = new Length();

        private readonly double _value;
        private readonly Unit _unit;

        public Length(double value, Unit unit)
        {
            _value = value;
            _unit = unit;
        }

        public Length(string text)
        {
            this = Parse(text);
        }

        public bool IsUndefined => _unit == Unit.Undefined;

        public bool IsEmpty => IsUndefined;

        /// <summary>
        /// Every conversion and comparison goes through this value. For example, 2.54cm gives 1,
        /// 36pt gives 0.5 and 3pc gives 0.5; an undefined length gives 0.
        /// </summary>
        private double Inches
        {
            get
            {
                switch (_unit)
                {
                    case Unit.Inch: return _value;
                    case Unit.Centimeter: return _value / 2.54;
                    case Unit.Millimeter: return _value / 25.4;
                    case Unit.Point: return _value / 72;
                    case Unit.Pica: return _value / 6;
                    default: return 0;
                }
            }
        }

        public double ToInches() => Inches;

        public double ToCentimeters() => Inches * 2.54;

        public double ToPoints() => Inches * 72;

        /// <summary>
        /// There are 1440 twips to the inch, so 10pt becomes 10 / 72 inches and then 200 twips.
        /// </summary>
        public float ToTwips() => (float)(Inches * 1440);

        public static Length Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return Empty;
            text = text.Trim();
            var i = text.Length;
            // Walks back over the trailing letters to find where the unit starts. For "2.5cm" i
            // stops at 3, giving the number "2.5" and the unit "cm". For "10", with no unit, the
            // unit is empty and the switch throws. For "cm" alone the number text is empty and
            // double.Parse throws FormatException.
            while (i > 0 && char.IsLetter(text[i - 1]))
                i--;
            var number = double.Parse(text.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture);
            // The unit is matched case-insensitively, so "1IN" reads as one inch.
            switch (text.Substring(i).ToLowerInvariant())
            {
                case "in": return new Length(number, Unit.Inch);
                case "cm": return new Length(number, Unit.Centimeter);
                case "mm": return new Length(number, Unit.Millimeter);
                case "pt": return new Length(number, Unit.Point);
                case "pc": return new Length(number, Unit.Pica);
                default: throw new FormatException("Unknown length unit: " + text);
            }
        }

        /// <summary>Reads a length; on text that is no length, gives false and leaves <paramref name="length"/> as it was.</summary>
        public static bool TryParse(string text, ref Length length)
        {
            try
            {
                length = Parse(text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Lengths in different units compare by their size in inches within a small tolerance, so
        /// 1in, 2.54cm and 72pt are all equal.
        /// </summary>
        public bool Equals(Length other) => IsUndefined ? other.IsUndefined : !other.IsUndefined && Math.Abs(Inches - other.Inches) < 1e-9;

        public override bool Equals(object obj) => obj is Length other && Equals(other);

        /// <summary>
        /// Rounding to six places gives 1in and 2.54cm the same hash.
        /// </summary>
        public override int GetHashCode() => Math.Round(Inches, 6).GetHashCode();

        /// <summary>The difference, in inches; an undefined length counts as zero.</summary>
        public static Length operator -(Length a, Length b) => new Length(a.Inches - b.Inches, Unit.Inch);

        public static bool operator ==(Length a, Length b) => a.Equals(b);

        public static bool operator !=(Length a, Length b) => !a.Equals(b);

        public override string ToString()
        {
            if (IsUndefined)
                return string.Empty;
            // Pica is the only unit left once Undefined has returned, so it takes the last branch.
            // The result, such as "2.5cm", reads back through Parse.
            var suffix = _unit == Unit.Inch ? "in" : _unit == Unit.Centimeter ? "cm" : _unit == Unit.Millimeter ? "mm" : _unit == Unit.Point ? "pt" : "pc";
            return _value.ToString(CultureInfo.InvariantCulture) + suffix;
        }
    }
}
