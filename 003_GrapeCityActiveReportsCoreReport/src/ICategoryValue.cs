/*
 * One category: its aggregate value, label and field definition, plus a position index that can be
 * reassigned.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ICategoryValue
  {
    AggregateValue _getValue();

    string _getLabel();

    IDataFieldDefinition _getDataFieldDefinition();

    int _getIndex();

    void _updateIndex(int index);
  }
}
