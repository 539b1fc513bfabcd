/*
 * Lists 53 hatch patterns for a fill. No values are given, so each takes its position from 0 in
 * declaration order: Horizontal is 0, Percent05 is 6 and SolidDiamond is 52. Reordering or
 * inserting members shifts the number of every later name.
 */
using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The hatch pattern of a shape's fill.
    /// </summary>
    public enum HatchStyle
    {
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal,
        Cross,
        DiagonalCross,
        /// <summary>
        /// The percent patterns run from Percent05 at 6 to Percent90 at 17, which is twelve
        /// members.
        /// </summary>
        Percent05,
        Percent10,
        Percent20,
        Percent25,
        Percent30,
        Percent40,
        Percent50,
        Percent60,
        Percent70,
        Percent75,
        Percent80,
        Percent90,
        LightDownwardDiagonal,
        LightUpwardDiagonal,
        DarkDownwardDiagonal,
        DarkUpwardDiagonal,
        WideDownwardDiagonal,
        WideUpwardDiagonal,
        LightVertical,
        LightHorizontal,
        NarrowVertical,
        NarrowHorizontal,
        DarkVertical,
        DarkHorizontal,
        DashedDownwardDiagonal,
        DashedUpwardDiagonal,
        DashedHorizontal,
        DashedVertical,
        SmallConfetti,
        LargeConfetti,
        ZigZag,
        Wave,
        DiagonalBrick,
        HorizontalBrick,
        Weave,
        Plaid,
        Divot,
        DottedGrid,
        DottedDiamond,
        Shingle,
        Trellis,
        Sphere,
        SmallGrid,
        SmallCheckerBoard,
        LargeCheckerBoard,
        OutlinedDiamond,
        SolidDiamond
    }
}
