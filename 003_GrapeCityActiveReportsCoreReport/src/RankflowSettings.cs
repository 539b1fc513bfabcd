/*
 * Plot option that holds a single rankflow option object and reports itself when queried under one
 * specific interface name. Every other name is passed on to the base class. JSON is loaded in the
 * constructor only when it is given, after the rankflow field is reset to null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RankflowSettings : PlotOption, RankflowOptionValue, PlotConfigOption, IChartOption
    {
        private RankflowOption _rankflow;

        [ValueConverter(typeof(ObjectConverter), new object[] {false, "_RankflowOption"})]
        public RankflowOption rankflow
        {
            get
            {
                return _rankflow;
            }

            set
            {
                // The check compares references, so only a different object replaces the stored
                // one.
                if ((object)_rankflow != (object)value)
                {
                    _rankflow = value;
                }
            }
        }

        public RankflowSettings(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            _rankflow = null;
            int skipLoad;
            if (json.HasValue)
            {
                skipLoad = 0;
            }
            else
            {
                skipLoad = 1;
            }

            if (skipLoad == 0)
            {
                OptionHelper.LoadOptions<RankflowSettings>(this, json, strictMode);
            }
        }

        /// <summary>
        /// The name is compared with a decoded text using exact string equality. On a match this
        /// instance is returned; otherwise the query falls through to the base implementation.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            int mismatch;
            if (name == TextResources.DecodeText("", 63730))
            {
                mismatch = 0;
            }
            else
            {
                mismatch = 1;
            }

            if (mismatch == 0)
            {
                return this;
            }

            return base.queryInterface(name);
        }
    }
}
