/*
 * Copies a label-shape definition into a new PointLabelOptions. It keeps the strict-mode flag and
 * the raw option and copies content. It then copies labelCenter and shapeScale element by element
 * into new lists.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LabelShapeOptionCloner : ICloneFactory<ILabelShape>
    {
        public ILabelShape _cloneOf(ILabelShape definition)
        {
            PointLabelOptions newDefinition = new PointLabelOptions(new JsonElement?(), definition is IStrictModeOption ? ((IStrictModeOption)definition)._strictMode : new bool?());
            newDefinition._setOption(definition.option());
            newDefinition.content = definition.content;

            // A null list stays null, and a non-null list, even an empty one, becomes a fresh
            // list, so editing the clone leaves the source untouched. Example: labelCenter [0.5,
            // 0.5] becomes a separate list holding 0.5 and 0.5.
            newDefinition.labelCenter = definition.labelCenter == null ? null : new List<double>();
            if (definition.labelCenter != null)
            {
                foreach (double lc in definition.labelCenter)
                {
                    newDefinition.labelCenter.Add(lc);
                }
            }

            newDefinition.shapeScale = definition.shapeScale == null ? null : new List<double>();
            if (definition.shapeScale != null)
            {
                foreach (double ss in definition.shapeScale)
                {
                    newDefinition.shapeScale.Add(ss);
                }
            }
            return newDefinition;
        }

        public static readonly LabelShapeOptionCloner _defaultCloneMarker = new LabelShapeOptionCloner();
    }
}
