using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A member of a tablix hierarchy; a leaf member stands for one body row.
    /// </summary>
    public class TablixMember
    {
        /// <summary>The name of the member's group; null for a static member.</summary>
        public string Group { get; set; }

        /// <summary>The document map label of the member's group; none when null.</summary>
        public ExpressionInfo Label { get; set; }

        public List<TablixMember> TablixMembers { get; } = new List<TablixMember>();

        private Grouping _grouping;

        /// <summary>The member's group (by its name alone when only <see cref="Group"/> is set); null for a static member.</summary>
        public Grouping Grouping
        {
            get => _grouping ?? (Group == null ? null : _grouping = new Grouping { Name = Group });
            set => _grouping = value;
        }

        /// <summary>The member's header cell; none when null.</summary>
        public TablixHeader TablixHeader { get; set; }

        /// <summary>An extra total member (added beside a group for its totals) takes no header level of its own.</summary>
        public bool IsExtraTotal { get; set; }

        /// <summary>The size an extra total member's header spans.</summary>
        public Length? ExtraTotalSize { get; set; }
    }
}
