namespace GrapeCity.ActiveReports.Drawing
{
    /// <summary>
    /// A text metrics provider that also resolves the font family names of styles to installed fonts.
    /// </summary>
    internal interface IFontNameResolver
    {
    }
}
