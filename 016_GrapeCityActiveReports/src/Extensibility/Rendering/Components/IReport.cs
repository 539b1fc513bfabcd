using System;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report that a rendering extension draws. The extension asks it for the services it needs
    /// (the layout engine factory, the fonts factory, ...) through <see cref="IServiceProvider.GetService"/>.
    /// </summary>
    public interface IReport : IServiceProvider
    {
    }
}
