using System.Diagnostics;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    /// <summary>
    /// A named trace channel controlled by a TraceSwitch of the same name, so its level can be set
    /// per tag in configuration.
    /// </summary>
    internal class TraceLogger
    {
        private readonly TraceSwitch _traceSwitch;
        private readonly string _traceTag;

        public TraceLogger( string traceTag, string description)
        {
            // An empty tag is rejected too, even though the exception type names only null.
            if ( string.IsNullOrEmpty( traceTag ) )
                throw new System.ArgumentNullException( "traceTag" );

            _traceTag = traceTag;
            // The switch reads its level from configuration when first used. An unconfigured tag
            // stays Off, and then every check below returns false.
            _traceSwitch = new TraceSwitch( traceTag, description );
        }
                
        /// <summary>
        /// Displays an information message, if information tracing is on.
        /// </summary>
        /// <param name="format">The composite format-string of the detail message.</param>
        /// <param name="args">An System.Object array containing zero or more objects to format.</param>
        [Conditional( "TRACE" )]
        public void Info( string format, params object[] args )
        {
            // Because of Conditional("TRACE"), calls to these methods, including the evaluation of
            // their arguments, are removed from callers built without TRACE. The level check
            // applies only when they remain.
            if( !_traceSwitch.TraceInfo )
                return;

            // string.Format throws if the format refers to more arguments than are supplied, so a
            // bad message fails only when this level is enabled.
            Trace.WriteLine( _traceTag + " " + string.Format( format, args ), "INFO" );
        }

        /// <summary>
        /// Displays a warning message, if warning tracing is on.
        /// </summary>
        /// <param name="format">The composite format-string of the detail message.</param>
        /// <param name="args">An System.Object array containing zero or more objects to format.</param>
        [Conditional( "TRACE" )]
        public void Warning( string format, params object[] args )
        {
            if( !_traceSwitch.TraceWarning )
                return;

            Trace.WriteLine( _traceTag + " " + string.Format( format, args ), "WARN" );
        }

        /// <summary>
        /// Displays an error message, if error tracing is on.
        /// </summary>
        /// <param name="format">The composite format-string of the detail message.</param>
        /// <param name="args">An System.Object array containing zero or more objects to format.</param>
        [Conditional( "TRACE" )]
        public void Error( string format, params object[] args )
        {
            if( !_traceSwitch.TraceError )
                return;

            Trace.WriteLine( _traceTag + " " + string.Format( format, args ), "ERR" );
        }

        /// <summary>
        /// Displays a verbose message, if verbose tracing is on.
        /// </summary>
        /// <param name="format">The composite format-string of the detail message.</param>
        /// <param name="args">An System.Object array containing zero or more objects to format.</param>
        [Conditional( "TRACE" )]
        public void Verbose( string format, params object[] args )
        {
            if( !_traceSwitch.TraceVerbose )
                return;

            Trace.WriteLine( _traceTag + " " + string.Format( format, args ), "VERBOSE");
        }

        /// <summary>
        /// Callers can test these before building expensive arguments. The property reads
        /// themselves are not conditional, so they still run in builds without TRACE.
        /// </summary>
        public bool TraceInfo
        {
            get { return _traceSwitch.TraceInfo; }
        }

        public bool TraceVerbose
        {
            get { return _traceSwitch.TraceVerbose; }
        }

        public bool TraceWarning
        {
            get { return _traceSwitch.TraceWarning; }
        }

        /// <summary>
        /// Indent and Unindent act on the global Trace indent level, shared by all loggers, so they
        /// must be paired.
        /// </summary>
        public void Indent()
        {
            Trace.Indent();
        }

        public void Unindent()
        {
            Trace.Unindent();
        }

        /// <summary>
        /// Created during type initialization. Their tags are the switch names to use in
        /// configuration.
        /// </summary>
        public static TraceLogger General = new TraceLogger( "General", "General events" );
        public static TraceLogger PdfFonts = new TraceLogger( "Pdf.Fonts", "Trace PDF fonts events" );
    }

}
