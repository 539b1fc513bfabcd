/*
 * Extends a connector shape with a text value and a nullable flag that records how the last
 * interpolation went, and overrides reset, copy, interpolation, equality and cloning so both
 * travel with the shape. clone builds a fresh node and fills it through assign, which reads the
 * source's text and flag through ITextLerp.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RenderNode : ConnectorShape, ITextLerp, IShapeBox, IRotatable, IInterpolable, ICloneable<IInterpolable>, IValueEquatable<IInterpolable>
    {
        /// <summary>
        /// Null after init; true when the last lerp found matching connection points and
        /// interpolated the base shape, false when it left the base shape untouched.
        /// </summary>
        private bool? lerped;
        private string text;

        public override void init()
        {
            base.init();
            lerped = null;
            text = null;
        }

        public override void assign(IInterpolable other)
        {
            base.assign(other);
            ITextLerp source = other as ITextLerp;
            text = source._getText();
            lerped = source._getLerped();
        }

        public override void lerp(IInterpolable from, IInterpolable to, double t)
        {
            ITextLerp source = from as ITextLerp;
            ITextLerp target = to as ITextLerp;
            // The base geometry is interpolated only when both ends share a connection point;
            // otherwise the shape keeps its current state.
            if (source._getConnectionPoint().equalsWith(target._getConnectionPoint()))
            {
                lerped = true;
                base.lerp(from, to, t);
            }
            else
            {
                lerped = false;
            }

            // Text is recomputed from both ends and t on every call, whether or not the shape
            // itself was interpolated.
            text = ChartHelpers.ReplaceWithFormat(source._getText(), target._getText(), t);
        }

        public override bool equalsWith(IInterpolable other)
        {
            // Text is compared first by string equality, so nodes whose shapes match but whose
            // text differs are unequal.
            if (other is RenderNode && text == (other as RenderNode)._getText())
            {
                return base.equalsWith(other as RenderNode);
            }

            return false;
        }

        public string _getText()
        {
            return text;
        }

        public void _setText(string value)
        {
            text = value;
        }

        public bool? _getLerped()
        {
            return lerped;
        }

        public override IInterpolable clone()
        {
            RenderNode node = new RenderNode();
            node.assign(this);
            return node;
        }
    }
}
