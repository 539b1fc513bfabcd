using System;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// A service provider that services can be added to; a later lookup of the service type gives the added instance.
    /// </summary>
    internal interface IServiceContainer : IServiceProvider
    {
        void AddService(Type serviceType, object serviceInstance);
    }
}
