/*
 * Flag set of device modes, where BlackWhite is the only bit and None means no flags.
 */
using System;

namespace GrapeCity.ActiveReports.Chart
{
	[Flags]
	public enum DeviceModes
	{
		None = 0,
		BlackWhite = 1
	}
}
