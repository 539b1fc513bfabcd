using System;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// What a layout process is asked to do when it renders into a page.
    /// </summary>
    [Flags]
    public enum ExecMode
    {
        None = 0,
        Startup = 1,
        Render = 2,
        Commit = 4,
        ResetCommit = 8,
        AbortCommit = 16,
        MarkNotReady = 32,
        Restart = 64,
        Buffer = 128,
        IsStartOfPage = 256,
        ParentDoesntWrap = 512
    }
}
