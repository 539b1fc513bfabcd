/*
 * Converts loosely typed option values into chart values: aggregates into strings, and raw objects
 * into color options or bounded nullable doubles. Both object converters return null for null
 * input. Input they cannot convert raises ChartException2 with an error code; they never return a
 * default.
 */
using GrapeCity . DataVisualization . Options ; using GrapeCity . DataVisualization .
Chart ; namespace GrapeCity . ActiveReports . Core . ReportItems . Chart . Legends {
internal class ValueConverter { public static string AggregateToString ( Aggregate aggregate
) { return aggregate . ToString ( ) ; } public static IColorOption ToColorOptions ( object
value ) { if ( value == null ) { return null ; } var option = value as IColorOption ; if (
option != null ) { return option ; } if ( DoubleHelper . TypeOf ( value ) == TextResources .
DecodeText ( "" , 58867 ) ) { var parsed = ColorOptionParser . _toColorOptionFromString (
ScriptOperators . _toString ( value ) , null ) ; if ( parsed != null ) { return parsed ; }
// A parse that yields null throws the same Parse error as an unsupported type, while a JsonElement
// goes through ColorOptionConverter.
throw new ChartException2 ( ErrorCode . Parse , value ) ; } if ( value is System . Text .
Json . JsonElement ) { return new ColorOptionConverter ( true ) . _fromJson ( ( System .
Text . Json . JsonElement ) value , new ExpressionOptions ( default ( bool ? ) ) ) ; }
// A NaN, or a value whose type fails the check, ends at the InvalidNumber throw.
throw new ChartException2 ( ErrorCode . Parse , value ) ; } public static double ?
ToNullableDouble ( object value , double ? min = null , double ? max = null , bool clamp =
false ) { if ( value == null ) { return null ; } if ( DoubleHelper . TypeOf ( value ) ==
TextResources . DecodeText ( "" , 61323 ) ) { if ( ! DoubleHelper . isNaN ( value ) ) {
// Min is checked before max: with max 100, a value of 150 becomes 100 when clamp is true and
// throws ValueAboveMaximum otherwise.
double ? result = NumberConverter . ToDouble ( value ) ; if ( min . HasValue ) { if (
result < min ) { if ( clamp ) { result = min ; } else { throw new ChartException2 (
ErrorCode . InvalidValueRange , value , min ) ; } } } if ( max . HasValue ) { if ( result
> max ) { if ( clamp ) { result = max ; } else { throw new ChartException2 ( ErrorCode .
ValueAboveMaximum , value , max ) ; } } } return result ; } } throw new ChartException2 (
ErrorCode . InvalidNumber , value ) ; } } }
