/*
 * Keeps the region's program and data scope, and answers its definition, rendering context and
 * hidden state from the program. Derived regions supply their components by overriding
 * RenderComponents, which is empty here.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A data region (table, tablix, ...) as rendered: its definition evaluated in its data scope.
    /// </summary>
    internal abstract class DataRegion : ReportItemBase, IDataRegion
    {
        protected DataRegion(IReportItemProgram<ReportItem> program, IDataScopeInternal dataScope)
            : base(program.RenderingContext, program.Definition, dataScope)
        {
            Program = program;
            DataScope = dataScope;
        }

        public IReportItemProgram<ReportItem> Program { get; }

        public IDataScopeInternal DataScope { get; }

        /// <summary>
        /// Data and Definition return the same objects as DataScope and ReportItemDefinition.
        /// </summary>
        public IDataScopeInternal Data => DataScope;

        public ReportItem ReportItemDefinition => Program.Definition;

        public ReportItem Definition => ReportItemDefinition;

        public IReportRenderingContext RenderingContext => Program.RenderingContext;

        /// <summary>What the region is made of, in rendering order.</summary>
        public virtual IEnumerable<IRenderComponent> RenderComponents => Enumerable.Empty<IRenderComponent>();

        /// <summary>
        /// Hidden is evaluated by the program against this region's own data scope each time it is
        /// read.
        /// </summary>
        public override bool Hidden => Program.Hidden(DataScope);
    }
}
