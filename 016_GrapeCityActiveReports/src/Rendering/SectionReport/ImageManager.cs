using System;
using GrapeCity.ActiveReports.Extensibility.Rendering;

namespace GrapeCity.ActiveReports.Rendering.SectionReport
{
    /// <summary>
    /// Converts the images a canvas draws through the given converter service.
    /// </summary>
    public sealed class ImageManager : IDisposable
    {
        public ImageManager(IImageConverterService converterService)
        {
            ConverterService = converterService;
        }

        public IImageConverterService ConverterService { get; }

        public void Dispose()
        {
        }
    }
}
