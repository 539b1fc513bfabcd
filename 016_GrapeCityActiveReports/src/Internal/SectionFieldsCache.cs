namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The fields of a section report kept between records. Its fields are read from the data layer of the
    /// report for each record, so a new run has nothing kept to forget.
    /// </summary>
    internal sealed class SectionFieldsCache : FieldsCache
    {
        private readonly SectionReport _report;

        public SectionFieldsCache(SectionReport report)
        {
            _report = report;
        }

        public override void Reset()
        {
        }
    }
}
