using System;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item as the renderers see it: evaluated values, position and size from the
    /// template, its style and action. Services (image locator, ...) come through GetService.
    /// </summary>
    public interface IReportItem : IServiceProvider
    {
        string Name { get; }

        Length Top { get; }

        Length Left { get; }

        Length Width { get; }

        Length Height { get; }

        int ZIndex { get; }

        IStyle Style { get; }

        IAction Action { get; }

        bool Hidden { get; }

        string Bookmark { get; }

        string ToolTip { get; }

        TargetDeviceKind TargetDevice { get; }

        /// <summary>Gives the item the data scope and the properties it renders with.</summary>
        void Initialize(IDataScope dataContext, IPropertyBag properties);
    }
}
