namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The fields that the controls and expressions of a report read, kept between records.
    /// </summary>
    internal abstract class FieldsCache
    {
        /// <summary>Forgets what is kept, for a new run.</summary>
        public abstract void Reset();
    }
}
