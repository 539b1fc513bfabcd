using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The section a cross-section control starts or ends in, by the identity its drawing contexts carry.
    /// </summary>
    internal sealed class SectionLayout
    {
        private SectionLayout(int identity, SectionType type)
        {
            Identity = identity;
            Type = type;
        }

        public int Identity { get; }

        public SectionType Type { get; }

        public static SectionLayout From(Section section) => new SectionLayout(section.Identity, section.Type);
    }
}
