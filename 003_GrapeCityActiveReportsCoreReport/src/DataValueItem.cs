/*
 * One dimension value made of a raw aggregate value, optional key values and an optional store of
 * per-token aggregate values. _value gives a numeric form of the raw value unless _updatevalue has
 * set an override, and _getTokenValue looks up stored values by a key built from an aggregate and
 * a token.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataValueItem : IDimensionValue, IInterfaceQuery
	{
		public DataValueItem( AggregateValue value, List<AggregateValue> keys = null, IValueStore<string, AggregateValue> tokens = null )
		{
			rawValue = value;
			// A null key list becomes an empty one, so Keys is not null after construction.
			Keys = ( keys != null ) ? keys : new List<AggregateValue>();
			tokenValues = tokens;
		}

		/// <summary>
		/// While this holds a value, _value returns it instead of converting the raw value; passing
		/// null to _updatevalue restores the conversion.
		/// </summary>
		private Nullable<double> updatedValue;

		public AggregateValue _getTokenValue( string token, GrapeCity.DataVisualization.Options.Aggregate aggregate )
		{
			if( tokenValues != null ) {
				// The key is the aggregate's string form, a fixed decoded text, then the token;
				// entries in the store must use the same scheme.
				string key = ValueConverter.AggregateToString( aggregate ) + TextResources.DecodeText( "159,97,180,149,182,176,181,164,175,97,166,160,163,172,149,97,182,181,97,", 59325 ) + token;
				AggregateValue result = tokenValues._get( key );
				if( result != null ) {
					return result;
				}
			}
			return null;
		}

		public Nullable<double> _value()
		{
			if( updatedValue.HasValue ) {
				return updatedValue;
			}
			return ConvertToDouble( rawValue );
		}

		public void _updatevalue( Nullable<double> value )
		{
			updatedValue = value;
		}

		/// <summary>
		/// Strings give null; dates give their valueOf number; booleans give one of two values from
		/// ChartDataLoader; anything else is cast to a nullable double.
		/// </summary>
		protected Nullable<double> ConvertToDouble( AggregateValue value )
		{
			if( DataValueConverter.IsStringValue( value ) ) {
				return default(Nullable<double>);
			}
			if( DataValueConverter.IsDateTimeValue( value ) ) {
				return new Nullable<double>( ( (ScriptDate)value ).valueOf() );
			}
			if( DataValueConverter.IsBooleanValue( value ) ) {
				return new Nullable<double>( DataValueConverter.ToBoolean( value ) ? ChartDataLoader.GetDoubleValue( 1 ) : ChartDataLoader.GetDoubleValue( 0 ) );
			}
			return (Nullable<double>)value;
		}

		private System.Collections.Generic.List<AggregateValue> keysValue;

		public System.Collections.Generic.List<AggregateValue> Keys
		{
			get
			{
				return keysValue;
			}
			private set
			{
				keysValue = value;
			}
		}

		private AggregateValue rawValueField;

		public AggregateValue rawValue
		{
			get
			{
				return rawValueField;
			}
			private set
			{
				rawValueField = value;
			}
		}

		public IInterfaceQuery queryInterface( string name )
		{
			// Only the one decoded name returns this item; every other name gives null, with no
			// fallback.
			return ( name == TextResources.DecodeText( "32,110,96,172,79,167,165,61,65,120,111", 59442 ) ) ? this : null;
		}

		private IValueStore<string, AggregateValue> tokenValues;
	}
}
