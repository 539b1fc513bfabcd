/*
 * Holds the resolved high, low, open and close number field definitions of one OHLC value
 * encoding, and derives its identifier and display label from them. Both strings are built on
 * first request and cached in private fields, where null means not yet built. Each one joins the
 * parts of the non-null definitions in high, low, open, close order, with its own decoded
 * separator. The identifier uses data field names and the label uses field labels. The four
 * definitions are set only in the constructor, so the cached strings stay consistent with them.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class OhlcFieldEncoding:EncodingBase,IStockFieldDefinitions,IValueEncoding,IEncodingLabelSource,EncodingDefinition,IPlotDefinitionHost
	{
		private string identifier;

		private string label;

		private INumberDataFieldDefinition highFieldDefinition;

		private INumberDataFieldDefinition lowFieldDefinition;

		private INumberDataFieldDefinition openFieldDefinition;

		private INumberDataFieldDefinition closeFieldDefinition;

		/// <summary>
		/// The plot definition and the null flag go to EncodingBase. The four field definitions are
		/// stored as given, and any of them may be null.
		/// </summary>
		public OhlcFieldEncoding(IPlotDefinition2 plotDefinition,INumberDataFieldDefinition _highFieldDefinition,INumberDataFieldDefinition _lowFieldDefinition,INumberDataFieldDefinition _openFieldDefinition,INumberDataFieldDefinition _closeFieldDefinition,bool _includeNullSeries):base(plotDefinition,_includeNullSeries,null)
		{
			this.identifier=null;

			this.label=null;

			this._highFieldDefinition=_highFieldDefinition;

			this._lowFieldDefinition=_lowFieldDefinition;

			this._openFieldDefinition=_openFieldDefinition;

			this._closeFieldDefinition=_closeFieldDefinition;
		}

		/// <summary>
		/// Skips null definitions, so with only high and low set the label has two parts around the
		/// separator.
		/// </summary>
		private string BuildLabel(IDataFieldDefinition high,IDataFieldDefinition low,IDataFieldDefinition open,IDataFieldDefinition close)
		{List<string>labels=new List<string>();

			if(_highFieldDefinition!=null)
			{ArrayExtensions.Push(labels,_highFieldDefinition._label);}

			if(_lowFieldDefinition!=null)
			{ArrayExtensions.Push(labels,_lowFieldDefinition._label);}

			if(_openFieldDefinition!=null)
			{ArrayExtensions.Push(labels,_openFieldDefinition._label);}

			if(_closeFieldDefinition!=null)
			{ArrayExtensions.Push(labels,_closeFieldDefinition._label);}

			return ArrayExtensions.Join(labels,TextResources.DecodeText("",63118));
		}

		public INumberDataFieldDefinition _highFieldDefinition
		{
			get{return highFieldDefinition;}

			private set{highFieldDefinition=value;}
		}

		public INumberDataFieldDefinition _lowFieldDefinition
		{
			get{return lowFieldDefinition;}

			private set{lowFieldDefinition=value;}
		}

		public INumberDataFieldDefinition _openFieldDefinition
		{
			get{return openFieldDefinition;}

			private set{openFieldDefinition=value;}
		}

		public INumberDataFieldDefinition _closeFieldDefinition
		{
			get{return closeFieldDefinition;}

			private set{closeFieldDefinition=value;}
		}

		public override string _getIdentifier()
		{
			// Built once. A later call returns the cached string even if it is asked for again.
			if(this.identifier==null)
			{
				List<string>parts=new List<string>();

				if(_highFieldDefinition!=null)
				{ArrayExtensions.Push(parts,_highFieldDefinition._dataField.Name);}

				if(_lowFieldDefinition!=null)
				{ArrayExtensions.Push(parts,_lowFieldDefinition._dataField.Name);}

				if(_openFieldDefinition!=null)
				{ArrayExtensions.Push(parts,_openFieldDefinition._dataField.Name);}

				if(_closeFieldDefinition!=null)
				{ArrayExtensions.Push(parts,_closeFieldDefinition._dataField.Name);}

				this.identifier=ArrayExtensions.Join(parts,TextResources.DecodeText("",57972));
			}

			return identifier;
		}

		public override string _getLabel()
		{if(this.label==null)
			{this.label=BuildLabel(_highFieldDefinition,_lowFieldDefinition,_openFieldDefinition,_closeFieldDefinition);}return label;
		}
	}
}
