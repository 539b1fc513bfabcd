namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Hands out the style sheet that the styles of controls inherit from.
    /// </summary>
    internal interface IStyleSheetProvider
    {
        DDCssLib.StyleSheet StyleSheet { get; }
    }
}
