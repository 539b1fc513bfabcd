/*
 * Reads and writes a value inside an object graph along a path that derived classes split into
 * segments. _getValue passes source through ResolveSegment once per segment, each result becoming
 * the next target, and hands the final object to ConvertResult. _setValue walks every segment but
 * the last in the same way and stops silently when a step cannot be resolved, then assigns the
 * last segment as a property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class PropertyPath<TValue> : IValueAccessor<TValue>
    {
        /// <summary>
        /// List of accessors.
        /// </summary>
        protected System.Collections.Generic.List<string> segments                    ;


        /// <summary>
        /// Converts path into list of accessors.
        /// </summary>
        /// <param name="path">Path that must be converted into list of accessors.</param>
        /// <returns>List of accessors for specified path.</returns>
        protected         abstract System.Collections.Generic.List<string>     SplitPath(string path);
protected         abstract TValue       ConvertResult(object value);
/// <summary>
/// Called with the current target and segment whenever a step cannot be read normally: a null
/// target, a target failing the type check, a non-numeric array segment, or a missing property.
/// </summary>
protected         abstract object       GetFallbackValue                                                        (object target, string segment);
public        PropertyPath   (string path)
{
// SplitPath runs from the base constructor, before any derived constructor body, so an override
// must not depend on fields that body sets.
segments           = SplitPath(path);
}
protected virtual object ResolveSegment                                                           (object target, string segment)
{
// A null anywhere along the path goes to the fallback instead of throwing.
if ((target == null ? 0 : 1) == 0)
{
return GetFallbackValue(target, segment);
}

int           objectCheck;
// Only targets whose TypeOf result matches a decoded constant are inspected further; all others go
// straight to the fallback.
if (DoubleHelper.TypeOf(target) == TextResources.DecodeText("⁡", 59707))
{
objectCheck = 0;
}
else
{
objectCheck = 1;
}

if (objectCheck == 0)
{
int           arrayCheck;
if (ArrayUtil.isArray(target))
{
arrayCheck = 0;
}
else
{
arrayCheck = 1;
}

if (arrayCheck == 0)
{
int           keywordCheck;
// On an array, a segment equal to this decoded keyword is read as a property rather than parsed as
// an index.
if (segment == TextResources.DecodeText("‍⁠⁢⁤", 61997))
{
keywordCheck = 0;
}
else
{
keywordCheck = 1;
}

if (keywordCheck == 0)
{
return     EnumHelpers.getPropertyValue(target, segment);
}

// A long enough segment whose first and last characters match two decoded delimiters is narrowed
// with substring before it is parsed as an index.
if (segment.Length > ChartDataLoader.GetIntValue(3))
{
if (StringExtensions.charAt(segment, ChartDataLoader.GetDoubleValue(0)) == TextResources.DecodeText("", 62049))
{
int           closeCheck;
if (StringExtensions.charAt(segment, segment.Length - ChartDataLoader.GetIntValue(1)) == TextResources.DecodeText("", 58773))
{
closeCheck = 0;
}
else
{
closeCheck = 1;
}

if (closeCheck == 0)
{
segment = StringExtensions.substring(segment, ChartDataLoader.GetDoubleValue(1), (double)(segment.Length - ChartDataLoader.GetIntValue(1)));
}
}
}

// A segment that does not parse gives NaN and reaches the fallback in its narrowed form, if
// narrowing happened.
double        index = DoubleHelper.parseInt(segment, ChartDataLoader.GetIntValue(6));
if (DoubleHelper.isNaN(index))
{
return GetFallbackValue(target, segment);
}

System.Collections.Generic.List<object> items = ObjectExtensions.asArray<object>(target);
// An index outside the range bounded above by the item count returns null, not the fallback, so
// out-of-range and non-numeric segments give different results.
if (index < items.Count && ChartDataLoader.GetDoubleValue(0) <= index)
{
return ArrayExtensions.Get<    object>(items, index);
}

return null;
}

// For non-array targets only an existing property is read; a missing one goes to the fallback.
if (EnumHelpers.hasProperty(target, segment, ChartDataLoader.GetIntValue(1) != 0))
{
return     EnumHelpers.getPropertyValue(target, segment);
}

return GetFallbackValue(target, segment);
}

return GetFallbackValue(target, segment);
}
/// <summary>
/// Always returns null here, so in _setValue any intermediate step that is missing or fails the
/// type check ends the write without any change.
/// </summary>
protected         object     CreateMissingContainer(object target, string segment)
{
return null;
}

protected         void      SetLeafValue(object target, string segment, TValue value)
{
EnumHelpers.setPropertyValue(target, segment, value);
}

/// <summary>
/// Gets value from object by path.
/// </summary>
/// <param name="source">Object that holds value.</param>
/// <returns>Value of specified object.</returns>
public TValue _getValue(object source)
{
int   index = default, count = default;
// With an empty segment list, source itself goes to ConvertResult.
if (segments.Count > ChartDataLoader.GetIntValue(0))
{
for (count = segments.Count, index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
{
string        segment = ArrayExtensions.Get<    string>(segments, index);
source        = ResolveSegment(source, segment);
}
}

return ConvertResult(source);
}


/// <summary>
/// Sets value of target by path.
/// </summary>
/// <param name="source">Object that holds value.</param>
/// <param name="value">Value that must be set.</param>
public        void _setValue(object source, TValue value)
{
int   position = default, end = default;
if (segments.Count > ChartDataLoader.GetIntValue(0))
{
// The loop stops one short of the last segment, which is kept for the assignment below.
for (position = ChartDataLoader.GetIntValue(0), end = segments.Count - ChartDataLoader.GetIntValue(1); position < end; position += ChartDataLoader.GetIntValue(1))
{
string        segment = ArrayExtensions.Get<    string>(segments, position);
int           objectCheck;
if (DoubleHelper.TypeOf(source) == TextResources.DecodeText("⁡", 57597))
{
objectCheck = 0;
}
else
{
objectCheck = 1;
}

if (objectCheck == 0)
{
int           arrayCheck;
if (ArrayUtil.isArray(source))
{
arrayCheck = 0;
}
else
{
arrayCheck = 1;
}

if (arrayCheck == 0)
{
if (segment.Length > ChartDataLoader.GetIntValue(3))
{
if (StringExtensions.charAt(segment, ChartDataLoader.GetDoubleValue(0)) == TextResources.DecodeText("", 61745))
{
int           closeCheck;
if (StringExtensions.charAt(segment, segment.Length - ChartDataLoader.GetIntValue(1)) == TextResources.DecodeText("", 60135))
{
closeCheck = 0;
}
else
{
closeCheck = 1;
}

if (closeCheck == 0)
{
segment        = StringExtensions.substring(segment, ChartDataLoader.GetDoubleValue(1), (double)(segment.Length - ChartDataLoader.GetIntValue(1)));
}
}
}

double        index = DoubleHelper.parseInt(segment, ChartDataLoader.GetIntValue(6));
if (DoubleHelper.isNaN(index))
{
source        = CreateMissingContainer(source, segment);
if ((source == null ? 0 : 1) == 0)
{
return;
}
}
else
{
source        = ArrayExtensions.Get<    object>(ObjectExtensions.asArray<object>(source), index);
}
}
else
{
if (EnumHelpers.hasProperty(source, segment, ChartDataLoader.GetIntValue(1) != 0))
{
source        = ResolveSegment(source, segment);
}
else
{
source        = CreateMissingContainer(source, segment);
if ((source == null ? 0 : 1) == 0)
{
return;
}
}
}
}
else
{
source        = CreateMissingContainer(source, segment);
if ((source == null ? 0 : 1) == 0)
{
return;
}
}
}
}

// The write happens only when the final container passes the same type check applied at each step.
if (DoubleHelper.TypeOf(source) != TextResources.DecodeText("⁡", 57597))
{
return;
}

string        lastSegment = ArrayExtensions.Get<    string>(segments, segments.Count - ChartDataLoader.GetIntValue(1));
if (EnumHelpers.hasProperty(source, lastSegment, ChartDataLoader.GetIntValue(1) != 0))
{
EnumHelpers.setPropertyValue(source, lastSegment, value);
return;
}

// Reached when the container lacks the last property.
SetLeafValue(source, lastSegment, value);
}
    }
}
