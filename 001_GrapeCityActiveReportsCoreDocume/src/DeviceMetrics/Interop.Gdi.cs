using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using GrapeCity.ActiveReports.Core.Document.Utility;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Text;
using System.Drawing.Text;
using GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.DeviceMetrics
{
    /// <summary>
    /// Provides metrics of the reference device used for measuring.
    /// </summary>
    internal static class DeviceInfoProvider {
    /// <summary>
    /// Null until first use, and then filled once for the life of the process.
    /// </summary>
    private static DeviceInfo? _deviceInfo;

        /// <summary>
        /// Metrics of the reference device.
        /// </summary>
        public static DeviceInfo ReferenceDeviceInfo
        {
            get
            {
                EnsureDeviceInfo();
                return _deviceInfo.Value;
            }
        }

        /// <summary>
        /// Horizontal resolution of the reference device.
        /// </summary>
        public static float DotsPerInchX
        {
            get
            {
                EnsureDeviceInfo();
                return _deviceInfo.Value.DpiX;
            }
        }

        /// <summary>
        /// Vertical resolution of the reference device.
        /// </summary>
        public static float DotsPerInchY
        {
            get
            {
                EnsureDeviceInfo();
                return _deviceInfo.Value.DpiY;
            }
        }

        /// <summary>
        /// The graphics units scaling factor of the reference device. 
        /// </summary>
        public static float PageScale
        {
            get
            {
                EnsureDeviceInfo();
                return _deviceInfo.Value.PageScale;
            }
        }

        /// <summary>
        /// This is not locked: concurrent first calls may each measure, but they store equivalent
        /// values, and a Nullable struct assignment replaces the whole value.
        /// </summary>
        private static void EnsureDeviceInfo()
        {
            if (_deviceInfo.HasValue)
                return;

            // A 1x1 memory bitmap gives the resolution of the system's drawing context without
            // needing a window or printer.
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                _deviceInfo = new DeviceInfo(graphics.DpiX, graphics.DpiY, graphics.PageScale);
            }
        }
    }
}
