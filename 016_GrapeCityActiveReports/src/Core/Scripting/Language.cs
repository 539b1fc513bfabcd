namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// The language a report script is written in.
    /// </summary>
    public enum Language
    {
        CSharp,
        VB
    }
}
