/*
 * Holds string constants naming a chart design assembly, a serializer type inside it, an editors
 * namespace and the public key token they share.
 */
using System;

namespace ActiveReports.Chart.Internal
{
	internal static class ChartAssemblyNames
	{
		public const string PublicKeyToken = "cc4967777c49a3ff";

		public const string ChartDesignAssembly = "VELROVEX.ActiveReports.Chart.Win, Version=19.0.0.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";

		/// <summary>
		/// This assembly-qualified name repeats the full assembly identity of ChartDesignAssembly,
		/// so the two must change together.
		/// </summary>
		public const string NodeSerializerTypeName = "GrapeCity.ActiveReports.Chart.Win.Serialization.NodeSerializer, VELROVEX.ActiveReports.Chart.Win, Version=19.0.0.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";

		public const string ArChartEditorsNs = "GrapeCity.ActiveReports.Chart.Win.Editors";
	}
}
