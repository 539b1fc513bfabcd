/*
 * A mutable holder that collects encodings while a definition is being built. The detail and value
 * lists start empty rather than null, while the category encoding stays null until it is assigned.
 * All three are plain read-write slots with no validation.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class EncodingsHolder : EncodingSettings, IMutableEncodingCollection, IEncodingsDefinitionWritable
	{
		private List<IDetailEncoding> detailEncodings;

		private List<IValueEncoding> valueEncodings;

		private ICategoryEncoding2 categoryEncoding;

		public EncodingsHolder()
		{
			this._detailEncodingDefinitions = new List<IDetailEncoding>();
			this._valueEncodingDefinitions = new List<IValueEncoding>();
		}

		public List<IDetailEncoding> _detailEncodingDefinitions
		{
			get
			{
				return this.detailEncodings;
			}
			set
			{
				this.detailEncodings = value;
			}
		}

		public List<IValueEncoding> _valueEncodingDefinitions
		{
			get
			{
				return this.valueEncodings;
			}
			set
			{
				this.valueEncodings = value;
			}
		}

		public ICategoryEncoding2 _categoryEncodingDefinition
		{
			get
			{
				return this.categoryEncoding;
			}
			set
			{
				this.categoryEncoding = value;
			}
		}
	}
}
