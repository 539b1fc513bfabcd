/*
 * Makes sure a list of data label options holds an entry whose scope matches one decoded text, and
 * appends a DataLabelOption2 built from default arguments when none does. The list passed in is
 * changed in place and returned, so callers holding it see the added entry.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultItemListValidator : ValidatorBase<System.Collections.Generic.List<DataLabelOptions2>>
    {
        public DefaultItemListValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override System.Collections.Generic.List<DataLabelOptions2> validate(System.Collections.Generic.List<DataLabelOptions2> value, string property, object target)
        {
            // An empty list cannot hold the matching entry, so one is appended without scanning.
            if (value.Count == 0)
            {
                System.Collections.Generic.List<DataLabelOptions2> list = value;
                DataLabelOptions2[] items = new DataLabelOptions2[ChartDataLoader.GetIntValue(1)];
                items[ChartDataLoader.GetIntValue(0)] = new DataLabelOption2(default, default);
                ArrayExtensions.Push(list, items);
            }
            else
            {
                // The flag takes a second loader value at the first item whose scope matches, and
                // the scan stops there. The append below happens only when the flag ends up false.
                bool hasDefault = ChartDataLoader.GetIntValue(0) != 0;
                foreach (DataLabelOptions2 item in value)
                {
                    if (item.scope == TextResources.DecodeText("", 58654))
                    {
                        hasDefault = ChartDataLoader.GetIntValue(1) != 0;
                        break;
                    }
                }
                if (!hasDefault)
                {
                    System.Collections.Generic.List<DataLabelOptions2> list = value;
                    DataLabelOptions2[] items = new DataLabelOptions2[ChartDataLoader.GetIntValue(1)];
                    items[ChartDataLoader.GetIntValue(0)] = new DataLabelOption2(default, default);
                    ArrayExtensions.Push(list, items);
                }
            }

            return value;
        }
    }
}
