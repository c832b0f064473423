/*
 * Binding converter that turns an int count into true when it is above zero. For example, 3 gives
 * true, while 0 or -1 give false. Any other value, including null, passes through unchanged, and
 * ConvertBack throws.
 */
using System;
using Xamarin.Forms;

namespace DrivingTest.Converters
{
    public class CountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int)
            {
                return System.Convert.ToInt32(value) > 0;
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
