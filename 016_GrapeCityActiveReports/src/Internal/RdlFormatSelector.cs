/*
 * Chooses the skeleton RDL text for a new report, using centimetre sizes or inch sizes depending
 * on the user's measurement system. The choice is made once in the constructor. On Windows NT it
 * asks the Win32 locale API; on other platforms, or if that call throws, it assumes metric.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GrapeCity.ActiveReports.Internal;

internal sealed class RdlFormatSelector
{
    private readonly bool _isMetric;
    private const int LOCALE_IMEASURE = 13;

    /// <summary>
    /// {0} is a placeholder for content placed just before the closing Report element, for example
    /// through string.Format.
    /// </summary>
    const string defaultRdlFormatInch = "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition\">\r\n\t<Width>6.5in</Width>\r\n\t<Body>\r\n\t\t<Height>2in</Height>\r\n\t</Body>\r\n{0}</Report>";

    const string defaultRdlFormatCm = "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition\">\r\n\t<Width>16cm</Width>\r\n\t<Body>\r\n\t\t<Height>5cm</Height>\r\n\t</Body>\r\n{0}</Report>";

    [DllImport("kernel32.dll")]
    public static extern int GetLocaleInfo(uint Locale, uint LCType, [Out] StringBuilder lpLCData, int cchData);

    [DllImport("kernel32.dll")]
    public static extern uint GetUserDefaultLCID();

    internal RdlFormatSelector()
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            try
            {
                _isMetric = IsMetricSystem();
            }
            catch
            {
                _isMetric = true;
            }
        }
        else
        {
            _isMetric = true;
        }
    }

    internal string DefaultRdlFormat
    {
        get
        {
            return _isMetric ? defaultRdlFormatCm : defaultRdlFormatInch;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool IsMetricSystem()
    {
        uint num = GetUserDefaultLCID();
        StringBuilder stringBuilder = new StringBuilder(10);
        // A nonzero return means the locale value was written. "0" is the metric code, so any
        // other value, such as "1", selects inches.
        if (GetLocaleInfo(num, LOCALE_IMEASURE, stringBuilder, stringBuilder.Capacity) != 0)
        {
            return stringBuilder.ToString().Equals("0");
        }

        // Reached only when the locale call fails; the current region's IsMetric then decides.
        return System.Globalization.RegionInfo.CurrentRegion.IsMetric;
    }
}
