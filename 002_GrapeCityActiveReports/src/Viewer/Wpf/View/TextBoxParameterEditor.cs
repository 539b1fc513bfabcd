using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View
{
    /// <summary>
    /// Represents control for the text box parameter editor.
    /// </summary>
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
    [DesignTimeVisible(false)]
    public class TextBoxParameterEditor : Control
    {
        /// <summary>
        /// Creates the instance of <see cref="TextBoxParameterEditor"/>.
        /// </summary>
        public TextBoxParameterEditor()
        {
            // The look of this editor comes entirely from the style found by this key.
            DefaultStyleKey = typeof(TextBoxParameterEditor);
        }
    }
}
