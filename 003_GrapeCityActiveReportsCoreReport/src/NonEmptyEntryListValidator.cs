/*
 * Makes sure a tooltip option list holds an entry whose scope matches one decoded text, and adds a
 * DefaultChartEntry built from a null JsonElement when the list lacks one. A null list is replaced
 * by a new list holding just that entry; any other list is changed in place. In both cases callers
 * should keep the returned list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using System.Text.Json;
    internal class NonEmptyEntryListValidator : ValidatorBase<List<TooltipOption>>
    {
        public NonEmptyEntryListValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override List<TooltipOption> validate(List<TooltipOption> value, string property, object target)
        {
            if (value == null)
            {
                // A new list is returned here, so the caller must use the return value rather than
                // the null reference it passed in.
                List<TooltipOption> created = new List<TooltipOption>();
                JsonElement? element = default;
                created.Add(new DefaultChartEntry(element, default));
                value = created;
            }
            else if (value.Count == 0)
            {
                List<TooltipOption> list = value;
                TooltipOption[] items = new TooltipOption[ChartDataLoader.GetIntValue(1)];
                int position = ChartDataLoader.GetIntValue(0);
                JsonElement? element = default;
                items[position] = new DefaultChartEntry(element, default);
                ArrayExtensions.Push(list, items);
            }
            else
            {
                // Scanning stops at the first matching scope, and the entry is appended only if no
                // item matched.
                bool hasDefault = ChartDataLoader.GetIntValue(0) != 0;
                foreach (TooltipOption item in value)
                {
                    if (item.scope == TextResources.DecodeText("", 59347))
                    {
                        hasDefault = ChartDataLoader.GetIntValue(1) != 0;
                        break;
                    }
                }
                if (!hasDefault)
                {
                    List<TooltipOption> list = value;
                    TooltipOption[] items = new TooltipOption[ChartDataLoader.GetIntValue(1)];
                    int position = ChartDataLoader.GetIntValue(0);
                    JsonElement? element = default;
                    items[position] = new DefaultChartEntry(element, default);
                    ArrayExtensions.Push(list, items);
                }
            }

            return value;
        }
    }
}
