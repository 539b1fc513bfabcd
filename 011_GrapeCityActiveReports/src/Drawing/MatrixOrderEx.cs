namespace GrapeCity.ActiveReports.Drawing
{
    /// <summary>
    /// Whether a transformation goes before (Prepend) or after (Append) the matrix it is joined to.
    /// </summary>
    internal enum MatrixOrderEx
    {
        Prepend,
        Append
    }
}
