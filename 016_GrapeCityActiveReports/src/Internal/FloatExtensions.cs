/*
 * Converts degrees to radians, e.g. 90 gives about 1.5708.
 */
using System;

namespace GrapeCity.ActiveReports.Internal
{
    internal static class FloatExtensions
    {
        public static float ToRadians(this float angle)
        {
            return (float)(angle / 180f * Math.PI);
        }
    }
}
