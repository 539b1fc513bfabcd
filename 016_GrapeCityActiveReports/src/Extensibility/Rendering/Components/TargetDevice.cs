/*
 * Holds the device a layout targets in get-only properties set once by the constructor: its kind,
 * interactivity, hidden item names, fixed page layout and right-to-left.
 */
namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The device a report is laid out and drawn for.
    /// </summary>
    public sealed class TargetDevice
    {
        public TargetDevice(TargetDeviceKind kind, InteractivityType interactivity, string[] hiddenItems, bool fixedPageLayout, bool rightToLeft)
        {
            Kind = kind;
            Interactivity = interactivity;
            HiddenItems = hiddenItems;
            FixedPageLayout = fixedPageLayout;
            RightToLeft = rightToLeft;
        }

        public TargetDeviceKind Kind { get; }

        public InteractivityType Interactivity { get; }

        /// <summary>
        /// The array is kept as passed, not copied, so later changes the caller makes to it show
        /// through here.
        /// </summary>
        public string[] HiddenItems { get; }

        public bool FixedPageLayout { get; }

        public bool RightToLeft { get; }
    }
}
