/*
 * Token providers for radial and XY Sankey node labels, each extending TokenProviderBase with the
 * same getTokenValue logic over its own node and flow types. Besides the node's Text and Weight,
 * the LinkWeight and LinkWeight2 tokens pick an incoming or an outgoing flow by index. The format
 * argument then selects which value of that flow is shown: the node at the other end for Text, or
 * the flow's weight for Weight.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NodeTokenProvider : TokenProviderBase<ISankeyRadialNodeView>
	{
		public NodeTokenProvider(ISankeyRadialNodeView sankeyItem, IFormatter stringFormatting)
		   : base(sankeyItem, stringFormatting)
		{
		}

		public override IStringFormatter getTokenValue(string name, string format, double? index)
		{
			if (name == null) return null;
			if (name == CommonNames.Name_Text)
			{
				return new FormattedValue(sankeyItem._value, stringFormatter);
			}

			if (name == CommonNames.Name_Weight)
			{
				// Weight is converted through DataValueConverter.FromObject here, not by a cast.
				return new FormattedValue(DataValueConverter.FromObject(sankeyItem._weight()), stringFormatter);
			}
			if (name == EnumNodeLabelValueKind.LinkWeight)
			{
				// Without an index the link tokens fall through to null, and a fractional index is
				// truncated, so 2.9 selects position 2.
				if (index != null)
				{
					int pos = (int)(double)index;
					return Build(ArrayExtensions.Get<ISankeyRadialFlowView>(sankeyItem._incomes, pos), format, true, stringFormatter);
				}
			}
			if (name == EnumNodeLabelValueKind.LinkWeight2)
			{
				if (index != null)
				{
					int pos = (int)(double)index;
					return Build(ArrayExtensions.Get<ISankeyRadialFlowView>(sankeyItem._outcomes, pos), format, false, stringFormatter);
				}
			}

			return null;
		}

		/// <summary>
		/// inLink true means an incoming flow, so Text shows its source; false shows its target. A
		/// null flow, or a format other than Text or Weight, gives null.
		/// </summary>
		private IStringFormatter Build(ISankeyRadialFlowView sankey, string format, bool inLink, IFormatter stringFormatting)
		{
			if (sankey != null)
			{
				if (format == CommonNames.Name_Text)
				{
					return new FormattedValue((inLink) ? sankey._source._value : sankey._target._value
						, stringFormatting);
				}
				if (format == CommonNames.Name_Weight)
				{
					return new FormattedValue((AggregateValue)sankey._weight
						, stringFormatting);
				}
			}
			return null;
		}
	}

	internal class LinkTokenProvider : TokenProviderBase<ISankeyXyNodeView>
	{
		public LinkTokenProvider(ISankeyXyNodeView sankeyItem, IFormatter stringFormatting)
		   : base(sankeyItem, stringFormatting)
		{
		}

		public override IStringFormatter getTokenValue(string name, string format, double? index)
		{
			if (name == null) return null;
			if (name == CommonNames.Name_Text)
			{
				return new FormattedValue(sankeyItem._value, stringFormatter);
			}

			if (name == CommonNames.Name_Weight)
			{
				return new FormattedValue(DataValueConverter.FromObject(sankeyItem._weight()), stringFormatter);
			}
			if (name == EnumNodeLabelValueKind.LinkWeight)
			{
				if (index != null)
				{
					int pos = (int)(double)index;
					// Same index handling as the radial provider, applied to XY incoming and
					// outgoing flows.
					return Build(ArrayExtensions.Get<ISankeyXyFlowView>(sankeyItem._incomes, pos), format, true, stringFormatter);
				}
			}
			if (name == EnumNodeLabelValueKind.LinkWeight2)
			{
				if (index != null)
				{
					int pos = (int)(double)index;
					return Build(ArrayExtensions.Get<ISankeyXyFlowView>(sankeyItem._outcomes, pos), format, false, stringFormatter);
				}
			}

			return null;
		}

		private IStringFormatter Build(ISankeyXyFlowView sankey, string format, bool inLink, IFormatter stringFormatting)
		{
			if (sankey != null)
			{
				if (format == CommonNames.Name_Text)
				{
					// Only the outgoing side checks for a missing target, and it yields a null
					// value in place of reading the target.
					return new FormattedValue((inLink) ? sankey._source._value : (sankey._target != null ? sankey._target._value : null)
						, stringFormatting);
				}
				if (format == CommonNames.Name_Weight)
				{
					return new FormattedValue((AggregateValue)sankey._weight
						, stringFormatting);
				}
			}
			return null;
		}
	}
}
