/*
 * Holds a single property change handler and invokes it with this notifier and the changed
 * property's name.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PropertyChangeNotifier : IPropertyChangeNotifier
  {
    private PropertyChangeHandler propertyChangedHandler;
    public PropertyChangeHandler propertyChanged
    {
      set
      {
        // Assigning replaces any earlier handler rather than adding to it.
        propertyChangedHandler = value;
      }
    }

    public virtual void _onPropertyChanged(string propertyName)
    {
      if (propertyChangedHandler != null)
      {
        propertyChangedHandler(this, propertyName);
      }
    }
  }
}
