/*
 * Converts lengths to and from twips by going through points. Each XToTwips method passes a
 * points-per-unit factor to UnitsToTwips, which multiplies by it and by 20 twips per point. Each
 * TwipsToX method passes a units-per-point factor to TwipsToUnits, which divides it by 20. All
 * members are static and share no mutable state.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Drawing;
using Doc = GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Conversion utility class between device units
	/// supported by the System.Drawing.GraphicsUnit
	/// structure.
	/// </summary>
	internal class UnitConverter
	{
		const float TWIPS_PER_POINT_FLOAT = 20;
		const float ROUND_CONST_FLOAT =
			(float)0.5 ;


		const float logpixelsx=96;
		const float logpixelsy=96;
		
		public UnitConverter()
		{
		}
		
		/// <summary>
		/// 72 points per inch, so 1 inch gives 1 * 72 * 20 = 1440 twips.
		/// </summary>
		public static float InchesToTwips(float fInches)
		{
			return (UnitsToTwips(fInches,72));
		}
		public static float FeetToTwips(float fFeet)
		{
			return (UnitsToTwips(fFeet,72*12));
		}
		public static float MilesToTwips(float fMiles)
		{
			return (UnitsToTwips(fMiles,72*12*5280));
		}
		public static float MillimetersToTwips(float fMillimeters)
		{
			// 25.4 millimetres per inch, so 25.4 mm gives 72 points, which is 1440 twips.
			return (UnitsToTwips(fMillimeters,72/25.4f));
		}
		public static float CentimetersToTwips(float fCentimeters)
		{
			return (UnitsToTwips(fCentimeters,72/2.54f));
		}
		public static float MetersToTwips(float fMeters)
		{
			return (UnitsToTwips(fMeters,72*100/2.54f));
		}
		public static float KilometersToTwips(float fKilometers)
		{
			return (UnitsToTwips(fKilometers,72*100000/2.54f));
		}
		public static float PicasToTwips(float fPicas)
		{
			return (UnitsToTwips(fPicas,12));
		}
		public static float DidotsToTwips(float fDidots)
		{
			// 15 didots are taken as 16 points; CicerosToTwips uses 12 didots per cicero.
			return (UnitsToTwips(fDidots,16/15.0f));
		}
		public static float CicerosToTwips(float fCiceros)
		{
			return (UnitsToTwips(fCiceros,12*16/15.0f));
		}


		public static float TwipsToInches(float fTwips)
		{
			return (TwipsToUnits(fTwips,1/72.0f));
		}
		public static float TwipsToFeet(float fTwips)
		{
			return (TwipsToUnits(fTwips,1/(72*12.0f)));
		}
		public static float TwipsToMiles(float fTwips)
		{
			return (TwipsToUnits(fTwips,1/(72*12.0f*5280)));
		}

		/// <summary>
		/// Dividing units-per-point by 20 gives units per twip; for example, TwipsToInches(1440) =
		/// 1440 * (1/72 / 20) = 1.
		/// </summary>
		public static float TwipsToUnits(float aTwips, float aUnitsPerPoint)
		{
			return (float) aTwips*(aUnitsPerPoint/(float) TWIPS_PER_POINT_FLOAT);
		}

		public static float UnitsToTwips(float aValue, float aPointsPerUnit)
		{
			return (float) aValue*(float)aPointsPerUnit*(float)TWIPS_PER_POINT_FLOAT;
		}

		/// <summary>
		/// Shifts the value half a unit away from zero; for example, 1.2 becomes 1.7 and -1.2
		/// becomes -1.7.
		/// </summary>
		private static float ToCoordRound(float aValue)
		{
			if (0 <= aValue) return (float)(aValue + ROUND_CONST_FLOAT);
			else return (float)(aValue - ROUND_CONST_FLOAT);
		}

		/// <summary>
		/// For example, 1.5 points gives 30 twips, which becomes 30.5 after ToCoordRound.
		/// </summary>
		public static float FloatPointsToTwips(float aPoints)
		{
			return (float) ToCoordRound(aPoints*(float) TWIPS_PER_POINT_FLOAT);
		}



		/// <summary>
		/// The caller supplies the pixels-per-twip ratio, so no device resolution is applied here.
		/// </summary>
		public static float TwipsToPixels(float aTwips, float aPixelsPerTwip)
		{
			return (float) aTwips*(float) aPixelsPerTwip; 
		}
		public static float PixelsToTwips(float aPixels, float aTwipsPerPixel)
		{
			return (float) aPixels*(float) aTwipsPerPixel;
		}
	}
}
