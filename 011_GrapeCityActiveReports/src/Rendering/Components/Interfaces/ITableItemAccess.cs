namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// An item of a table cell with the data scope it is evaluated in.
    /// </summary>
    internal interface ITableItemAccess
    {
        IDataScopeInternal DataScope { get; }
    }
}
