using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// Query Parameter handling
    /// </summary>
    public class ParamQuery
    {
        /// <summary>
        /// Build a query string from the SQL and Parameters provided in the report 
        /// </summary>
        /// <param name="report">The report to get the Parameter information from</param>
        /// <param name="sql">The SQL to parse</param>
        /// <param name="command">The command the SQL is to run on, which then takes the values as its parameters</param>
        /// <returns>Parsed SQL built from the SQL and the Parameters to execute</returns>
        public static string Build( SectionReport report, string sql, bool bDesignTime, IDbCommand command = null )
        {
            if (sql == null)
                return sql;
            // we really need the report parameters, let's get them
            ParameterCollection pc = report.Parameters;

            // Is this a good time to check if we've got a problem??
            switch (pc.ParseResult)
            {
                case ParameterCollection.ParseResultCode.Success:
                    break;
                case ParameterCollection.ParseResultCode.MissingCloseParam:
                    throw new ReportDataException(Resources.ARException8) { ErrorCode = ReportProcessingError.InvalidQueryParameters };
                case ParameterCollection.ParseResultCode.MissingParamName:
                    throw new ReportDataException(Resources.ARException9) { ErrorCode = ReportProcessingError.InvalidQueryParameters };
                default:
                    return sql;
            }

            // Check if we need to show the service
            ShowParametersUI( report , bDesignTime);
	
	    // then go process each parameter to build the built-up query string
	    return ProcessQueryString( sql, pc, command );
        }

        // Replaces each parameter placeholder in the query with the parameter's value; given a command, with a
        // marker of a command parameter that holds the value.
        internal static string ProcessQueryString( string sql, ParameterCollection parameters, IDbCommand command )
        {
            int pIndex;
            StringBuilder builtQuery = new StringBuilder();

            while ((pIndex = sql.IndexOf("<%")) != -1)
            {
                // save the text to the left of the parameter
                builtQuery.Append(sql.Substring(0, pIndex));

                // chop the remaining sql to the right of the parameter
                sql = sql.Substring(pIndex + 2);

                // now, find the end of the parameter declaration
                int offset = sql.IndexOf("%>");

                // If we didn't find an end of parameter, throw an exception
                if (offset == -1)
                    throw new ReportDataException(Resources.ARException8) { ErrorCode = ReportProcessingError.InvalidQueryParameters };

                // isolate the parameter declaration information
                string paramDecl = sql.Substring(0, offset);

                // chop the remainder of the sql string, skipping the parameter declaration and it's terminator
                sql = sql.Substring(offset + 2);

                string paramName = null;
                int pipealso = paramDecl.IndexOf('|');
                if( pipealso == 0 )
                    throw new ReportDataException( Resources.ARException9 ){ ErrorCode=ReportProcessingError.InvalidQueryParameters };
                else if (pipealso == -1)
                    pipealso = paramDecl.Length;
                paramName = paramDecl.Substring(0, pipealso);

                // Set the value for the found parameter
                Parameter p = parameters[ paramName ];
                if( p == null )
                    continue;

                // now add the parameter into the built query
			    // replace external format dateTime value to standard
			    string paramValue = p.Value as string ?? p.DefaultValue ?? string.Empty;
			    if (p.Type == Parameter.DataType.Date && !string.IsNullOrEmpty(paramValue))
			    {
				    try
				    {
					    paramValue = DateTime.Parse(paramValue).ToString("yyyy-MM-dd HH:mm:ss");
				    }
				    catch
				    {
						// not a parseable date, keep the value as it is
				    }
			    }

			    if (command == null)
			    {
				    builtQuery.Append(paramValue);
				    continue;
			    }
			    // the quotes (or Access's #) that made the value a literal go, as the parameter holds it
			    char delimiter = builtQuery.Length > 0 ? builtQuery[builtQuery.Length - 1] : ' ';
			    if ((delimiter == '\'' || delimiter == '#') && sql.Length > 0 && sql[0] == delimiter)
			    {
				    builtQuery.Length--;
				    sql = sql.Substring(1);
			    }
			    IDbDataParameter dbParameter = command.CreateParameter();
			    dbParameter.ParameterName = "@p" + command.Parameters.Count;
			    dbParameter.Value = paramValue;
			    command.Parameters.Add(dbParameter);
			    // OLE DB and ODBC take positional markers only
			    builtQuery.Append(command is OleDbCommand || command is OdbcCommand ? "?" : dbParameter.ParameterName);
            }
		
            // finally, add the text remaining after the last parameter
            builtQuery.Append(sql);

            // return the filter string
            return builtQuery.ToString();
         }


        /// <summary>
        /// Show the ParameterDialog if so enabled
        /// </summary>
        internal static void ShowParametersUI( SectionReport report, bool designTime )
        {
            if (report.Parameters.Count == 0)
                return;

            if (!report.Parameters.AtLeastOneNeedsPrompt())
                return;

            // document property that builds the dialog if necessary
            if ((report.Site == null || !report.Site.DesignMode) && !designTime && report.ShowParameterUI)
            {
                ParameterCollection parms = report.Parameters;
                if (parms != null && !parms._userPromptingComplete)
                {
                    if (report.CompatibilityMode == ReportRenderingCompatibility.ActiveReports16)
                    {
                        bool cancelled = false;
                        if (SectionReport.UiService != null)
                        {
                            try
                            {
                                cancelled = !SectionReport.UiService.PromptParameters(report.Parameters);
                            }
                            catch (Exception)
                            {// for some reason even though you handle this in the core, 
                                // It has to be handled on this side, too.
                            }
                        }
                        report.RaiseParameterUIClosed(cancelled);
                    }

                    parms._userPromptingComplete = true;
                    parms.NeedsPrompt = false;
                }
            }
        }
    


       

    /// <summary>
        /// Build a query string from the SQL and Parameters provided in the report 
        /// </summary>
        /// <param name="report">The report to get the Parameter information from</param>
        /// <param name="sql">The SQL to parse</param>
        /// <returns>Parsed SQL built from the SQL and the Parameters to execute</returns>
        public static string Build( SectionReport report, ParameterCollection chartParameters, string sql, bool bDesignTime )
        {
            if (sql == null)
                return sql;

            // Is this a good time to check if we've got a problem??
            switch( chartParameters.ParseResult )
            {
                case ParameterCollection.ParseResultCode.Success:
                    break;
                case ParameterCollection.ParseResultCode.MissingCloseParam:
                    throw new ReportDataException(Resources.ARException8) { ErrorCode = ReportProcessingError.InvalidQueryParameters };
                case ParameterCollection.ParseResultCode.MissingParamName:
                    throw new ReportDataException(Resources.ARException9) { ErrorCode = ReportProcessingError.InvalidQueryParameters };
                default:
                    return sql;
            }

            int pIndex;
            StringBuilder builtQuery = new StringBuilder();

            while ((pIndex = sql.IndexOf("<%")) != -1)
            {
                // save the text to the left of the parameter
                builtQuery.Append(sql.Substring(0, pIndex));

                // chop the remaining sql to the right of the parameter
                sql = sql.Substring(pIndex + 2);

                // now, find the end of the parameter declaration
                int offset = sql.IndexOf("%>");

                // If we didn't find an end of parameter, throw an exception
                if (offset == -1)
                    throw new ReportDataException(Resources.ARException8) { ErrorCode = ReportProcessingError.InvalidQueryParameters };

                // isolate the parameter declaration information
                string paramDecl = sql.Substring(0, offset);

                // chop the remainder of the sql string, skipping the parameter declaration and it's terminator
                sql = sql.Substring(offset + 2);

                string paramName = null;
                int pipealso = paramDecl.IndexOf('|');
                if(pipealso == 0)
                    throw new ReportDataException(Resources.ARException9){ErrorCode = ReportProcessingError.InvalidQueryParameters};
                else if (pipealso == -1)
                    pipealso = paramDecl.Length;
                paramName = paramDecl.Substring(0, pipealso);

                // Set the value for the found parameter
                Parameter p = chartParameters[ paramName ];
                if( p == null )
                    continue;

                // now add the parameter into the built query
                string paramValue = p.Value as string;
                if ( p.Value == null )
                    paramValue = "null";
                builtQuery.Append( paramValue ) ;
            }
		
            // finally, add the text remaining after the last parameter
            builtQuery.Append(sql);

            // return the filter string
            return builtQuery.ToString();
         }
    }
}
