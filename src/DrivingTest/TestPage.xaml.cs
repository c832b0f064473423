/*
 * Test page for showing an image in a web view and for resizing an ad view.
 */
using System;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrivingTest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage
    {
		public TestPage()
		{
			InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void btnShowMedia_Clicked(object sender, EventArgs e)
        {
            HtmlWebViewSource htmlWebSource = new HtmlWebViewSource();
            // The text box value becomes the img src, and a relative path there resolves against
            // the base URL that the platform service supplies below.
            htmlWebSource.Html = string.Format(@"<html>
<head></head>
<body style='margin:0px;paddng:0px;'>
<img src='{0}' style='margin:0px;paddng:0px;' height='100%'/>
</body>
</html>", tbMediaSource.Text);

            htmlWebSource.BaseUrl = Xamarin.Forms.DependencyService.Get<Services.IWebViewBaseUrl>().Get();

            wvMedia.Source = htmlWebSource;
        }

        private void btnSetADHeight_Clicked(object sender, EventArgs e)
        {
            bvAD.HeightRequest = 50;
        }
    }
}
