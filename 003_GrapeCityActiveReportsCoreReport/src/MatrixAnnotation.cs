/*
 * Annotation shape that draws through a transform (an AffineTransform by default) and stores its
 * rotation angles in scaled form. Each layout re-initializes or creates the transform. Rendering
 * happens only while MatrixSource holds a non-null matrix given through _updateMatrix.
 */
using grapecity.ec.viewmodel.i;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.ActiveReports.Core.I.I.I;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class MatrixAnnotation : AnnotationShape2<IRotatable>, IMatrixAnnotation, IAnnotation, IInterfaceQuery
    {
		private double? rotateValue = null;
		private double? relativeRotateValue = null;
		protected IMatrix MatrixSource = null;

		/// <summary>
		/// The argument goes through the rotate setter, so the stored value is already scaled.
		/// </summary>
		public MatrixAnnotation(double? rotate = null) : base()
		{
			this.rotate = rotate;
		}

		public IRotatable _getMatrixTransformInfo()
		{
			return transformInfo as IRotatable;
		}

		public double? relativeRotate
		{
			get
			{
				return relativeRotateValue;
			}
			set
			{
				// Same conversion as rotate below: NaN keeps the old value and null clears it.
				if (value.HasValue)
				{
					if (!DoubleHelper.isNaN(value))
					{
						double? temp = (value * MathHelper.PI);
						var res = temp.HasValue ? temp / ChartDataLoader.GetIntValue(78) : null;
						relativeRotateValue = res;
					}
				}
				else
				{
					relativeRotateValue = null;
				}
			}
		}

		public double? rotate
		{
			get
			{
				return rotateValue;
			}
			set
			{
				// A non-null value is stored as value times PI divided by
				// ChartDataLoader.GetIntValue(78). A NaN leaves the previous value untouched, and
				// null clears it.
				if (value.HasValue)
				{
					if (!DoubleHelper.isNaN(value))
					{
						double? temp = value * MathHelper.PI;
						var res = temp.HasValue ? temp / ChartDataLoader.GetIntValue(78) : null;
						rotateValue = res;
					}
				}
				else
				{
					rotateValue = null;
				}
			}
		}
		protected override void OnLayout(IRenderSurface a, IRenderState b)
		{
			base.OnLayout(a, b);
			// An existing transform is reset and the matrix dropped. A missing one is created,
			// leaving MatrixSource as it was.
			if (_getMatrixTransformInfo() != null)
			{
				_getMatrixTransformInfo().init();
				MatrixSource = null;
			}
			else
			{
				transformInfo = CreateMatrixTransformInfo();
			}
		}

		public override void _render(IRenderSurface a, IRenderState b)
		{
			if (MatrixSource != null)
			{
				base._render(a, b);
			}
		}

		protected virtual IRotatable CreateMatrixTransformInfo()
		{
			return new AffineTransform();
		}

		public void _updateMatrix(IMatrix a)
		{
			MatrixSource = a;
		}
	}
}
