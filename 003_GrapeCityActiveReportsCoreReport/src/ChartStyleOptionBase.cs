/*
 * Base for chart style options: keeps an optional JSON element, given to the constructor or set
 * through __option, and returns it from option().
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartStyleOptionBase : PropertyChangeNotifier, IChartOption
  {
    private JsonElement? _optionValue;

    public JsonElement? __option
    {
      get => this._optionValue;
      set => this._optionValue = value;
    }

    public JsonElement? option() => this.__option;

    public ChartStyleOptionBase(JsonElement? _option = null) => this.__option = _option;
  }
}
