/*
 * Stands in for the phone platform's binding converter contract and the brush type that the app's
 * models hold.
 */
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Media
{
    public class SolidColorBrush
    {
    }
}
