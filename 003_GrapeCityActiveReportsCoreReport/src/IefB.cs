/*
 * Defines value-equality comparers, deep cloners and validators for chart color options: solid
 * colors, linear and radial gradients, pattern fills, and their color stops, gradient positions
 * and pattern items. The comparers and cloners are stateless singletons reached through static
 * fields. The color-option comparer checks the runtime kind of both values and hands them to the
 * matching specialized comparer, and the pattern and gradient comparers call back into the stop,
 * position, pattern and color comparers for their nested members. Each cloner builds a new option
 * object, carries strict mode over, copies the base option data and then rebuilds nested lists
 * item by item. The validators check or repair options, report problems through ReportErrors and
 * return the value to keep, which may be null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    #region Equality Comparers
    /// <summary>
    /// Compares any two color options by value, whatever their concrete kind, by passing them to
    /// the comparer for that kind.
    /// </summary>
    internal class ColorOptionEqualityComparer : IValueEquality<IColorOption> {

        /// <summary>
        /// Returns true when both values are null or are the same reference, and false when only
        /// one is null. Otherwise the first branch whose type test both values pass picks the
        /// comparer. If a passes a test but b does not, the later branches are still tried. Values
        /// of two different kinds fall through to false; for example, a solid color against a
        /// linear gradient matches no branch.
        /// </summary>
        public bool _equalsWith(IColorOption a, IColorOption b) {
            
            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            if (a is IColorFillOptions a1 && b is IColorFillOptions b1) {
                return PatternOptionEqualityComparer.Instance._equalsWith(a1, b1);
            }
            else if (a is IColorValue a2 && b is IColorValue b2) {
                return SolidColorEqualityComparer.Instance._equalsWith(a2, b2);
            }
            else if (a is LinearGradientOption a3 && b is LinearGradientOption b3) {
                return LinearGradientEqualityComparer.Instance._equalsWith(a3, b3);
            }
            else if (a is RadialGradientOption a4 && b is RadialGradientOption b4) {
                return RadialGradientEqualityComparer.Instance._equalsWith(a4, b4);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Static initializers run in declaration order, so the list comparer below is built after
        /// this instance exists; moving it above this line would give the list comparer a null
        /// element comparer.
        /// </summary>
        public static readonly ColorOptionEqualityComparer _colorOptionEqualityComparer = new ColorOptionEqualityComparer();

        public static readonly ListEqualityComparer<IColorOption> _colorOptionArrayEqualityComparer = new ListEqualityComparer<IColorOption>(_colorOptionEqualityComparer);
    }
    #endregion

    #region Validator

    #region FillOrStroke 
    internal class ColorOptionValidator : ValidatorBase<IColorOption> {
        /// <summary>
        /// When set, LinearGradientOption values pass validation; taken from the constructor's
        /// second argument.
        /// </summary>
        readonly bool qar;
        /// <summary>
        /// When set, RadialGradientOption values pass validation; taken from the constructor's
        /// third argument.
        /// </summary>
        readonly bool qas;
        /// <summary>
        /// When set, pattern fills (IColorFillOptions) pass validation; taken from the
        /// constructor's fourth argument.
        /// </summary>
        readonly bool qat;

        /// <summary>
        /// a goes to the base validator. b, c and d each default to false, so when only a is given,
        /// solid colors are the only kind accepted.
        /// </summary>
        public ColorOptionValidator(bool a, bool b = false, bool c = false, bool d = false) : base(a) {
            qar = b;
            qas = c;
            qat = d;
        }

        public override IColorOption validate(IColorOption a, string b, object c) {

            // A missing option is not an error: null is returned and nothing is reported.
            if (a is null) {
                return null;
            }

            // Solid colors are accepted whatever the flags are.
            if (a is IColorValue) {
                return a;
            }

            if (qar && a is LinearGradientOption) {
                return a;
            }

            if (qas && a is RadialGradientOption) {
                return a;
            }

            if (qat && a is IColorFillOptions) {
                return a;
            }

            // Anything not admitted above, such as a radial gradient while qas is false, is
            // serialized for the error report and replaced with null.
            this.ReportErrors(OptionHelper.SerializeOption(a), b, c, ErrorCode.InvalidJSON17);
            return null;
        }
    }
    #endregion

    #endregion

    #region Clone Maker

    #region ColorOption
    /// <summary>
    /// Deep-copies a gradient color stop into a new ColorStopOption.
    /// </summary>
    internal class ColorStopCloner : ICloneFactory<IGradientStop> {

        public IGradientStop _cloneOf(IGradientStop a) {

            // Strict mode is carried over only when the source implements IStrictModeOption;
            // otherwise null is passed.
            var option = new ColorStopOption(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            // The base option data is copied first, and color and stop are then assigned so that
            // the clone's typed properties take the source's values.
            option._setOption(a.option());
            option.color = a.color;
            option.stop = a.stop;
            return option;
        }

        public static readonly ColorStopCloner Instance = new ColorStopCloner();
    }
    #endregion

    #region GradientStop

    #region ColorStopEqualityComparer
    internal class ColorStopEqualityComparer : IValueEquality<IGradientStop> {

        /// <summary>
        /// Null handling is the same as in the color-option comparer. Two stops are equal only when
        /// their stop values match as nullable numbers and their colors match under the ordinal
        /// string comparer.
        /// </summary>
        public bool _equalsWith(IGradientStop a, IGradientStop b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            if (!NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.stop, b.stop))
                return false;

            if (!OrdinalStringComparer._stringEqualityComparer._equalsWith(a.color, b.color))
                return false;

            return true;
        }

        public static readonly ColorStopEqualityComparer Instance = new ColorStopEqualityComparer();

        /// <summary>
        /// List comparer used by both gradient comparers to compare colorStops.
        /// </summary>
        public static readonly ListEqualityComparer<IGradientStop> ArrayComparer = new ListEqualityComparer<IGradientStop>(Instance);
    }
    #endregion

    #endregion

    #region SolidFillOption
    internal class SolidColorCloner : ICloneFactory<IColorValue> {

        public IColorValue _cloneOf(IColorValue a) {

            // A solid color is copied into a new ChartColorStyle, whatever the concrete type of
            // the source.
            var option = new ChartColorStyle(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            option.color = a.color;
            return option;
        }

        public static readonly SolidColorCloner Instance = new SolidColorCloner();
    }
    #endregion

    #region Equals

    #region SolidColorEqualityComparer
    internal class SolidColorEqualityComparer : IValueEquality<IColorValue> {

        public bool _equalsWith(IColorValue a, IColorValue b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            // Two solid colors with different type values are unequal even when their color
            // strings match.
            if (a.type != b.type)
                return false;

            return OrdinalStringComparer._stringEqualityComparer._equalsWith(a.color, b.color);
        }

        public static readonly SolidColorEqualityComparer Instance = new SolidColorEqualityComparer();
    }
    #endregion

    #endregion

    #region Attribute Validation Attribute

    /// <summary>
    /// At most one validator per property, and it is not inherited by overriding properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    internal class ValidatorAttribute : Attribute {

        /// <summary>
        /// b collects any further constructor arguments for the validator. An explicit null is
        /// replaced by an empty array, so ValidatorArguments is never null.
        /// </summary>
        public ValidatorAttribute(Type a, params object[] b) {

            this.ValidatorType = a;
            this.ValidatorArguments = b ?? new object[0];
        }

        public Type ValidatorType { get; private set; }

        public object[] ValidatorArguments { get; private set; }
    }

    #endregion


    #region GradientStopListOption
    internal class GradientPositionCloner : ICloneFactory<IGradientStopPosition> {

        public IGradientStopPosition _cloneOf(IGradientStopPosition a) {

            // Copies a gradient position into a new GradientPositionItem, with keyword and offset
            // assigned after the base option data.
            var option = new GradientPositionItem(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            option.keyword = a.keyword;
            option.offset = a.offset;
            return option;
        }

        public static readonly GradientPositionCloner Instance = new GradientPositionCloner();
    }

    #region GradientPositionOption

    #region GradientPositionEqualityComparer
    internal class GradientPositionEqualityComparer : IValueEquality<IGradientStopPosition> {

        public bool _equalsWith(IGradientStopPosition a, IGradientStopPosition b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            // Positions are equal only when the keywords are equal and the offsets match as
            // nullable numbers.
            if (a.keyword != b.keyword)
                return false;

            return NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.offset, b.offset);
        }

        public static readonly GradientPositionEqualityComparer Instance = new GradientPositionEqualityComparer();

        public static readonly ListEqualityComparer<IGradientStopPosition> ArrayComparer = new ListEqualityComparer<IGradientStopPosition>(Instance);
    }
    #endregion

    #endregion
    /// <summary>
    /// Turns a radial gradient's position list into two entries with a non-right keyword first, or
    /// reports the list.
    /// </summary>
    internal class GradientPositionListValidator : ValidatorBase<List<IGradientStopPosition>> {

        public GradientPositionListValidator(bool a) : base(a){ }

        public override List<IGradientStopPosition> validate(List<IGradientStopPosition> a, string b, object c) {

            // A null or empty list is not reported; it is replaced by a new list of two default
            // items.
            if (a is null || a.Count == 0) {
                var list = new List<IGradientStopPosition>();

                list.Add(new GradientPositionItem());
                list.Add(new GradientPositionItem());
                return list;
            }

            // validValues refers to the same list object as a, not to a copy.
            var validValues = a;
            // A single position gets a middle item at offset 50 on the opposite side, so the list
            // reaches the two-item check below. A keyword on neither side leaves the middle item
            // at its defaults. Example: [Left] becomes [Left, CenterRight at 50].
            if (validValues.Count == 1) {
                var middleItem = new GradientPositionItem();

                if (validValues.Get(0).keyword == GradientPositionKeyword.CenterLeft
                    || validValues.Get(0).keyword == GradientPositionKeyword.Left) {
                    middleItem.keyword = GradientPositionKeyword.CenterRight;
                    middleItem.offset = 50;
                } else if (validValues.Get(0).keyword == GradientPositionKeyword.CenterRight
                    || validValues.Get(0).keyword == GradientPositionKeyword.Right) {
                    middleItem.keyword = GradientPositionKeyword.CenterLeft;
                    middleItem.offset = 50;
                }

                validValues.Push(middleItem);
            }

            if (validValues.Count == 2) {
                // Two left-side keywords cannot form a pair. The name of the second keyword is
                // reported and an empty list is returned.
                if ((validValues.Get(0).keyword == GradientPositionKeyword.CenterLeft
                    || validValues.Get(0).keyword == GradientPositionKeyword.Left)
                    && (validValues.Get(1).keyword == GradientPositionKeyword.CenterLeft
                    || validValues.Get(1).keyword == GradientPositionKeyword.Left)) {

                    var stopValue = EnumHelpers._enumValueToString((int)a.Get(1).keyword, typeof(GradientPositionKeyword));
                    this.ReportErrors(stopValue, b, c, ErrorCode.InvalidValue135);
                    return new List<IGradientStopPosition>();
                }

                // Trace: [Right] gains CenterLeft at 50. The second item is not right-side, so the
                // pair is reversed to [CenterLeft at 50, Right].
                if (validValues.Get(0).keyword == GradientPositionKeyword.CenterRight
                    || validValues.Get(0).keyword == GradientPositionKeyword.Right) {

                    if (validValues.Get(1).keyword == GradientPositionKeyword.CenterRight
                        || validValues.Get(1).keyword == GradientPositionKeyword.Right) {

                        var stopValue = EnumHelpers._enumValueToString((int)a.Get(1).keyword, typeof(GradientPositionKeyword));
                        this.ReportErrors(stopValue, b, c, ErrorCode.InvalidValue135);
                        return new List<IGradientStopPosition>();
                    }

                    // After this step the first item is never CenterRight or Right.
                    validValues.reverse();
                }

                return validValues;
            }

            // Lists longer than two are reported as a whole but returned unchanged.
            this.ReportErrors(a, b, c, ErrorCode.InvalidJSON17);
            return a;
        }
    }
    #endregion



    #region ColorStopListOption

    #region LinearGradientOption
    /// <summary>
    /// Deep-copies a linear gradient into a new GradientFillOption.
    /// </summary>
    internal class LinearGradientCloner : ICloneFactory<LinearGradientOption> {

        public LinearGradientOption _cloneOf(LinearGradientOption a) {

            var option = new GradientFillOption(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            option.angle = a.angle;
            // colorStops is rebuilt stop by stop through ColorStopCloner. Null entries stay null
            // and a null list stays null, so the clone holds no stop object of the source.
            option.colorStops = a.colorStops?.Select(x => x == null ? null : ColorStopCloner.Instance._cloneOf(x)).ToList();
            return option;
        }

        public static readonly LinearGradientCloner Instance = new LinearGradientCloner();
    }
    #endregion

    #region LinearGradientEqualityComparer
    internal class LinearGradientEqualityComparer : IValueEquality<LinearGradientOption> {

        public bool _equalsWith(LinearGradientOption a, LinearGradientOption b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            // Linear gradients are equal only when type, angle and the color stop lists all match.
            if (a.type != b.type)
                return false;

            if (!NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(a.angle, b.angle))
                return false;

            if (!ColorStopEqualityComparer.ArrayComparer._equalsWith(a.colorStops, b.colorStops))
                return false;

            return true;
        }

        public static readonly LinearGradientEqualityComparer Instance = new LinearGradientEqualityComparer();
    }
    #endregion

    #endregion

    #region PatternOption

    #region PatternStyleOption

    #region PatternMarkerOption

    #region PatternStyleOption
    /// <summary>
    /// Copies a pattern item into a new PatternStyleOptions. style is deep-copied through
    /// StyleOptionCloner when present; content is assigned directly.
    /// </summary>
    internal class PatternCloner : ICloneFactory<global::IPatternItem> {

        public global::IPatternItem _cloneOf(global::IPatternItem a) {

            var option = new PatternStyleOptions(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            option.style = a.style == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(a.style);
            option.content = a.content;
            return option;
        }

        public static readonly PatternCloner Instance = new PatternCloner();
    }
    #endregion

    #region EqualsWith

    #region PatternMarkerOption

    #region PatternEqualityComparer
    internal class PatternEqualityComparer : IValueEquality<global::IPatternItem> {

        public bool _equalsWith(global::IPatternItem a, global::IPatternItem b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            // content is compared with the != operator first, then style through the default style
            // comparer.
            if (a.content != b.content)
                return false;

            if (!StyleOptionComparers._defaultEqualityComparer._equalsWith(a.style, b.style))
                return false;

            return true;
        }

        public static readonly PatternEqualityComparer Instance = new PatternEqualityComparer();

        public static readonly ListEqualityComparer<global::IPatternItem> ArrayComparer = new ListEqualityComparer<global::IPatternItem>(Instance);
    }
    #endregion

    #endregion

    #endregion

    #region Validate

    #region PatternOption

    #region PatternStyleOption
    /// <summary>
    /// Checks a background's fill and stroke and fills in defaults for the parts that are missing.
    /// </summary>
    internal class FillStrokeValidator : ValidatorBase<BackgroundStyle> {

        public FillStrokeValidator(bool a = true) : base(a) { }

        public override BackgroundStyle validate(BackgroundStyle a, string b, object c) {

            // A null background is returned as null, with nothing reported and no defaults
            // applied.
            if (a is null) {
                return null;
            }

            // A pattern fill or stroke is reported, but the value stays in place and is returned
            // with the rest of the background.
            if (a.fill != null) {
                if (a.fill is IColorFillOptions) {
                    this.ReportErrors(a.fill, b, c, ErrorCode.InvalidJSON17);
                }
            }

            if (a.stroke != null) {
                if (a.stroke is IColorFillOptions) {
                    this.ReportErrors(a.stroke, b, c, ErrorCode.InvalidJSON17);
                }
            }

            // Defaults are written onto the passed object itself, which is also the return value:
            // a missing fill or stroke is built from a CSS color string, and an unset strokeWidth
            // becomes 0.
            if (a.fill is null) {
                a.fill = ColorOptionFactory._buildCssColorOptionFromCss("#BCCFF5");
            }

            if (!a.strokeWidth.HasValue) {
                a.strokeWidth = 0;
            }

            if (a.stroke is null) {
                a.stroke = ColorOptionFactory._buildCssColorOptionFromCss("#18A5FF");
            }

            return a;
        }
    }
    #endregion

    #endregion

    #endregion

    #region ColorOption

    #region NameColorOption

    #region ColorPatternOption
    /// <summary>
    /// Deep-copies a pattern fill into a new ColorPatternOptions.
    /// </summary>
    internal class PatternOptionCloner : ICloneFactory<IColorFillOptions> {

        public IColorFillOptions _cloneOf(IColorFillOptions a) {

            var option = new ColorPatternOptions(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            // color can be any color option, so it goes through the general color-option cloner.
            // The pattern list is rebuilt through PatternCloner, keeping null entries and a null
            // list.
            option.color = a.color == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(a.color);
            option.pattern = a.pattern?.Select(x => x == null ? null : PatternCloner.Instance._cloneOf(x)).ToList();
            return option;
        }

        public static readonly PatternOptionCloner Instance = new PatternOptionCloner();
    }
    #endregion

    #endregion

    #region EqualsWith
    internal class PatternOptionEqualityComparer : IValueEquality<IColorFillOptions> {

        public bool _equalsWith(IColorFillOptions a, IColorFillOptions b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            if (a.type != b.type)
                return false;

            // color is compared through the general color comparer. If a pattern's color is itself
            // a pattern fill, that call comes back into this comparer.
            if (!ColorOptionEqualityComparer._colorOptionEqualityComparer._equalsWith(a.color, b.color))
                return false;

            if (!PatternEqualityComparer.ArrayComparer._equalsWith(a.pattern, b.pattern))
                return false;


            return true;
        }

        public static readonly PatternOptionEqualityComparer Instance = new PatternOptionEqualityComparer();
    }
    #endregion

    #endregion

    #region GradientOption

    #region MeshGradientOption

    #region MeshGradientStopListOption
    /// <summary>
    /// Deep-copies a radial gradient into a new GradientOptions.
    /// </summary>
    internal class RadialGradientCloner : ICloneFactory<RadialGradientOption> {

        public RadialGradientOption _cloneOf(RadialGradientOption a) {

            var option = new GradientOptions(strictMode: a is IStrictModeOption strictOption ? strictOption._strictMode : (bool?)null);

            option._setOption(a.option());
            // extentKeyword is assigned directly. The color stop and position lists are both
            // rebuilt item by item, and a null list stays null.
            option.extentKeyword = a.extentKeyword;

            option.colorStops = a.colorStops?.Select(x => x == null ? null : ColorStopCloner.Instance._cloneOf(x)).ToList();
            option.position = a.position?.Select(x => x == null ? null : GradientPositionCloner.Instance._cloneOf(x)).ToList();
            return option;
        }

        public static readonly RadialGradientCloner Instance = new RadialGradientCloner();
    }
    #endregion

    #region EqualsWith

    #region MeshGradientOption

    #region RadialGradientEqualityComparer
    internal class RadialGradientEqualityComparer : IValueEquality<RadialGradientOption> {

        public bool _equalsWith(RadialGradientOption a, RadialGradientOption b) {

            if (ReferenceEquals(null, a) && !ReferenceEquals(null, b))
                return false;
            if (ReferenceEquals(null, b) && !ReferenceEquals(null, a))
                return false;
            if (ReferenceEquals(a, b))
                return true;

            // Radial gradients are equal only when type, extent keyword, position list and color
            // stops all match.
            if (a.type != b.type)
                return false;

            if (a.extentKeyword != b.extentKeyword)
                return false;

            if (!GradientPositionEqualityComparer.ArrayComparer._equalsWith(a.position, b.position))
                return false;

            if (!ColorStopEqualityComparer.ArrayComparer._equalsWith(a.colorStops, b.colorStops))
                return false;

            return true;
        }

        public static readonly RadialGradientEqualityComparer Instance = new RadialGradientEqualityComparer();
    }
    #endregion

    #endregion

    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
}
