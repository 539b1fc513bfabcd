/*
 * Builds the ordered list of detail encodings from a chart's detail group options, using a
 * composite builder seeded with the shared DetailEncodingBuilder. Each option becomes an encoding
 * through BuildDetailEncoding. Null and non-single-field results are dropped, and the rest are
 * filtered so that at most one pass-through-or-detail entry and at most one marker survive. A
 * marker is moved to the front, while other kinds keep their input order. A shared static instance
 * is the default detail builder for ChartEncodingBuilder.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Rdl;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DetailEncodingDefinitionListBuilder : CompositeDetailEncodingBuilder
    {
        public DetailEncodingDefinitionListBuilder() : base(
            new List<IDetailEncodingBuilder>()
            {
                DetailEncodingBuilder._detailEncodingDefinitionBuilder
            },
            true
        )
        {
        }
        public override List<IDetailEncoding> _buildDetailEncodingDefinitions(
            IPlotDefinition2 context,
            List<IGroupSort> detailDefinitions
        )
        {
            var detailEncodingDefinitions = new List<IDetailEncoding>();
            // A null or empty input yields an empty list, never null.
            if (detailDefinitions != null && detailDefinitions.Count > 0)
            {
                foreach (var detailDefinition in detailDefinitions)
                {
                    var detailEncodingDefinition = BuildDetailEncoding(
                        context,
                        detailDefinition
                    );
                    if (detailEncodingDefinition == null)
                    {
                        continue;
                    }

                    // Encodings that are not single-field are skipped without notice, so only
                    // single-field results reach the output.
                    if (detailEncodingDefinition is ISingleFieldDetailEncoding)
                    {
                        var dataFieldDefinition = detailEncodingDefinition as ISingleFieldDetailEncoding;

                        if (dataFieldDefinition is PassThroughDetailEncoding || dataFieldDefinition is DetailDefinition)
                        {
                            // The first pass-through or detail encoding wins, and any later one of
                            // either type is discarded. For example, the input Detail,
                            // PassThrough, Other yields Detail, Other.
                            if (ArrayExtensions.AnyMatch(detailEncodingDefinitions, x => x is PassThroughDetailEncoding || x is DetailDefinition))
                            {
                                continue;
                            }

                            ArrayExtensions.Push(detailEncodingDefinitions, dataFieldDefinition);
                        }
                        else
                        {
                            if (dataFieldDefinition is MarkerDetailEncoding)
                            {
                                if (!ArrayExtensions.AnyMatch(detailEncodingDefinitions, x => x is MarkerDetailEncoding))
                                {
                                    // A marker is inserted ahead of earlier entries, and a second
                                    // marker is dropped. For example, Detail, Marker, Marker
                                    // becomes Marker, Detail.
                                    ArrayExtensions.unshift(detailEncodingDefinitions, dataFieldDefinition);
                                }
                            }
                            else
                            {
                                ArrayExtensions.Push(detailEncodingDefinitions, dataFieldDefinition);
                            }
                        }
                    }
                }
            }

            return detailEncodingDefinitions;
        }

        #region _detailEncodingDefinitionListBuilder

        /// <summary>
        /// This shared instance is used by ChartEncodingBuilder whenever no detail builder is
        /// passed to its constructor.
        /// </summary>
        public static readonly DetailEncodingDefinitionListBuilder _detailEncodingDefinitionListBuilder = new DetailEncodingDefinitionListBuilder();
        #endregion _detailEncodingDefinitionListBuilder
    }
}
