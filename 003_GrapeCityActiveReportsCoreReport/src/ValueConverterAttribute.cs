/*
 * Attribute naming a converter type and the arguments for it, allowed once per property and not
 * inherited; both values are fixed at construction.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Sets the used converter.
    /// </summary>
    [System.AttributeUsage (System.AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    internal class ValueConverterAttribute : System.Attribute
    {
public             ValueConverterAttribute  (System.Type type, params             object[] arguments)
{
ConverterType = type;
// An explicit null passed for the params array is replaced with a new array, so ConverterArguments
// is never null.
ConverterArguments        = arguments != null ? arguments : new   object   [ChartDataLoader.GetIntValue(0)];
}
/// <summary>
/// The type of converter.
/// </summary>
private             System.Type converterType             ;       public System.Type        ConverterType { get => converterType; private set => converterType = value; }

/// <summary>
/// List of arguments.
/// </summary>
private             object[] converterArguments             ;       public object[]       ConverterArguments { get => converterArguments; private set => converterArguments = value; }
    }
}
