/*
 * Wraps a possibly null value, so a null ValueBox reference can mean absent while a box holding
 * null means a stored null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using GrapeCity.ActiveReports.Core;

  internal class ValueBox
  {
    private object storedValue;

    public object value
    {
      get
      {
        return storedValue;
      }

      private set
      {
        storedValue = value;
      }
    }

    public ValueBox(object content)
    {
      value = content;
    }
  }
}
