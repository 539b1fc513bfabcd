/*
 * Holds one code's value and its length in bits; the inflater fills Length from decoded code
 * lengths.
 */
namespace ActiveReports.Chart.Internal
{
	internal struct HuffmanCode
	{
		public int Value;

		public int Length;
	}
}
