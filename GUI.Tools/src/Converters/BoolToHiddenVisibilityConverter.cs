using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GUI.Tools.Converters
{
    /// <summary>
    /// true shows the element; false hides it and keeps its place in the layout.
    /// </summary>
    public class BoolToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
