using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Close path command.
    /// </summary>
    internal class ClosePathCommand : global::ClosePathCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// This field is the only state. Every instance is therefore interchangeable, and
        /// equalsWith treats any two as equal.
        /// </summary>
        private readonly PathCommandType _commandType;

        /// <summary>
        /// Command type.
        /// </summary>
        public PathCommandType CommandType
        {
            get
            {
                return _commandType;
            }
        }

        /// <summary>
        /// Close path command constructor.
        /// </summary>
        public ClosePathCommand()
        {
            // The type is looked up from a fixed key at construction, so every close command
            // reports the same CommandType.
            _commandType = (PathCommandType)ChartDataLoader.GetIntValue(27);
        }

        /// <summary>
        /// copy it to another path command object.
        /// </summary>
        /// <returns>copy result.</returns>
        public IPathCommand clone()
        {
            return new ClosePathCommand();
        }

        /// <summary>
        /// Indicate whether the supplied command is equal to current object.
        /// </summary>
        /// <param name="other">other instance command to be compared.</param>
        /// <returns>true if they are the same.</returns>
        public bool equalsWith(IPathCommand other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }
            if ((object)this == (object)other)
            {
                return true;
            }
            // This tests against the class in this namespace, not the global base class. An
            // instance of the base class alone is therefore not equal.
            return other is ClosePathCommand;
        }
    }
}
