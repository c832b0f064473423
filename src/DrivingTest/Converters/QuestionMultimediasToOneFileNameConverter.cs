/*
 * Binding converter that reduces a question's multimedia list to the ID of its first entry, used
 * as one file name. An empty list yields an empty string. Any value that is not such a list,
 * including null, is returned unchanged, and ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DrivingTest.Converters
{
    public class QuestionMultimediasToOneFileNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia>)
            {
                List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia> ms = value as List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia>;
                if (ms.Count > 0)
                {
                    // Later entries are ignored: with three media items, only the first item's ID
                    // reaches the binding.
                    return ms[0].ID;
                }
                else
                {
                    return string.Empty;
                }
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
