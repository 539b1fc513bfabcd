namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A node of a decoding tree: a leaf holds a symbol, an inner node its 0 and 1 branches.
	/// </summary>
	internal sealed class HuffmanNode
	{
		/// <summary>True for a leaf.</summary>
		internal bool IsLeaf;

		/// <summary>The symbol of a leaf.</summary>
		internal int Symbol;

		/// <summary>The branch taken on a 0 bit.</summary>
		internal HuffmanNode Zero;

		/// <summary>The branch taken on a 1 bit.</summary>
		internal HuffmanNode One;
	}
}
