namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A report being laid out: the section report itself, or one that a subreport runs.
    /// </summary>
    internal interface LayoutProcess
    {
        bool SE_Initialize(object parentReport, string userId, string password, float left, float top, float right, float bottom);

        float SE_QueryPos();

        void SE_Shutdown();

        void SE_SetExecID(uint execID, uint execID2);

        void SE_Cleanup(uint execid);

        void SE_SetRecordSource(object rs);

        object SE_GetParams();

        void RenderPage(Document.Section.Page newPage, float left, float top, float right, float bottom, Layout.ExecMode flags, ref Layout.ExecStatus status);
    }
}
