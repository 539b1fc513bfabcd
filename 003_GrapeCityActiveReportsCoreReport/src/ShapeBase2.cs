/*
 * Supplies the parent, clipping region and transform shared by the legend shapes, and declares the
 * draw method each shape implements. Changing clipping or transform through their setters calls
 * OnPropertyChanged, which does nothing here.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class ShapeBase2 : IElement
	{
		private IMatrix _transform;
		private IRegion _clipping;
		private IContainerElement _parent;

		public IContainerElement parent
		{
			get
			{
				return this._parent;
			}
			private set
			{
				this._parent = value;
			}
		}

		public IMatrix transform
		{
			get
			{
				return this._transform;
			}
			set
			{
				// With interface-typed operands != compares references, so assigning the same
				// object again raises no change notification.
				if (this._transform != value)
				{
					this._transform = value;
					this.OnPropertyChanged(TextResources.DecodeText("ࡃࠋ䰤崮嶠洲緲縴㸶㘸㜺崼ᨾˀ嘂椄䄶夸蒺啼وݔ퉖뉘잚頜ⱞⵠ", 58121));
				}
			}
		}

		public IRegion clipping
		{
			get
			{
				return this._clipping;
			}
			set
			{
				if (this._clipping != value)
				{
					this._clipping = value;
					this.OnPropertyChanged(TextResources.DecodeText("ࡃࠋ䰤崮嶠洲緲縴㸶㘸㜺崼ᨾˀ嘂椄䄶夸蒺啼وݔ퉖뉘잚頜ⱞⵠ", 62242));
				}
			}
		}

		public abstract void draw(IRenderTarget target);

		/// <summary>
		/// Clipping and transform are written to the fields directly, so construction never calls
		/// OnPropertyChanged; parent can only be set here.
		/// </summary>
		public ShapeBase2(IContainerElement parent, IRegion clipping, IMatrix transform)
		{
			this.parent = parent;
			this._clipping = clipping;
			this._transform = transform;
		}

		/// <summary>
		/// Empty by default; a derived class can override it to react to clipping or transform
		/// changes.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
		}
	}
}
