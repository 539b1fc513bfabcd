using System;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The devices a report item shows on.
    /// </summary>
    [Flags]
    public enum TargetDeviceKind
    {
        None = 0,
        Screen = 1,
        Paper = 2,
        Export = 4,
        All = Screen | Paper | Export
    }

    public static class TargetDeviceKindExtensions
    {
        /// <summary>
        /// True when an item meant for <paramref name="devices"/> shows on <paramref name="target"/>.
        /// </summary>
        public static bool IsVisible(this TargetDeviceKind devices, TargetDeviceKind target) => (devices & target) != 0;
    }
}
