namespace GrapeCity.BI.Data.DataProviders.TextProvidersBase
{
    using GrapeCity.ActiveReports.Core.DataProviders.Implementation;
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents a text based command.
    /// </summary>
    /// <remarks>
    /// This class is extended from the class <see cref="DbCommand"/> with no additional features.
    /// </remarks>
    public abstract class TextDbCommand : DbCommand
    {
        private CommandType commandType;
        private DbConnection connection;
        /// <summary>
        /// Created once per command; every read of Parameters returns this same collection.
        /// </summary>
        private readonly DbParameterCollection parameters = new XmlParameterCollection();
        private UpdateRowSource updatedRowSource;
        private bool designTimeVisible;

        /// <summary>
        /// Starts empty and the setter maps null to empty, so CommandText is never null and derived
        /// commands can read its Length without a null check.
        /// </summary>
        private string commandText = string.Empty;

        protected Func<string, Object> nullData = (i) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDbCommand"/> class
        /// with the <see cref="CommandType"/> property set to <see cref="CommandType.Text"/>.
        /// </summary>
        public TextDbCommand()
        {
            CommandType = CommandType.Text;
        }

        /// <summary>
        /// Creates a new instance of a <see cref="DbParameter"/> object.
        /// </summary>
        /// <returns>A now instance of a <see cref="DbParameter"/> object.</returns>
        protected override DbParameter CreateDbParameter() => new TextDbParameter();

        /// <summary>
        /// Executes a SQL statement against the Connection object of a .NET Framework data provider,
        /// and returns the number of rows affected.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public override int ExecuteNonQuery() => throw new NotSupportedException();

        /// <summary>
        /// Executes the query, and returns the first column of the first row in the
        /// result set returned by the query. All other columns and rows are ignored.
        /// </summary>
        /// <returns>
        /// The first column of the first row in the result set, or a null reference
        ///  if the result set is empty.
        /// </returns>
        public override object ExecuteScalar()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates a prepared (or compiled) version of the command on the data source.
        /// </summary>
        public override void Prepare()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No operation.
        /// </summary>
        public override void Cancel() { }

        /// <summary>
        /// Gets or sets the <see cref="DbConnection"/> instance used by this <see cref="TextDbCommand"/>.
        /// </summary>
        protected override DbConnection DbConnection
        {
            // Stored without a type check; the command never opens the connection or checks its
            // State.
            get => connection;
            set => connection = value;
        }

        /// <summary>
        /// Gets the collection of <see cref="DbParameter"/> objects.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection => parameters;

        /// <summary>
        /// Gets or sets the <see cref="DbTransaction"/> within which this <see cref="TextDbCommand"/> object executes.
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            // Both accessors throw, and the public Transaction property forwards here, so even
            // reading Transaction on a command throws NotSupportedException.
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the value which specifies how query results apply to a row being updated.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource
        {
            get => updatedRowSource;
            set => updatedRowSource = value;
        }

        /// <summary>
        /// Gets the text command to run against the data source.
        /// </summary>
        /// <returns> The text command to execute. The default value is an empty string (""). </returns>
        public override string CommandText
        {
            get => commandText;
            // Assigning null stores an empty string, which keeps the non-null rule for
            // CommandText.
            set => commandText = value ?? string.Empty;
        }

        /// <summary>
        /// Gets or sets the wait time before terminating the attempt to execute a command and generating an error.
        /// </summary>
        /// <remarks>
        /// Currently not implemented.
        /// </remarks>
        /// <returns> Always 0; the assigned value is ignored. </returns>
        public override int CommandTimeout
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// Gets or sets a value indicating how the <see cref="CommandText"/> property is to be interpreted.
        /// </summary>
        public override CommandType CommandType
        {
            get => commandType;
            set => commandType = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command object should be visible in a customized interface control.
        /// </summary>
        public override bool DesignTimeVisible
        {
            get => designTimeVisible;
            set => designTimeVisible = value;
        }
    }
}
