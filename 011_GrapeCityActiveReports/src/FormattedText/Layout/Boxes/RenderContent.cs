namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// What part of the laid-out content a drawing pass shows (content cut across pages shows in parts).
    /// </summary>
    internal sealed class RenderContent
    {
        public RenderContent(BoxStatus currentBoxStatus)
        {
            CurrentBoxStatus = currentBoxStatus;
        }

        public BoxStatus CurrentBoxStatus { get; }
    }

    /// <summary>
    /// The part of a box shown: all of it, from which child on, none, or none because it was all shown before.
    /// </summary>
    internal sealed class BoxStatus
    {
        public BoxStatus(BoxLayoutStatus boxLayoutStatus, int displayFromChild)
        {
            BoxLayoutStatus = boxLayoutStatus;
            DisplayFromChild = displayFromChild;
        }

        public BoxLayoutStatus BoxLayoutStatus { get; }

        /// <summary>The index of the first child shown; -1 when the box is not cut.</summary>
        public int DisplayFromChild { get; }
    }

    internal enum BoxLayoutStatus
    {
        None,
        All,
        Partial,
        Complete
    }
}
