/*
 * Holds what rendering shares across items: the toggle-item names a reader clicked, fixed at
 * construction, and a type-keyed service map filled through AddService.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Evaluation;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// The rendering context of the report items: styles evaluated as the engine evaluates them, the
    /// toggle items a reader clicked, and the services added to it.
    /// </summary>
    internal sealed class ReportRenderingContext : IReportRenderingContext, IServiceContainer
    {
        private readonly HashSet<string> _toggled;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public ReportRenderingContext(IEnumerable<string> toggledItems = null)
        {
            // A null list means nothing is toggled; names match case-sensitively.
            _toggled = new HashSet<string>(toggledItems ?? new string[0]);
        }

        /// <summary>
        /// A scope that is already an expression scope, such as a region scope, is used directly;
        /// any other is adapted through its evaluation context.
        /// </summary>
        public IStyle CreateStyle(Style style, IDataScopeInternal dataScope) =>
            new RuntimeStyle(style, dataScope as IExpressionScope ?? dataScope.EvaluationContext.AsExpressionScope());

        public bool IsToggled(string toggleItem) => toggleItem != null && _toggled.Contains(toggleItem);

        /// <summary>
        /// Asking for the container returns the context itself so callers can add services; an
        /// unregistered type gives null.
        /// </summary>
        public object GetService(Type serviceType) =>
            serviceType == typeof(IServiceContainer) ? this : _services.TryGetValue(serviceType, out var service) ? service : null;

        public void AddService(Type serviceType, object serviceInstance) => _services[serviceType] = serviceInstance;
    }
}
