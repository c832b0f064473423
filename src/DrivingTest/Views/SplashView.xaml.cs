/*
 * Shows a blue splash page, then on appearing waits three seconds and replaces the app's main page
 * with a navigation page rooted at the subject list.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrivingTest.Views
{
    /// <summary>
    /// Splash view.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashView : ContentPage
    {
        /// <summary>
        /// Cleared after the first swap, so a later appearance of this instance skips the wait.
        /// </summary>
        private bool _ShouldDelayForSplash = true;

        public SplashView()
        {
            InitializeComponent();

            BackgroundColor = Color.FromHex ("2196F3");
        }

        /// <summary>
        /// Override OnAppearing method, add a delayer.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (_ShouldDelayForSplash)
            {
                await Task.Delay (3000);
            }
         
            var navigationPage = new NavigationPage (new SubjectListView () {Title = "返回"}) {
                BarBackgroundColor = Color.FromHex ("547799"),
            };
            navigationPage.BarTextColor = Color.White;
            // Replacing MainPage takes this splash page off screen.
            Application.Current.MainPage = navigationPage;

            _ShouldDelayForSplash = false;
        }
    }
}
