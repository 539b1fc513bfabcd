/*
 * An encoding set for the plot that cannot be changed from outside. The category, color, shape,
 * size, background color, lightness, text and tooltip encodings go to the base set. The detail and
 * value lists are copied into arrays that only the constructor can assign.
 */
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class EncodingDefinitions2 : EncodingDefinitionSet<ICategoryEncoding2, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition>, IEncodingCollection, IEncodingsDefinition2
	{
		private IDetailEncoding[] detailEncodings;

		private IValueEncoding[] valueEncodings;

		public EncodingDefinitions2(ICategoryEncoding2 a, List<IDetailEncoding> b, List<IValueEncoding> c, ILegendDefinition d, ILegendDefinition e, ILegendDefinition f, ILegendDefinition g, ILegendDefinition h, List<IAggregatedFieldEncoding> i, List<IAggregatedFieldEncoding> j) : base(a, d, e, f, g, h, i, j)
		{
			// ToArray copies the list, so later changes to the source list do not reach this
			// object; a null list would throw here.
			this._detailEncodingDefinitions = b.ToArray<IDetailEncoding>();
			this._valueEncodingDefinitions = c.ToArray<IValueEncoding>();
		}

		public IDetailEncoding[] _detailEncodingDefinitions
		{
			get
			{
				return this.detailEncodings;
			}
			private set
			{
				this.detailEncodings = value;
			}
		}

		public IValueEncoding[] _valueEncodingDefinitions
		{
			get
			{
				return this.valueEncodings;
			}
			private set
			{
				this.valueEncodings = value;
			}
		}
	}
}
