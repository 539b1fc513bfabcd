/*
 * Wraps a list of coordinate system definitions so it can be passed as an ICoordinateSystemHolder;
 * the list reference is stored as given, read publicly and settable only inside the class.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CoordinateSystemHolder : ICoordinateSystemHolder
  {
    private List<ICoordinateSystemDefinition> coordinateSystemDefinitions;

    public CoordinateSystemHolder(List<ICoordinateSystemDefinition> definitions)
    {
      this._coordinateSystemDefinitions = definitions;
    }

    public List<ICoordinateSystemDefinition> _coordinateSystemDefinitions
    {
      get
      {
        return this.coordinateSystemDefinitions;
      }
      private set
      {
        this.coordinateSystemDefinitions = value;
      }
    }
  }
}
