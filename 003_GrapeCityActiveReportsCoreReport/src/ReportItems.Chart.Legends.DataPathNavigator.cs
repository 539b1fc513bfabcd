/*
 * Walks a property path over chart data with one special rule: right after a Value segment on an
 * object exposing CARTESIAN_ANNO or OHLC_ANNO, the next segment treats the resolved value as a
 * list, either indexing it or collecting a property from each element. The rule lives in the
 * _isValueField flag, which ResolveSegment sets or clears on every call, so segments must be
 * resolved in path order on one instance.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataPathNavigator : PropertyPath<object>
    {
        private bool _isValueField = false;


        protected override List<string> SplitPath(string a)
        {
            if (a != null)
            {
                return TemplateStringHelper.slicePathArray(a);
            }

            return new List<string>();
        }


        protected override object ConvertResult(object a)
        {
            return a;
        }


        /// <summary>
        /// Returns EnumHelpers.Undefined whatever the object and segment.
        /// </summary>
        protected override object GetFallbackValue(object a, string b)
        {
            return EnumHelpers.Undefined;
        }


        protected override object ResolveSegment(object a, string b)
        {
            object rv;

            if (_isValueField)
            {
                rv = _mapListProperty(ObjectExtensions.asArray<object>(a), b);
            }
            else
            {
                rv = base.ResolveSegment(a, b);
            }

            if (b == "Value" && a is IInterfaceQuery)
            {
                IInterfaceQuery annotation = a as IInterfaceQuery;
                _isValueField = ((annotation.queryInterface("CARTESIAN_ANNO") != null) || (annotation.queryInterface("OHLC_ANNO") != null));
            }
            else
            {
                _isValueField = false;
            }

            return rv;
        }

        public DataPathNavigator(string tag) : base(tag) {

            _isValueField = false;
        }

        /// <summary>
        /// A segment that reads as an index selects one element; any other name gathers that
        /// property from every element, dropping null values.
        /// </summary>
        private object _mapListProperty( List<object> annotationsList, string propertyName )
        {
            double? index = _toIndex(propertyName);

            if (index == null)
            {
                List<object> results = new List<object>();

                foreach (var annotation in annotationsList)
                {
                    object prop = EnumHelpers.getPropertyValue(annotation, propertyName);
                    if (prop != null)
                    {
                        ArrayExtensions.Push(results, new object[] { prop });
                    }
                }

                return results;
            }
            else
            {
                return ArrayExtensions.Get(annotationsList, index);
            }
        }

        /// <summary>
        /// Accepts only non-negative whole numbers: "3" gives 3, while "-1", "1.5" and text that
        /// converts to NaN give null and fall back to property mapping.
        /// </summary>
        private double? _toIndex( string str )
        {
            if ( str != null )
            {
                double n = DoubleHelper.ToNumber( str );

                if ( !DoubleHelper.isNaN( n ) && n >= 0)
                {
                    if ( MathHelpers._isInteger( n ) )
                    {
                        return n;
                    }
                }
            }

            return null;
        }
    }
}
