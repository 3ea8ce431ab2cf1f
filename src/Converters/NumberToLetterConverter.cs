/*
 * Maps a bound number to a letter of the alphabet of the currently selected language, for one-way
 * binding only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Linq;

namespace MyFirstLetters.Converters
{
	public class NumberToLetterConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // The value must box a double, which is rounded to an int and read as 1-based, so 1
            // gives the first letter and 0 throws.
            return App.SettingsViewModel.SelectedLanguage.Alphabet.ElementAt(System.Convert.ToInt32((double)value) - 1);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new System.NotImplementedException();
		}
	}
}
