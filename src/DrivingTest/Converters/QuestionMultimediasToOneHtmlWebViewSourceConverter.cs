/*
 * Binding converter that turns a question's multimedia list into an HTML page for a WebView,
 * showing the first entry as an image at full height. The image's file name is the first entry's
 * ID. That name is relative and resolves against the base URL from the platform's IWebViewBaseUrl
 * service.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DrivingTest.Converters
{
    public class QuestionMultimediasToOneHtmlWebViewSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia>)
            {
                List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia> ms = value as List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMultimedia>;
                if (ms.Count > 0)
                {
                    string filename = ms[0].ID;
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        //android 的文件名不能以数字开头
                        if (char.IsDigit(filename, 0))
                        {
                            // Example: on Android, an ID of 123.gif becomes android_123.gif; on
                            // other platforms, and for IDs starting with a letter, the name is
                            // unchanged.
                            filename = "android_" + filename;
                        }
                    }

                    HtmlWebViewSource wvs = new HtmlWebViewSource();

                    wvs.Html = string.Format(@"<html>
<head></head>
<body style='margin:0px;paddng:0px;'>
<img src='{0}' style='margin:0px;paddng:0px;' height='100%'/>
</body>
</html>", filename);
                    // DependencyService.Get returns the platform's registered implementation. The
                    // relative img src is resolved against this base URL, so the file must be
                    // found there.
                    wvs.BaseUrl = Xamarin.Forms.DependencyService.Get<DrivingTest.Services.IWebViewBaseUrl>().Get();
                    return wvs;
                }
                else
                {
                    // An empty list yields null, so the bound WebView receives no source; non-list
                    // values pass through unchanged.
                    return null;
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
