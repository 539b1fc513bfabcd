/*
 * Copies a connecting-line definition into a new LineStyle. It carries over the strict-mode flag
 * and the raw option, then copies each stroke and length field; the stroke colour is cloned
 * through ColorOptionCloner rather than shared.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ConnectingLineStyleCloner: ICloneFactory<IConnectingLine>
  {
    public IConnectingLine _cloneOf(IConnectingLine definition)
    {
      // A source that does not implement IStrictModeOption yields a null strict-mode flag.
      LineStyle line = new LineStyle(new JsonElement?(), definition is IStrictModeOption ? ((IStrictModeOption) definition)._strictMode : new bool?());
      line._setOption(definition.option());
      line.strokeOpacity = definition.strokeOpacity;
      line.stroke = definition.stroke == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(definition.stroke);
      line.strokeWidth = definition.strokeWidth;
      line.strokeDasharray = definition.strokeDasharray;
      line.length = definition.length;
      line.length2 = definition.length2;
      return line;
    }

    public static readonly ConnectingLineStyleCloner _defaultCloneMarker = new ConnectingLineStyleCloner();
  }
}
