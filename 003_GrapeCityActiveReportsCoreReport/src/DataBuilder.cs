/*
 * Copies a column name, its values and its date formats onto a new DataSet, built with both
 * constructor arguments null, and returns it as an IDataColumn.
 */
namespace GrapeCity . ActiveReports . Core . ReportItems . Chart . Legends { internal
class DataBuilder { public static IDataColumn _buildData ( string name , System . Collections
. Generic . List < object > values , System . Collections . Generic . List < string >
dateFormats ) { IDataColumn data = new DataSet ( default ( System . Text . Json .
JsonElement ? ) , default ( bool ? ) ) ; data . name = name ; data . values = values ;
data . dateFormats = dateFormats ; return data ; } } }
