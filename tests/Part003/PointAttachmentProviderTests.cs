/*
 * Gives a proxy-based fake for chart view interfaces and uses it to check where a point annotation
 * lands on a radial chart with swapped axes. Each fake answers by member name, so the test wires
 * scale, axis, plot definition, plot, group, point and placement fakes into one another. The
 * provider gets the group, and the query it is passed returns the point for a name starting with
 * mMoc and the placement for any other name.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using Xunit;

namespace Tests.Part003
{
	/// <summary>A chart view of the test's own: each member answers through the given function (by its name), or with its type's default.</summary>
	internal class ViewFake<T> : RealProxy
	{
		private readonly Func<string, object[], object> _answer;

		private ViewFake(Func<string, object[], object> answer) : base(typeof(T)) { _answer = answer; }

		/// <summary>
		/// RealProxy needs T to be an interface or a MarshalByRefObject type; every call made on
		/// the returned proxy reaches Invoke.
		/// </summary>
		public static T Of(Func<string, object[], object> answer) => (T)new ViewFake<T>(answer).GetTransparentProxy();

		/// <summary>
		/// Property reads arrive here as methods named get_ plus the property name, which is why
		/// the answer functions match names such as get_Y.
		/// </summary>
		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
			// Without the default, a member returning a value type would get null from the proxy;
			// void members and reference types are still given null.
			var value = _answer(call.MethodName, call.InArgs) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
			// The reply carries only the return value, with no out arguments.
			return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
		}
	}

	public class PointAttachmentProviderTests
	{
		[Fact]
		public void APointAnnotationOnARadialChartWithSwappedAxesLiesAtItsValuesRadius()
		{
			// Each axis maps a value to itself, so the point (angle 0, radius 50) lies 50 to the right of the center (100, 100).
			var scale = ViewFake<IAxisScaleModel>.Of((name, args) => name == "_value" ? args[0] : null);
			// The axis fake answers just the scale model getter; every other member gives its
			// default.
			var axis = ViewFake<IAxisView>.Of((name, args) => name == "get__scaleModel" ? scale : null);
			var definition = ViewFake<ICartesianPlotDefinition>.Of((name, args) => name == "_getAxisMode" ? (object)AxisMode.Radial : null);
			var plot = ViewFake<ICartesianPlotView>.Of((name, args) => name == "_isSwapedAxes" ? true : name == "_getCartesianPlotDefinition" ? definition : null);
			// Every member whose name starts with Center answers 100, so both center coordinates
			// are 100.
			var group = ViewFake<ICartesianGroupView>.Of((name, args) => name == "_getCartesianPlotView" ? plot : name.StartsWith("Center") ? 100.0 : name.EndsWith("AxisView") ? axis : null);
			var point = ViewFake<IPoint2D>.Of((name, args) => name == "get_Y" ? 50.0 : null);
			var placement = ViewFake<IAnnotationPlacement>.Of((name, args) => null);
			// The query looks only at its first argument, which must be a string.
			var query = ViewFake<IInterfaceQuery>.Of((name, args) => ((string)args[0]).StartsWith("mMoc") ? point : (object)placement);

			var info = new PointAttachmentProvider(group).pointAttachmentInfo(query);

			// Only Y is answered on the point, so its X reads as the default 0; with the axes
			// swapped, 50 is taken as the radius.
			Assert.Equal(150, info.point.X, 6);
			Assert.Equal(100, info.point.Y, 6);
		}
	}
}
