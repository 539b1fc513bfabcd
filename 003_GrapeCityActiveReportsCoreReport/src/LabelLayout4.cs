using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Option of a callout data label (a pie or donut label joined to its slice by a leader line): the label's shape,
    // its connecting line and whether overlapping labels are hidden.
    internal class LabelLayout4 : AnnotationOptionBase, ICalloutLabel, ILabelBase, IChartOption
    {
        private IConnectingLine _connectingLineStyle;
        private bool _hideOverlap;
        private ILabelShape _shape;

        [ValueConverter(typeof(StrokeJsonConverter), new object[] { true })]
        public IConnectingLine connectingLineStyle
        {
            get => _connectingLineStyle;
            set => _connectingLineStyle = value;
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool hideOverlap
        {
            get => _hideOverlap;
            set => _hideOverlap = value;
        }

        public ILabelShape shape
        {
            get => _shape;
            set => _shape = value;
        }

        public LabelLayout4(JsonElement? element = null, bool? strictMode = null) : base(null, strictMode)
        {
            if (element != null)
            {
                OptionHelper.LoadOptions<LabelLayout4>(this, element, strictMode);
            }
        }
    }
}
