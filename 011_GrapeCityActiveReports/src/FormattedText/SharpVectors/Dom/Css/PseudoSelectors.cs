using System;

namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// The pseudo-elements a style is resolved for (the first line or letter of a block).
    /// </summary>
    [Flags]
    internal enum PseudoSelectors
    {
        None = 0,
        FirstLine = 1,
        FirstLetter = 2
    }
}
