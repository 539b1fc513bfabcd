/*
 * Clones marker options into a new MarkerOptions2. The clone carries over strict mode when the
 * source has one, along with the raw option, shape, height and width, and gets a style cloned
 * through StyleOptionCloner.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextSymbolOptionCloneMaker : ICloneFactory<IMarkerOptions>
    {
        public static readonly TextSymbolOptionCloneMaker _textPlotTextSymbolOptionCloneMarker = new TextSymbolOptionCloneMaker();

        public IMarkerOptions _cloneOf(IMarkerOptions source)
        {
            bool? strictMode = null;
            if (source is IStrictModeOption)
            {
                strictMode = ((IStrictModeOption)source)._strictMode;
            }

            // The JSON element is left empty here, and the source's option is set on the next
            // line.
            MarkerOptions2 markerOptions = new MarkerOptions2(default(JsonElement?), strictMode);
            markerOptions._setOption(source.option());
            markerOptions.shape = source.shape;
            markerOptions.height = source.height;
            markerOptions.width = source.width;
            MarkerOptions2 target = markerOptions;
            // A null style stays null, and a present style is cloned so the copy does not share
            // the source's style object.
            target.style = ((source.style != null) ? StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.style) : null);
            return markerOptions;
        }
    }
}
