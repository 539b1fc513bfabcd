/*
 * Turns a path-data string into a list of path command objects, and also provides the factory
 * methods that create each kind of command. _buildPathCommands splits the text into segments with
 * one pattern and splits each trimmed segment into tokens with a second pattern. It then
 * dispatches on the lowercased first token to a private Parse method for that command kind. Each
 * Parse method converts its argument texts to doubles and rejects NaN with a ChartTypeException.
 * When the command text matches its relative form, it also reads the current position from the
 * commands already built, then passes everything to the matching public _build method. Relative
 * and smooth commands look back at pathCommands, so each command must be appended in input order
 * before the next one is parsed.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Holds no instance fields, so one instance (the static _defaultPathCommandBuilder) can serve
  /// every caller, and the only state carried between commands is the pathCommands list passed in.
  /// </summary>
  internal class PathCommandBuilder : IPathCommandBuilder
  {
    /// <summary>
    /// Builds a move command from two coordinate texts, converting relative input to absolute
    /// coordinates using the end of the commands already in pathCommands.
    /// </summary>
    private IMoveCommand ParseMoveToCommand(string command, string xText, string yText, List<IPathCommand> pathCommands)
    {
      // curX and curY keep the loader's default value unless the relative branch below replaces
      // them, so absolute commands never read the existing list.
      double curX = ChartDataLoader.GetDoubleValue(0), curY = ChartDataLoader.GetDoubleValue(0);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      // x and y are checked separately so the exception argument names whichever coordinate text
      // failed; x is checked first, so when both are bad only xText is reported.
      if (DoubleHelper.isNaN(x))
      {
        int errorCode = ChartDataLoader.GetIntValue(27);
        object[] args = new object[ChartDataLoader.GetIntValue(1)];
        args[ChartDataLoader.GetIntValue(0)] = xText;
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, args);
      }

      if (DoubleHelper.isNaN(y))
      {
        int errorCode = ChartDataLoader.GetIntValue(27);
        object[] args = new object[ChartDataLoader.GetIntValue(1)];
        args[ChartDataLoader.GetIntValue(0)] = yText;
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, args);
      }

      // The relative flag starts from one loader value and is replaced, together with the current
      // point, only when the command text exactly equals the resource text; any other spelling
      // keeps the absolute path.
      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      if (command == TextResources.DecodeText("", 63443))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        // The current point comes from the commands already built, which is why _buildPathCommands
        // pushes each command before parsing the next one.
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      return _buildMoveToPathCommand(x, y, isRelative, curX, curY);
    }

    /// <summary>
    /// Same flow as ParseMoveToCommand, except that one combined NaN check raises an exception with
    /// an empty argument array, so the error cannot name the bad text.
    /// </summary>
    private ILineCommand ParseLineToCommand(string command, string xText, string yText, List<IPathCommand> pathCommands)
    {
      double curX = ChartDataLoader.GetDoubleValue(0), curY = ChartDataLoader.GetDoubleValue(0);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      if (command == TextResources.DecodeText("", 62021))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      return _buildLineToPathCommand(x, y, isRelative, curX, curY);
    }

    /// <summary>
    /// The y coordinate is always taken from the current position, whether the command is relative
    /// or not, so the line keeps the previous vertical value. Only curX depends on the relative
    /// branch. For example, if the flag is set and the text is "5" after a point at (10, 20), the
    /// result is x 15, y 20.
    /// </summary>
    private ILineCommand ParseHorizontalLineToCommand(string command, string xText, List<IPathCommand> pathCommands)
    {
      double curX = ChartDataLoader.GetDoubleValue(0);
      double x = DoubleHelper.parseFloat(xText);
      if (DoubleHelper.isNaN(x))
      {
        int errorCode = ChartDataLoader.GetIntValue(27);
        object[] args = new object[ChartDataLoader.GetIntValue(1)];
        args[ChartDataLoader.GetIntValue(0)] = xText;
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, args);
      }

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      double y = PathGeometry._getPathCommandsCurrentY(pathCommands);
      if (command == TextResources.DecodeText("", 63300))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
      }
      return _buildHorizontalLineToPathCommand(x, y, isRelative, curX);
    }

    /// <summary>
    /// Mirror of the horizontal case: x is always the current x, and only curY depends on the
    /// relative branch. The builder takes y before x, so the argument order at the call below
    /// matters.
    /// </summary>
    private ILineCommand ParseVerticalLineToCommand(string command, string yText, List<IPathCommand> pathCommands)
    {
      double curY = ChartDataLoader.GetDoubleValue(0);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(y))
      {
        int errorCode = ChartDataLoader.GetIntValue(27);
        object[] args = new object[ChartDataLoader.GetIntValue(1)];
        args[ChartDataLoader.GetIntValue(0)] = yText;
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)errorCode, args);
      }

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      double x = PathGeometry._getPathCommandsCurrentX(pathCommands);
      if (command == TextResources.DecodeText("", 57755))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      return _buildVerticalLineToPathCommand(y, x, isRelative, curY);
    }

    /// <summary>
    /// All six texts are parsed before any is checked, so one bad value anywhere rejects the whole
    /// command. In the relative form, both control points and the end point are shifted by the same
    /// current point.
    /// </summary>
    private ICurveCommand ParseCurveToCommand(string command, string x1Text, string y1Text, string x2Text, string y2Text,
      string xText, string yText, List<IPathCommand> pathCommands)
    {
      double curX = ChartDataLoader.GetDoubleValue(0), curY = ChartDataLoader.GetDoubleValue(0);
      double x1 = DoubleHelper.parseFloat(x1Text);
      double y1 = DoubleHelper.parseFloat(y1Text);
      double x2 = DoubleHelper.parseFloat(x2Text);
      double y2 = DoubleHelper.parseFloat(y2Text);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(x1) || DoubleHelper.isNaN(y1) || DoubleHelper.isNaN(x2) || DoubleHelper.isNaN(y2)
        || DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      if (command == TextResources.DecodeText("", 63726))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      return _buildCurveToPathCommand(x1, y1, x2, y2, x, y, isRelative, curX, curY);
    }

    /// <summary>
    /// Unlike the other parsers, the previous command and the current point are fetched every time,
    /// because the first control point is derived from them even when the command is absolute.
    /// </summary>
    private ICurveCommand ParseSmoothCurveToCommand(string command, string x2Text, string y2Text, string xText, string yText,
      List<IPathCommand> pathCommands)
    {
      double x2 = DoubleHelper.parseFloat(x2Text);
      double y2 = DoubleHelper.parseFloat(y2Text);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(x2) || DoubleHelper.isNaN(y2) || DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());

      // Takes the entry at Count minus a loader value, so the list must already hold the earlier
      // commands of the path when this runs.
      IPathCommand previous = ArrayExtensions.Get<IPathCommand>(pathCommands, pathCommands.Count - ChartDataLoader.GetIntValue(1));
      double curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
      double curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      // The flag is true only when the match value (1 for an exactly matching command text, else
      // 0) exceeds the loader's value read as unsigned.
      bool isRelative = (command == TextResources.DecodeText("", 62032) ? 1u : 0u) > (uint)ChartDataLoader.GetIntValue(0);
      return _buildSmoothCurveToPathCommand(x2, y2, x, y, previous, curX, curY, isRelative);
    }

    /// <summary>
    /// Parses one control point and an end point. Both are shifted by the current point in the
    /// relative branch, and a NaN in any of the four values throws.
    /// </summary>
    private IQuadraticCommand ParseQuadraticCurveToCommand(string command, string x1Text, string y1Text, string xText, string yText,
      List<IPathCommand> pathCommands)
    {
      double curX = ChartDataLoader.GetDoubleValue(0), curY = ChartDataLoader.GetDoubleValue(0);
      double x1 = DoubleHelper.parseFloat(x1Text);
      double y1 = DoubleHelper.parseFloat(y1Text);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(x1) || DoubleHelper.isNaN(y1) || DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      if (command == TextResources.DecodeText("", 57730))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      return _buildQuadraticCurveToPathCommand(x1, y1, x, y, isRelative, curX, curY);
    }

    /// <summary>
    /// Parses only an end point. The control point is derived in
    /// _buildSmoothQuadraticCurveToPathCommand from the previous command, which is looked up here
    /// in the same way as in ParseSmoothCurveToCommand.
    /// </summary>
    private IQuadraticCommand ParseSmoothQuadraticCurveToCommand(string command, string xText, string yText, List<IPathCommand> pathCommands)
    {
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());
      IPathCommand previous = ArrayExtensions.Get<IPathCommand>(pathCommands, pathCommands.Count - ChartDataLoader.GetIntValue(1));
      double curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
      double curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      bool isRelative = (command == TextResources.DecodeText("", 57546) ? 1u : 0u) > (uint)ChartDataLoader.GetIntValue(0);
      return _buildSmoothQuadraticCurveToPathCommand(x, y, previous, curX, curY, isRelative);
    }

    /// <summary>
    /// Parses radii, rotation, both flags and the end point, all as doubles, so the NaN check
    /// covers the flag texts as well.
    /// </summary>
    private IArcToCommand ParseArcToCommand(string command, string rxText, string ryText, string rotationText, string largeArcText,
      string sweepText, string xText, string yText, List<IPathCommand> pathCommands)
    {
      double curX = ChartDataLoader.GetDoubleValue(0), curY = ChartDataLoader.GetDoubleValue(0);
      double rx = DoubleHelper.parseFloat(rxText);
      double ry = DoubleHelper.parseFloat(ryText);
      double rotation = DoubleHelper.parseFloat(rotationText);
      double largeArc = DoubleHelper.parseFloat(largeArcText);
      double sweep = DoubleHelper.parseFloat(sweepText);
      double x = DoubleHelper.parseFloat(xText);
      double y = DoubleHelper.parseFloat(yText);
      if (DoubleHelper.isNaN(rx) || DoubleHelper.isNaN(ry) || DoubleHelper.isNaN(rotation) || DoubleHelper.isNaN(largeArc)
        || DoubleHelper.isNaN(sweep) || DoubleHelper.isNaN(x) || DoubleHelper.isNaN(y))
        throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), Array.Empty<object>());

      bool isRelative = ChartDataLoader.GetIntValue(0) != 0;
      if (command == TextResources.DecodeText("", 62822))
      {
        isRelative = ChartDataLoader.GetIntValue(1) != 0;
        curX = PathGeometry._getPathCommandsCurrentX(pathCommands);
        curY = PathGeometry._getPathCommandsCurrentY(pathCommands);
      }
      // The int casts truncate toward zero, so a flag text such as "1.9" reaches the builder as 1.
      return _buildSvgArcToPathCommand(rx, ry, rotation, (int)largeArc, (int)sweep, x, y, isRelative, curX, curY);
    }

    /// <summary>
    /// Returns null rather than a partial list for null or empty input, for text the segment
    /// pattern does not match, for a segment that yields no tokens, and for a close segment
    /// followed by extra tokens. A non-numeric argument instead throws out of the Parse methods,
    /// since nothing here catches it.
    /// </summary>
    public List<IPathCommand> _buildPathCommands(string a)
    {
      if (a == null || a == "")
        return null;
      // Both patterns are built with the same second resource text; each segment found here is
      // later trimmed and split again into tokens at the inner match.
      PatternMatch segments = StringExtensions.match(a, new PatternMatcher(TextResources.DecodeText("", 58245), TextResources.DecodeText("", 59143)));
      if (segments == null)
        return null;
      List<IPathCommand> pathCommands = new List<IPathCommand>();
      foreach (string segment in segments)
      {
        PatternMatch tokens = StringExtensions.match(StringExtensions.trim(segment), new PatternMatcher(TextResources.DecodeText("", 61836), TextResources.DecodeText("", 59143)));
        if (tokens == null || tokens.Count <= ChartDataLoader.GetIntValue(0))
          return null;

        // Every branch lowercases the first token only for the comparison. The original token text
        // is kept and passed on, so the Parse methods can tell the relative and absolute spellings
        // apart.
        if (StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 59887))
        {
          // Once the command token is removed, any token that remains makes the whole result null,
          // not just this segment.
          ArrayExtensions.shift<string>(tokens);
          if (tokens.Count > ChartDataLoader.GetIntValue(0))
            return null;
          ClosePathCommand closeCommand = _buildClosePathCommand();
          IPathCommand[] closeItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
          closeItems[ChartDataLoader.GetIntValue(0)] = closeCommand;
          ArrayExtensions.Push<IPathCommand>(pathCommands, closeItems);
          continue;
        }

        // This branch has no continue after a successful move. The tokens left after the first
        // coordinate group get a command token prepended and are handled by the line branch below
        // in the same pass.
        if (StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 61629))
        {
          string moveName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // When fewer tokens remain than the loader's group size, no move command is added and
          // the segment continues to the later checks.
          if (tokens.Count >= ChartDataLoader.GetIntValue(3))
          {
            IMoveCommand moveCommand = ParseMoveToCommand(moveName, ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)), pathCommands);
            IPathCommand[] moveItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            moveItems[ChartDataLoader.GetIntValue(0)] = moveCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, moveItems);
            // Removes exactly as many tokens as the guard required, so the next group, if any,
            // starts at index zero.
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(3), Array.Empty<string>());
            if (tokens.Count <= ChartDataLoader.GetIntValue(0))
              continue;
            string[] implicitLine = new string[ChartDataLoader.GetIntValue(1)];
            // The original spelling of the move token decides which of two resource texts is
            // prepended. Only the first of them is the text the line branch compares against in
            // lowercase.
            implicitLine[ChartDataLoader.GetIntValue(0)] = moveName == TextResources.DecodeText("", 61629)
              ? TextResources.DecodeText("", 59744)
              : TextResources.DecodeText("", 61698);
            ArrayExtensions.unshift<string>(tokens, implicitLine);
          }
        }

        // The count guard is needed because the move branch can fall through after shifting off
        // its token with nothing left, and reading index zero of an empty list would fail.
        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 59744))
        {
          string lineName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Each pass consumes one argument group, so a single command token followed by several
          // groups yields several commands. A trailing group shorter than the required count is
          // left unused.
          while (tokens.Count >= ChartDataLoader.GetIntValue(3))
          {
            ILineCommand lineCommand = ParseLineToCommand(lineName, ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)), pathCommands);
            IPathCommand[] lineItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            lineItems[ChartDataLoader.GetIntValue(0)] = lineCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, lineItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(3), Array.Empty<string>());
          }
          // Skips the remaining branches, so a segment produces commands of at most one kind
          // besides a leading move.
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 59591))
        {
          string horizontalName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Horizontal lines take one token per command, so every remaining token becomes its own
          // line, each starting from the position left by the one before.
          while (tokens.Count >= ChartDataLoader.GetIntValue(1))
          {
            ILineCommand horizontalCommand = ParseHorizontalLineToCommand(horizontalName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)), pathCommands);
            IPathCommand[] horizontalItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            horizontalItems[ChartDataLoader.GetIntValue(0)] = horizontalCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, horizontalItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(1), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 59504))
        {
          string verticalName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Like the horizontal loop, each remaining token becomes a separate vertical line that
          // builds on the previously pushed command.
          while (tokens.Count >= ChartDataLoader.GetIntValue(1))
          {
            ILineCommand verticalCommand = ParseVerticalLineToCommand(verticalName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)), pathCommands);
            IPathCommand[] verticalItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            verticalItems[ChartDataLoader.GetIntValue(0)] = verticalCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, verticalItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(1), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 58062))
        {
          string curveName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // The group size and the positions of the six arguments within it all come from loader
          // values, and the whole group is spliced off after each command.
          while (tokens.Count >= ChartDataLoader.GetIntValue(20))
          {
            ICurveCommand curveCommand = ParseCurveToCommand(curveName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(3)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(14)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(21)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(27)), pathCommands);
            IPathCommand[] curveItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            curveItems[ChartDataLoader.GetIntValue(0)] = curveCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, curveItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(20), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 61166))
        {
          string smoothCurveName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Each smooth curve reads its predecessor from pathCommands, so within one run of groups
          // each command reflects the curve pushed just before it.
          while (tokens.Count >= ChartDataLoader.GetIntValue(21))
          {
            ICurveCommand smoothCurveCommand = ParseSmoothCurveToCommand(smoothCurveName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(3)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(14)), pathCommands);
            IPathCommand[] smoothCurveItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            smoothCurveItems[ChartDataLoader.GetIntValue(0)] = smoothCurveCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, smoothCurveItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(21), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 59978))
        {
          string quadraticName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Same group handling as the smooth curve branch, but the arguments go to the plain
          // quadratic parser, which needs no previous command.
          while (tokens.Count >= ChartDataLoader.GetIntValue(21))
          {
            IQuadraticCommand quadraticCommand = ParseQuadraticCurveToCommand(quadraticName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(3)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(14)), pathCommands);
            IPathCommand[] quadraticItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            quadraticItems[ChartDataLoader.GetIntValue(0)] = quadraticCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, quadraticItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(21), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 60010))
        {
          string smoothQuadraticName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // Each smooth quadratic derives its control point from the command pushed by the
          // previous iteration, so this loop depends on pushing before the next parse.
          while (tokens.Count >= ChartDataLoader.GetIntValue(3))
          {
            IQuadraticCommand smoothQuadraticCommand = ParseSmoothQuadraticCurveToCommand(smoothQuadraticName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)), pathCommands);
            IPathCommand[] smoothQuadraticItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            smoothQuadraticItems[ChartDataLoader.GetIntValue(0)] = smoothQuadraticCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, smoothQuadraticItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(3), Array.Empty<string>());
          }
          continue;
        }

        if (tokens.Count > ChartDataLoader.GetIntValue(0)
          && StringExtensions.toLowerCase(ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0))) == TextResources.DecodeText("", 58991))
        {
          string arcName = ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0));
          ArrayExtensions.shift<string>(tokens);
          // The arc branch is the last check, so its loop needs no continue. A segment whose first
          // token matches no branch adds nothing.
          while (tokens.Count >= ChartDataLoader.GetIntValue(19))
          {
            IArcToCommand arcCommand = ParseArcToCommand(arcName,
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(0)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(1)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(3)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(14)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(21)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(27)),
              ArrayExtensions.Get<string>(tokens, ChartDataLoader.GetIntValue(20)), pathCommands);
            IPathCommand[] arcItems = new IPathCommand[ChartDataLoader.GetIntValue(1)];
            arcItems[ChartDataLoader.GetIntValue(0)] = arcCommand;
            ArrayExtensions.Push<IPathCommand>(pathCommands, arcItems);
            ArrayExtensions.splice<string>(tokens, ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(19), Array.Empty<string>());
          }
        }
      }
      // Commands appear in input order, which is the order the relative and smooth parsers relied
      // on while reading the list.
      return pathCommands;
    }

    /// <summary>
    /// In the relative case, adds the current point to the target. For example, x 3, y 4 with a
    /// current point of (10, 20) gives (13, 24). The defaults of zero let absolute callers omit the
    /// last three arguments.
    /// </summary>
    public IMoveCommand _buildMoveToPathCommand(double x, double y, bool isRelative = false, 
      double curX = 0, double curY = 0)
    {
      if (isRelative)
      {
        x += curX;
        y += curY;
      }
      return new LineToCommand(x, y);
    }

    /// <summary>
    /// Applies the same relative offset as _buildMoveToPathCommand: x 3, y 4 from (10, 20) ends at
    /// (13, 24).
    /// </summary>
    public ILineCommand _buildLineToPathCommand(double x, double y, bool isRelative = false, 
      double curX = 0, double curY = 0)
    {
      if (isRelative)
      {
        x += curX;
        y += curY;
      }
      return new MoveToCommand(x, y);
    }

    /// <summary>
    /// Only x is offset. y is passed in already absolute, because the horizontal parser takes it
    /// from the current position.
    /// </summary>
    public ILineCommand _buildHorizontalLineToPathCommand(double x, double y, bool isRelative = false, 
      double curX = 0)
    {
      if (isRelative)
        x += curX;
      return new MoveToCommand(x, y);
    }

    /// <summary>
    /// Takes y before x, unlike the other builders. Only y is offset, and x is used as given.
    /// </summary>
    public ILineCommand _buildVerticalLineToPathCommand(double y, double x, bool isRelative = false, 
      double curY = 0)
    {
      if (isRelative)
        y += curY;
      return new MoveToCommand(x, y);
    }

    /// <summary>
    /// In the relative case, all three points are shifted by the same current point. For example,
    /// control points (1, 1) and (2, 2) with end (3, 3) from (10, 10) become (11, 11), (12, 12) and
    /// (13, 13).
    /// </summary>
    public ICurveCommand _buildCurveToPathCommand(double x1, double y1, double x2, double y2, double x,
      double y, bool isRelative = false, double curX = 0, double curY = 0)
    {
      if (isRelative)
      {
        x1 += curX;
        y1 += curY;
        x2 += curX;
        y2 += curY;
        x += curX;
        y += curY;
      }
      return new CubicCurveCommand(x1, y1, x2, y2, x, y);
    }

    /// <summary>
    /// The first control point comes from the previous command. If that command is a curve, it is a
    /// loader factor times the previous end point minus the previous second control point.
    /// Otherwise it is simply the current point. For example, after a line ending at (10, 20), x1,
    /// y1 become (10, 20).
    /// </summary>
    public ICurveCommand _buildSmoothCurveToPathCommand(double x2, double y2, double x, double y, IPathCommand prev, 
      double curX, double curY, bool isRelative = false)
    {
      double x1 = default;
      double y1 = default;

      if (prev is ICurveCommand)
      {
        ICurveCommand p = prev as ICurveCommand;
        x1 = ChartDataLoader.GetDoubleValue(16) * p.X - p.ControlPoint2X;
        y1 = ChartDataLoader.GetDoubleValue(16) * p.Y - p.ControlPoint2Y;
      }
      else
      {
        x1 = curX;
        y1 = curY;
      }

      // The derived first control point is already absolute, so only the second control point and
      // the end point get the relative offset.
      if (isRelative)
      {
        x += curX;
        y += curY;
        x2 += curX;
        y2 += curY;
      }

      return new CubicCurveCommand(x1, y1, x2, y2, x, y);
    }

    /// <summary>
    /// Offsets both the control point and the end point in the relative case. For example, control
    /// (1, 2) and end (3, 4) from (10, 10) become (11, 12) and (13, 14).
    /// </summary>
    public IQuadraticCommand _buildQuadraticCurveToPathCommand(double x1, double y1, double x, double y, 
      bool isRelative = false, double curX = 0, double curY = 0)
    {
      if (isRelative)
      {
        x1 += curX;
        y1 += curY;
        x += curX;
        y += curY;
      }
      return new QuadraticCurveCommand(x1, y1, x, y);
    }

    /// <summary>
    /// The control point uses the previous command's end point and control point when that command
    /// is quadratic, and the current point otherwise. Only the end point is then offset for the
    /// relative form.
    /// </summary>
    public IQuadraticCommand _buildSmoothQuadraticCurveToPathCommand(double x, double y, IPathCommand prev, double curX, double curY, 
      bool isRelative = false)
    {
      double x1 = default;
      double y1 = default;

      if (prev is IQuadraticCommand)
      {
        IQuadraticCommand p = prev as IQuadraticCommand;
        x1 = ChartDataLoader.GetDoubleValue(16) * p.X - p.ControlPointX;
        y1 = ChartDataLoader.GetDoubleValue(16) * p.Y - p.ControlPointY;
      }
      else
      {
        x1 = curX;
        y1 = curY;
      }
      if (isRelative)
      {
        x += curX;
        y += curY;
      }
      return new QuadraticCurveCommand(x1, y1, x, y);
    }

    /// <summary>
    /// In the relative case, only the end point is shifted. The radii, rotation and both flags pass
    /// through unchanged, since they do not describe a position.
    /// </summary>
    public IArcToCommand _buildSvgArcToPathCommand(double rx, double ry, double xAxisRotation, 
      int largeArcFlag, int sweepFlag, double x, double y, bool isRelative = false, 
      double curX = 0, double curY = 0)
    {
      if (isRelative)
      {
        x += curX;
        y += curY;
      }
      return new ArcToCommand(rx, ry, xAxisRotation, largeArcFlag, sweepFlag, x, y);
    }

    /// <summary>
    /// Forwards every argument unchanged. It applies no relative offset and is not called by
    /// _buildPathCommands.
    /// </summary>
    public IArcCommand _buildCanvasArcToPathCommand(double x, double y, double radius, double startAngle, 
      double endAngle, double controlX1, double controlY1, int counterclockwise)
    {
      return new EllipticalArcCommand(x, y, radius, startAngle, endAngle, controlX1, controlY1, counterclockwise);
    }

    public ClosePathCommand _buildClosePathCommand()
    {
      return new ClosePathCommand();
    }

    /// <summary>
    /// A shared instance for callers that do not need their own builder. The class keeps no fields,
    /// so calls through it share no state except the list each caller passes.
    /// </summary>
    public static readonly IPathCommandBuilder _defaultPathCommandBuilder = new PathCommandBuilder();
  }
}
