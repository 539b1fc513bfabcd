/*
 * Copies a data-label definition into a new LabelLayout4. It keeps the strict-mode flag and the
 * raw option, then copies the callout fields through _copy.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DataLabelOptionCloner: ICloneFactory<ILabelBase>
  {
    public ILabelBase _cloneOf(ILabelBase definition)
    {
      LabelLayout4 newDefinition = new LabelLayout4(new JsonElement?(), definition is IStrictModeOption ? ((IStrictModeOption) definition)._strictMode : new bool?());
      newDefinition._setOption(definition.option());
      // The cast throws InvalidCastException when definition does not implement ICalloutLabel.
      this._copy((ICalloutLabel) definition, (ICalloutLabel) newDefinition);
      return newDefinition;
    }

    /// <summary>
    /// Shared label fields come from DataLabelOptionCloneMaker first. Shape and connecting line are
    /// then rebuilt by their own cloners instead of sharing references, and a null source value
    /// stays null.
    /// </summary>
    private void _copy(ICalloutLabel source, ICalloutLabel target)
    {
      DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(source, target);
      target.hideOverlap = source.hideOverlap;
      target.shape = source.shape == null ? null : LabelShapeOptionCloner._defaultCloneMarker._cloneOf(source.shape);
      target.connectingLineStyle = source.connectingLineStyle == null ? null : ConnectingLineStyleCloner._defaultCloneMarker._cloneOf(source.connectingLineStyle);
    }

    public static readonly DataLabelOptionCloner _defaultCloneMarker = new DataLabelOptionCloner();
  }
}
