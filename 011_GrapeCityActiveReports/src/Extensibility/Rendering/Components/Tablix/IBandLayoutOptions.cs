namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// How a tablix laid out as bands (a banded list) places its bands; no tablix of a template sets it.
    /// </summary>
    public interface IBandLayoutOptions
    {
    }
}
