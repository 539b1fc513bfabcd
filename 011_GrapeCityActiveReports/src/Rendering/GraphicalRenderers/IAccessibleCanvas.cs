namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// A canvas that marks what it draws as structure elements (tagged output), element by element.
    /// </summary>
    internal interface IAccessibleCanvas
    {
        void StartElement(object element);

        void EndElement();
    }
}
