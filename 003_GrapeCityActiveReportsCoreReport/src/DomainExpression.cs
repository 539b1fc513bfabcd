/*
 * Builds converters that turn aggregate values into display strings, with a fallback value.
 * ValueConverterPlugin._build takes the fallback from the plugin config's arguments and wraps it
 * in DataValueConverter2. That converter uses the fallback whenever the incoming value or value
 * info is null.
 */
using System;
using v1 = GrapeCity.DataVisualization.Chart.Expressions.v1;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class DataValueConverter2 : IDataValueConverter {
        private AggregateValue defaultValue;
        public DataValueConverter2(AggregateValue value){
            defaultValue=value;
        }
        /// <summary>
        /// With a formatter but no format, numbers get the formatter's default Number format and
        /// date-times its default Date format. Other types go to the formatter with a null format.
        /// Without a formatter, the value's toString is used, or "" if both the value and the
        /// fallback are null.
        /// </summary>
        public string _convertDataValue(AggregateValue value,string format,string locale,IFormatter formatter){
            AggregateValue current=value;
            if(current==(AggregateValue)null){
                current=defaultValue;
            }
            if(formatter!=null){
                if(format==null){
                    if(DataValueConverter.IsNumberValue(current)){
                        format=formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.Number,false);
                    }
                    else if(DataValueConverter.IsDateTimeValue(current)){
                        format=formatter.defaultFormat(GrapeCity.DataVisualization.Options.DataType.Date,false);
                    }
                }
                return formatter.format(format,current,locale);
            }
            if(current==(AggregateValue)null)return "";
            return current.toString();
        }
        /// <summary>
        /// A null info is replaced by a FormattedValue built from the fallback and the formatter,
        /// so the format and locale still apply.
        /// </summary>
        public string _convertValueInfo(IStringFormatter info,string format,string locale,IFormatter formatter){
            IStringFormatter current=info;
            if(current==null){
                current=new FormattedValue(defaultValue,formatter);
            }
            return current._toString(format,locale);
        }
    }
    class ValueConverterPlugin:IDataValueConverterBuilder,IInterfaceQuery,IPlugin{
        public ValueConverterPlugin(){
            Name="value";
            Type="expression";
            priority=100;
        }

        /// <summary>
        /// A null config gives no converter, and null arguments give a converter whose fallback is
        /// null. A FunctionArgumentParameter supplies its value directly. Any other argument object
        /// is read through ValueOption, with strict mode taken from IStrictModeOption when the
        /// arguments implement it and left null otherwise.
        /// </summary>
        public IDataValueConverter _build(IPluginConfig config){
            if(config!=null){
                IChartOption arguments=config.arguments;
                if(arguments==null){
                    return new DataValueConverter2(null);
                }
                else if(arguments is FunctionArgumentParameter){
                    return new DataValueConverter2((arguments as FunctionArgumentParameter).value);
                }
                else{
                    var strictOption=arguments as IStrictModeOption;
                    var option=new ValueOption(arguments.option(),strictOption!=null?strictOption._strictMode:default(bool?));
                    return new DataValueConverter2(option.value);
                }
            }
            return null;
        }

        public string Name{get;private set;}
        public string Type{get;private set;}
        public double priority{get;private set;}

        public IInterfaceQuery queryInterface(string key){
            if(key==v1.expressionValueConvertPluginPath
            ||key==v1.expressionValueConvertPath)return this;
            return null;
        }

        /// <summary>
        /// A shared instance, usable without building a new plugin.
        /// </summary>
        public static readonly ValueConverterPlugin defaultPlugin=new ValueConverterPlugin();
    }
}
