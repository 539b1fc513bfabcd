/*
 * Filters a list of data transforms and keeps only those that pass the check for their type.
 * Unpivot2, CalculateTransform and GroupedTransform items each have their own check; items of any
 * other type are kept unchecked. Items that pass are collected into a separate list, and anything
 * missing from it is then spliced out of the caller's list, so that same list object is trimmed in
 * place. The group check also removes bad aggregates from the transform's own list, using
 * AggregateMatcher to find repeated outputAs names.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

    internal class SeriesFilterValidator : ValidatorBase<List<DataDefinition>>
    {
        public SeriesFilterValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override List<DataDefinition> validate(List<DataDefinition> value, string property, object target)
        {
            List<DataDefinition> valid = new List<DataDefinition>();
            foreach (DataDefinition item in value)
            {
                // The type tests run in this order, so an item matching more than one type is
                // checked only by the first branch it fits.
                if (item is Unpivot2)
                {
                    if (ValidateUnpivot(item as Unpivot2, property, target))
                    {
                        List<DataDefinition> list = valid;
                        DataDefinition[] entries = new DataDefinition[ChartDataLoader.GetIntValue(1)];
                        entries[ChartDataLoader.GetIntValue(0)] = item as Unpivot2;
                        ArrayExtensions.Push(list, entries);
                    }
                }
                else if (item is CalculateTransform)
                {
                    if (ValidateCalculate(item as CalculateTransform, property, target))
                    {
                        List<DataDefinition> list = valid;
                        DataDefinition[] entries = new DataDefinition[ChartDataLoader.GetIntValue(1)];
                        entries[ChartDataLoader.GetIntValue(0)] = item as CalculateTransform;
                        ArrayExtensions.Push(list, entries);
                    }
                }
                else if (item is GroupedTransform)
                {
                    if (ValidateGroup(item as GroupedTransform, property, target))
                    {
                        List<DataDefinition> list = valid;
                        DataDefinition[] entries = new DataDefinition[ChartDataLoader.GetIntValue(1)];
                        entries[ChartDataLoader.GetIntValue(0)] = item as GroupedTransform;
                        ArrayExtensions.Push(list, entries);
                    }
                }
                else
                {
                    // Items of any other type are pushed without a check, so they are never
                    // removed below.
                    List<DataDefinition> list = valid;
                    DataDefinition[] entries = new DataDefinition[ChartDataLoader.GetIntValue(1)];
                    entries[ChartDataLoader.GetIntValue(0)] = item;
                    ArrayExtensions.Push(list, entries);
                }
            }
            // When every item passed, the counts match and the list is left as it is. Otherwise
            // the caller's list is walked from the end, so splicing out an item does not shift the
            // indexes still to be visited.
            if (valid.Count != value.Count)
            {
                for (int index = value.Count - ChartDataLoader.GetIntValue(1); index >= ChartDataLoader.GetIntValue(0); index -= ChartDataLoader.GetIntValue(1))
                {
                    // An item that is not found in valid is spliced out of the caller's list.
                    if (ArrayExtensions.indexOf(valid, ArrayExtensions.Get(value, index)) < ChartDataLoader.GetIntValue(0))
                    {
                        ArrayExtensions.splice(value, new int?(index), new int?(ChartDataLoader.GetIntValue(1)));
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Stops at the first problem, checked in this order: a names list of the wrong length, a
        /// missing category, a missing valueFieldAs, then a missing outputAs. A null names list is
        /// allowed. Only the names case reports the offending value itself; the other cases report
        /// decoded text.
        /// </summary>
        private bool ValidateUnpivot(CategoryValueSpec spec, string property, object target)
        {
            if (spec.names != null && spec.names.Count != ChartDataLoader.GetIntValue(1))
            {
                this.ReportErrors(spec.names, property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (spec.category == null)
            {
                this.ReportErrors(TextResources.DecodeText("", 60996), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (spec.valueFieldAs == null)
            {
                this.ReportErrors(TextResources.DecodeText("", 61209), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (spec.outputAs != null)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            this.ReportErrors(TextResources.DecodeText("", 59786), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// A calculate transform needs both a calculate value and an outputAs name. The first one
        /// found missing is reported and the transform is rejected.
        /// </summary>
        private bool ValidateCalculate(ICalculateTransform transform, string property, object target)
        {
            if (transform.calculate == null)
            {
                this.ReportErrors(TextResources.DecodeText("", 63393), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (transform.outputAs == null)
            {
                this.ReportErrors(TextResources.DecodeText("", 63175), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            else
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
        }

        /// <summary>
        /// Rejects a group transform whose aggregate list is null or empty. Otherwise it cleans
        /// that list in place and judges the transform on what is left.
        /// </summary>
        private bool ValidateGroup(IGroupTransform transform, string property, object target)
        {
            List<IAggregateOperation> aggregates = transform.aggregate;
            if (aggregates == null || aggregates.Count == 0)
            {
                this.ReportErrors(TextResources.DecodeText("", 63653), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            // Walking from the end decides which duplicate survives. Say aggregates A and B are
            // both output as x: B is checked first, finds A and is removed; A is then checked,
            // finds no other match and is kept. So the earliest of any repeated outputAs names
            // stays.
            for (int index = aggregates.Count - ChartDataLoader.GetIntValue(1); index >= ChartDataLoader.GetIntValue(0); index -= ChartDataLoader.GetIntValue(1))
            {
                SeriesFilterValidator.AggregateMatcher matcher = new SeriesFilterValidator.AggregateMatcher();
                matcher.Aggregate = ArrayExtensions.Get(aggregates, index);
                if (matcher.Aggregate.field == null)
                {
                    this.ReportErrors(TextResources.DecodeText("", 61608), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                    // An aggregate without a field is removed at once and skips the duplicate
                    // check.
                    ArrayExtensions.splice(aggregates, new int?(index), new int?(ChartDataLoader.GetIntValue(1)));
                    continue;
                }
                if (matcher.Aggregate.outputAs != null)
                {
                    // FindFirst looks for another aggregate with the same outputAs. The current
                    // aggregate never matches itself, because MatchesOutput compares references
                    // first.
                    if (PolygonHelper.FindFirst(aggregates, new System.Predicate<IAggregateOperation>(matcher.MatchesOutput)) != null)
                    {
                        string output = matcher.Aggregate.outputAs;
                        int code = ChartDataLoader.GetIntValue(77);
                        object[] args = new object[ChartDataLoader.GetIntValue(1)];
                        // The repeated name is the reported value, and one decoded text goes in
                        // the extra error arguments.
                        args[ChartDataLoader.GetIntValue(0)] = TextResources.DecodeText("", 60999);
                        this.ReportErrors(output, property, target, (ErrorCode)code, args);
                        ArrayExtensions.splice(aggregates, new int?(index), new int?(ChartDataLoader.GetIntValue(1)));
                    }
                }
            }
            return aggregates.Count > ChartDataLoader.GetIntValue(0);
        }

        /// <summary>
        /// Holds one aggregate so it can be compared with the others through a Predicate delegate.
        /// </summary>
        private sealed class AggregateMatcher
        {
            public AggregateMatcher()
            {
            }

            public IAggregateOperation Aggregate;

            internal bool MatchesOutput(IAggregateOperation other)
            {
                // The reference check keeps an aggregate from matching itself. For any other
                // aggregate, equal outputAs strings count as a match.
                if ((object)other != (object)Aggregate)
                {
                    return other.outputAs == Aggregate.outputAs;
                }
                return ChartDataLoader.GetIntValue(0) != 0;
            }
        }
    }
}
