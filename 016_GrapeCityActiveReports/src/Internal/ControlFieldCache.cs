using System;
using System.Collections;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
  /// <summary>
  /// Bound data cache
  /// </summary>
  internal class ControlFieldCache
  {
    private ArrayList _items;
    private Hashtable _nameTable;

    /// <summary>
    /// _items stays null until PrepareCache runs, so Update before it does nothing. GetFieldValue
    /// before it throws, because _nameTable is null.
    /// </summary>
    public ControlFieldCache() => _items = null;

    /// <summary>
    /// Prepare bound data cache for the specified section
    /// </summary>
    public void PrepareCache(Section section)
    {
      ControlCollection controls = section.Controls;
      this._items = new ArrayList();
      this._nameTable = new Hashtable();
      for (int index = 0; index < controls.Count; ++index)
      {
        ARControl control = controls[index];
        // Fields starting with "=" are skipped, so only plain field names are cached.
        if (!string.IsNullOrEmpty(control.DataField) && !control.DataField.StartsWith("="))
        {
          ControlFieldCache.FieldBinding binding = new ControlFieldCache.FieldBinding(control.DataField);
          // A field bound by several controls keeps only its last binding in the table, while all
          // bindings stay in _items. Lookups therefore see the value of that last binding.
          this._nameTable[control.DataField] = binding;
          this._items.Add(binding);
        }
        // A text box's distinct field and a barcode's supplement field are cached too, for their
        // secondary values.
        string secondaryField = control is TextBox textBox ? textBox.DistinctField : (control as Barcode)?.SupplementDataField;
        if (!string.IsNullOrEmpty(secondaryField) && this._nameTable[secondaryField] == null)
        {
          ControlFieldCache.FieldBinding secondaryBinding = new ControlFieldCache.FieldBinding(secondaryField);
          this._nameTable[secondaryField] = secondaryBinding;
          this._items.Add(secondaryBinding);
        }
      }
    }

    /// <summary>
    /// Update bound data cache with new data field value
    /// </summary>
    public void Update(SectionReport report)
    {
      if (this._items == null)
        return;
      int count = this._items.Count;
      if (count == 0)
        return;
      FieldCollection fieldCollection = report.AllFieldsInternal();
      for (int index = 0; index < count; ++index)
      {
        ControlFieldCache.FieldBinding obj = (ControlFieldCache.FieldBinding) this._items[index];
        // A failing field lookup clears only that binding's value and does not stop the update.
        try
        {
          Field field = fieldCollection[obj.FieldName];
          obj.FieldValue = field == null ? null : field.Value;
        }
        catch
        {
          obj.FieldValue = null;
        }
      }
    }

    /// <summary>
    /// Get bound data cache item value by data field name
    /// </summary>
    public object GetFieldValue(string fieldName)
    {
      ControlFieldCache.FieldBinding binding = (ControlFieldCache.FieldBinding) this._nameTable[fieldName];
      return binding != null ? binding.FieldValue : null;
    }

    private class FieldBinding
    {
      public readonly string FieldName;
      public object FieldValue;

      public FieldBinding(string fieldName) => this.FieldName = fieldName;
    }
  }
}
