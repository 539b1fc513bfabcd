using System;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// The four margins of a page, in inches; a change of any of them raises <see cref="Changed"/>.
	/// </summary>
	public sealed class Margins
	{
		private float _left;
		private float _top;
		private float _right;
		private float _bottom;

		public Margins(float left, float top, float right, float bottom)
		{
			_left = left;
			_top = top;
			_right = right;
			_bottom = bottom;
		}

		/// <summary>
		/// Raised when a margin changes.
		/// </summary>
		public event EventHandler Changed;

		public float Left
		{
			get => _left;
			set => Set(ref _left, value);
		}

		public float Top
		{
			get => _top;
			set => Set(ref _top, value);
		}

		public float Right
		{
			get => _right;
			set => Set(ref _right, value);
		}

		public float Bottom
		{
			get => _bottom;
			set => Set(ref _bottom, value);
		}

		private void Set(ref float field, float value)
		{
			if (field == value)
				return;
			field = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}
}
