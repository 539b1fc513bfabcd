/*
 * Holds the encoding definitions of a cartesian chart plot. The category encoding, the row,
 * column, bubble, stock and box legend definitions, and the row and column groups go to the base
 * set, while the detail and value encoding lists are kept here. The constructor stores those two
 * lists through the private setters of their public properties. A shared static instance is built
 * with empty lists and null definitions.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CartesianEncodingsDefinition :
    EncodingDefinitionSet<ICategoryEncodingDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition>,
    IEncodingsDefinitionSource,
    IEncodingsDefinition2
  {
    private List<IDetailEncoding> detailEncodingDefinitions;
    private List<IValueEncoding> valueEncodingDefinitions;
    /// <summary>
    /// This single static instance is shared by every caller, so its three lists are the same
    /// objects everywhere, and adding to them changes them for all users.
    /// </summary>
    public static readonly CartesianEncodingsDefinition _emptyEncodingsDefinition = new CartesianEncodingsDefinition(null, new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());

    public CartesianEncodingsDefinition(
      ICategoryEncodingDefinition cartesianCategoryEncodingDefinition,
      List<IDetailEncoding> detailEncodingDefinitions,
      List<IValueEncoding> valueEncodingDefinitions,
      ILegendDefinition rowEncodingDefinition,
      ILegendDefinition columnEncodingDefinition,
      ILegendDefinition bubbleEncodingDefinition,
      ILegendDefinition stockEncodingDefinition,
      ILegendDefinition boxEncodingDefinition,
      List<IAggregatedFieldEncoding> rowGroups,
      List<IAggregatedFieldEncoding> columnGroups)
      : base(cartesianCategoryEncodingDefinition, rowEncodingDefinition, columnEncodingDefinition, bubbleEncodingDefinition, stockEncodingDefinition, boxEncodingDefinition, rowGroups, columnGroups)
    {
      // Assignment goes through the private setters, so after construction the lists can be
      // replaced only inside this class, although their contents stay mutable through the getters.
      this._detailEncodingDefinitions = detailEncodingDefinitions;
      this._valueEncodingDefinitions = valueEncodingDefinitions;
    }

    /// <summary>
    /// Returns the category encoding that the base set received as its first constructor argument;
    /// it may be null, as in the shared empty instance.
    /// </summary>
    public ICategoryEncodingDefinition _getCartesianCategoryEncodingDefinition() => this.categoryEncoding;

    public List<IDetailEncoding> _detailEncodingDefinitions
    {
      get => this.detailEncodingDefinitions;
      private set => this.detailEncodingDefinitions = value;
    }

    public List<IValueEncoding> _valueEncodingDefinitions
    {
      get => this.valueEncodingDefinitions;
      private set => this.valueEncodingDefinitions = value;
    }
  }
}
