using GrapeCity.ActiveReports.Data;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The fields of a section report: its data source's and its calculated fields, read once per run.
    /// </summary>
    internal sealed class SectionFieldsCache : FieldsCache
    {
        private readonly SectionReport _report;
        private FieldCollection _fields;

        public SectionFieldsCache(SectionReport report)
        {
            _report = report;
        }

        public FieldCollection Fields => _fields ?? (_fields = _report.AllFieldsInternal());

        public override void Reset() => _fields = null;
    }
}
