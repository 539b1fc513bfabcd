using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// Settings of a rendering extension, kept as name-value pairs.
    /// </summary>
    public interface ISettings
    {
        NameValueCollection GetSettings();

        void ApplySettings(NameValueCollection settings);
    }
}
