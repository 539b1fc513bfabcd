namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// How an image drawn as a background fills its area (the values of a style's BackgroundRepeat).
    /// </summary>
    public enum BackgroundRepeatOption
    {
        Repeat,
        RepeatX,
        RepeatY,
        NoRepeat
    }
}
