/*
 * Makes a legend item whose title comes from a provider delegate unless an option text overrides
 * it. The constructor gives the base the provider's value at construction time. Later calls to
 * _title invoke the provider again, so it can return a newer value while no override text is set.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class CustomTitleLegendItem : LegendItemBase
    {
        /// <summary>
        /// Provider called for the title each time no override text is present.
        /// </summary>
        private readonly LegendTitleProvider _title0;
        /// <summary>
        /// Override title taken from option text; stays null until an option with non-null text is
        /// applied.
        /// </summary>
        private string _title1;

        public CustomTitleLegendItem(IItemizedLegend pv,
            LegendTitleProvider title,
            ILegendSymbol sv,
            IFormatter st) : base(pv, title.Invoke(), st)
        {
            _setSymbol(sv);

            _title0 = title;
        }

        public override void _applyOption(LegendItem opts)
        {
            // A null option, or an option with null text, keeps any earlier override text.
            if (opts != null)
            {
                if (opts.text != null)
                {
                    _title1 = opts.text;
                }
            }

            base._applyOption(opts);
        }

        public override string _title()
        {
            if (_title1 != null)
            {
                return _title1;
            }

            return _title0.Invoke();
        }

        public override ILegendItemLabelViewBuilder _getLegendItemLabelViewBuilder()
        {
            return LegendItemLabelViewBuilder._legendItemLabelViewBuilder();
        }
    }
}
