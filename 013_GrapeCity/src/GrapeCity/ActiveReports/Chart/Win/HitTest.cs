namespace GrapeCity.ActiveReports.Chart.Win
{
    /// <summary>
    /// Provides the ability to return custom coordinate values in the chart that correspond to the size and position of a chart element.
    /// </summary>
    public sealed class HitTest
    {
        /// <summary>
        /// Set once at construction and never reassigned, so a result stays fixed after it is
        /// returned.
        /// </summary>
        private Item item;

        private int itemCount;

        /// <summary>
        /// The private parameterless constructor keeps host code from creating results; instances
        /// come only from the internal constructor, so every result reflects a test the chart ran.
        /// </summary>
        private HitTest()
        {
        }

        internal HitTest(Item item, int itemCount)
        {
            this.item = item;
            this.itemCount = itemCount;
        }

        /// <summary>
        /// Gets the data point item that is being tested.
        /// </summary>
        public Item Item
        {
            get
            {
                return item;
            }
        }

        /// <summary>
        /// The number of data points that the test returned.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return itemCount;
            }
        }
    }
}
