using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.Rendering.Data;

namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix
{
    /// <summary>
    /// A member of a rendered tablix hierarchy: its definition, its data, the header levels it spans,
    /// and the members below it (made when first asked for).
    /// </summary>
    internal sealed class TablixMemberItem : ITablixMember
    {
        internal struct Flags
        {
            public bool IsColumn;
            public bool IsStatic;
            public bool IsCollection;
        }

        private readonly Flags _flags;
        private readonly Lazy<IItemCollection<ITablixMember>> _children;

        /// <param name="isRecursiveLeaf">An instance of a recursive group with no instance nested under it.</param>
        public TablixMemberItem(IReportRenderingContext renderingContext, TablixMember definition, TablixDataMember dataMember, Flags flags, int spanCount,
            Func<IEnumerable<ITablixMember>> children, bool isRecursiveLeaf)
        {
            Definition = definition;
            DataMember = dataMember;
            _flags = flags;
            SpanCount = spanCount;
            IsRecursiveLeaf = isRecursiveLeaf;
            _children = new Lazy<IItemCollection<ITablixMember>>(() => children().ToLazyItemCollection());
        }

        public TablixMember Definition { get; }

        public TablixDataMember DataMember { get; }

        public bool IsColumn => _flags.IsColumn;

        public bool IsCollection => _flags.IsCollection;

        public int SpanCount { get; }

        public bool IsRecursiveLeaf { get; }

        public IItemCollection<ITablixMember> Children => _children.Value;
    }
}
