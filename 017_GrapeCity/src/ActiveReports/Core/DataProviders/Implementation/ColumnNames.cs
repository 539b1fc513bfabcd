/*
 * Builds the final column names for a result set in three passes that share one HashSet of names
 * already taken. First, non-empty names from defaultColumnNames are kept. Next, reader names fill
 * the slots that are still empty. Last, a slot still empty, or one whose reader name is already
 * taken, gets a generated name with a numeric suffix. DummyColumnName keeps a counter for each
 * base name in a dictionary, so repeated bases keep counting up rather than restarting.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  internal static class ColumnNames
  {
    #region Const: Default

    /// <summary>
    /// DefaultFieldName.
    /// </summary>
    internal const string DefaultFieldName = "Column";

    #endregion Const: Default

    #region ModusOperandi: MakeUniqueNames

    /// <summary>
    /// Ensures that all column names exist. If not, loads from <paramref name="defaultColumnNames"/> or automatically generates a name.
    /// </summary>
    /// <param name="readerColumns">Returned from result set.</param>
    /// <param name="defaultColumnNames">Sets as default.</param>
    /// <returns>Modified string array of result set columns.</returns>
    internal static string[] MakeUniqueNames(string[] readerColumns, string[] defaultColumnNames = null)
    {
      // With no defaults, an all-null array as long as readerColumns is used, so the output length
      // follows readerColumns. Otherwise the output length follows defaultColumnNames, and any
      // extra reader columns are dropped.
      defaultColumnNames = (defaultColumnNames == null || defaultColumnNames.Length == 0)
                         ? new string[readerColumns.Length]
                         : defaultColumnNames;

      var processedColumns = new string[defaultColumnNames.Length];
      var add = new HashSet<string>();
      var indexes = new HashSet<int>();

      #region Load proper column names

      // Defaults are copied as they are, with no duplicate check among themselves.
      for (int iterator = 0; iterator < defaultColumnNames.Length; iterator++)
      {
        string definedColumn = defaultColumnNames[iterator];

        if (!String.IsNullOrEmpty(definedColumn))
        {
          processedColumns[iterator] = definedColumn;
          add.Add(definedColumn);
        }
      }

      #endregion Load proper column names

      #region Add needed column names

      for (int iterator = 0; iterator < processedColumns.Length; iterator++)
      {
        if (String.IsNullOrEmpty(processedColumns[iterator]))
        {
          // Example: reader columns {"Id","Id"} with no defaults. Slot 0 takes "Id", and slot 1
          // repeats it, so index 1 is queued in indexes.
          string col = (readerColumns.Length > iterator) ? readerColumns[iterator] : String.Empty;
          if (!String.IsNullOrEmpty(col) && !add.Contains(col))
          {
            processedColumns[iterator] = col;
            add.Add(col);
          }
          else
          {
            indexes.Add(iterator);
          }
        }
      }

      #endregion Add needed column names

      #region Add dummy columnNames

      var collisions = new Dictionary<string, int>();
      foreach (int index in indexes)
      {
        var col = (readerColumns.Length > index) ? readerColumns[index] : string.Empty;
        // Empty reader names use a resource base name. Continuing the example, slot 1 becomes
        // "Id1": the counter for "Id" starts at 0 and is pre-incremented.
        var dummy = DummyColumnName(string.IsNullOrEmpty(col) ? ResourceLoader.LookupResource(2021) : col, add, collisions);
        processedColumns[index] = dummy;
        add.Add(dummy);
      }

      #endregion Add dummy columnNames

      return processedColumns;
    }

    /// <summary>
    /// Appends increasing numbers to name until the result is not in add, then stores the last
    /// number in dict so the next call for the same base starts after it. Example: if "Id1" is
    /// taken, the loop tries "Id1", returns "Id2" and stores 2.
    /// </summary>
    private static string DummyColumnName(string name, HashSet<string> add, Dictionary<string, int> dict)
    {
      int count = dict.ContainsKey(name) ? dict[name] : 0;
      string result;

      do
      {
        result = name + (++count);
      } while (add.Contains(result));

      dict[name] = count;
      return result;
    }

    #endregion ModusOperandi: MakeUniqueNames
  }
}
