using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A model that tells its listeners when one of its properties changes.
	/// </summary>
	public abstract class ActiveModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the change of the property that the expression reads, as in <c>RaisePropertyChanged(() => Zoom)</c>.
		/// </summary>
		protected void RaisePropertyChanged<T>(Expression<Func<T>> property) => RaisePropertyChanged(ModelListening.PropertyName(property));

		protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		/// <summary>
		/// Stores a property's new value and raises its change; a value equal to the stored one changes nothing.
		/// </summary>
		protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;
			field = value;
			RaisePropertyChanged(propertyName);
		}
	}
}
