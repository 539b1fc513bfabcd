/*
 * Copies a box label option into a new PaddingOptions. Strict mode is carried over when the source
 * implements IStrictModeOption. The common data label fields are copied first, then both padding
 * values and a separately cloned connecting-line style, and finally the source's raw option is
 * set. A source that is not an IBoxLabel makes the cast throw InvalidCastException.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class SwappedBarFloatingLabelCloner : ICloneFactory<ILabelBase>
{
	public ILabelBase _cloneOf(ILabelBase source)
	{
		var strictMode = source is IStrictModeOption strictOption ? strictOption._strictMode : default(bool?);

		PaddingOptions clone = default;
		JsonElement? option = default;
		clone = new PaddingOptions(option, strictMode);
		CopyOptions((IBoxLabel)source, clone);
		clone._setOption(source.option());
		return clone;
	}

	private void CopyOptions(IBoxLabel source, IBoxLabel target)
	{
		DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(source, target);
		target.minPaddingInside = source.minPaddingInside;
		target.paddingOutside = source.paddingOutside;
		// A null connecting-line style stays null instead of being cloned.
		target.connectingLineStyle = source.connectingLineStyle == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.connectingLineStyle);
	}

	public SwappedBarFloatingLabelCloner()
	{
	}

	public static readonly SwappedBarFloatingLabelCloner _belroVanSwappedBarFloatingDataLabelOptionCloneMarker = new SwappedBarFloatingLabelCloner();
}
}
