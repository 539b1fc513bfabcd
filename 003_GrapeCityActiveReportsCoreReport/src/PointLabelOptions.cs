/*
 * Holds label options for chart points: a text content string plus two lists of doubles,
 * labelCenter and shapeScale. Each setter passes the incoming value to a validator built with the
 * same arguments as its Validator attribute and stores whatever the validator returns, if that
 * differs from the current value. The constructor leaves all three fields null and fills them from
 * JSON through OptionHelper.LoadOptions only when an element is given.
 */
using System.Collections.Generic;
using System.Text.Json;

#nullable disable warnings
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointLabelOptions : OptionBase, ILabelShape, IChartOption
    {
        private string _content;
        private List<double> _shapeScale;
        private List<double> _labelCenter;

        [ValueConverter(typeof(DoubleListConverter), new object[]
        {
            true,
            2,
            0.5
        })]
        [Validator(typeof(DoubleListValidator), new object[]
        {
            true,
            2,
            null,
            null,
            false,
            0.5
        })]
        public List<double> labelCenter
        {
            get
            {
                return this._labelCenter;
            }
            set
            {
                // The result of validate replaces value, so the validator can substitute or adjust
                // the list before it is stored. Lists compare by reference here, so a new list
                // with the same numbers still replaces the old one.
                value = new DoubleListValidator(true, 2, default(double?), default(double?), false, 0.5).validate(value, "labelCenter", this);
                if (this._labelCenter != value)
                {
                    this._labelCenter = value;
                }
            }
        }

        [ValueConverter(typeof(DoubleListConverter), new object[]
        {
            true,
            2,
            1
        })]
        [Validator(typeof(DoubleListValidator), new object[]
        {
            true,
            2,
            0,
            null,
            false,
            1
        })]
        public List<double> shapeScale
        {
            get
            {
                return this._shapeScale;
            }
            set
            {
                // Same pattern as labelCenter, but the validator's third argument is 0.0 instead
                // of null and its last is 1.0 instead of 0.5, matching the attribute above.
                value = new DoubleListValidator(true, 2, 0.0, default(double?), false, 1.0).validate(value, "shapeScale", this);
                if (this._shapeScale != value)
                {
                    this._shapeScale = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[]
        {
            false
        })]
        [Validator(typeof(StringValidator), new object[]
        {
            false,
            true,
            false
        })]
        public string content
        {
            get
            {
                return this._content;
            }
            set
            {
                // Strings compare by value, so setting identical text leaves the field untouched.
                // The stored text is the validator's result, not the raw input.
                value = new StringValidator(false, true, false).validate(value, "content", this);
                int num;
                if (this._content != value)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                if (num == 0)
                {
                    this._content = value;
                }
            }
        }

        public PointLabelOptions(JsonElement? jsonOrLevel = default(JsonElement?), bool? strictMode = default(bool?))
            : base(null, strictMode)
        {
            // All three fields start null, so when no JSON is given every property reads as null
            // until it is set.
            this._content = null;
            this._shapeScale = null;
            this._labelCenter = null;
            int num;
            if (jsonOrLevel.HasValue)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                OptionHelper.LoadOptions<PointLabelOptions>(this, jsonOrLevel, strictMode);
            }
        }
    }
}
