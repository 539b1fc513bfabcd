/*
 * Pairs the literal/length and distance decoding trees that the inflater walks one bit at a time.
 */
namespace ActiveReports.Chart.Internal
{
	internal sealed class HuffmanTables
	{
		internal HuffmanNode LiteralLengthTree;

		internal HuffmanNode DistanceTree;
	}
}
