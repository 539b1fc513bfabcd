/*
 * Combinable feature bits, where each Pro value also includes its base bit.
 */
using System;

namespace GrapeCity.Licenses
{
	[Flags]
	internal enum Features
	{
		None = 0,
		Engine = 1,
		EnginePro = Engine | 2,
		Export = 4,
		ExportPro = Export | 8,
		WebViewer = 16,
		WebDesigner = 32,
		WinViewer = 64,
		WinDesigner = 128,
		EditorPane = 256,
		WebFormsViewer = 512,

		/// <summary>
		/// 8191 sets bits 0 through 12, so it includes every flag above.
		/// </summary>
		Professional = 8191,
		Standard = Engine | Export | WinViewer | EditorPane,
	}
}
