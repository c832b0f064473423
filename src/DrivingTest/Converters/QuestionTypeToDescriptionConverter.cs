/*
 * Binding converter that maps a QuestionType to the short Chinese label shown before a question:
 * single choice, multiple choice or true/false, each ending in a colon. Values that are not a
 * QuestionType pass through unchanged, and ConvertBack throws.
 */
using DrivingTest.Classes.EntityModels;
using System;
using Xamarin.Forms;

namespace DrivingTest.Converters
{
    public class QuestionTypeToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is QuestionType)
            {
                QuestionType qt = (QuestionType)value;
                switch (qt)
                {
                    case QuestionType.SingleChoice:
                        return "单选:";
                    case QuestionType.MultipleChoice:
                        return "多选:";
                    case QuestionType.RightOrWrong:
                        return "判断:";
                    // UnDefine (0) and any int cast to QuestionType outside the named values get
                    // an empty label.
                    default:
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
