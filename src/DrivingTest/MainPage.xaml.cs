/*
 * Start page that initialises the database with version 1.0 each time it appears and enables the
 * category button only when that returns true; the button then replaces the app's main page with
 * the category list.
 */
using System;

using System.Threading.Tasks;

using Xamarin.Forms;

namespace DrivingTest
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();


            double appVersion = 1.0;

            //初始化数据库
            var initDbResult = Task.Run(() => DependencyService.Get<Services.IInitDatabase>().Init(appVersion)).Result;

            if (initDbResult == true)
            {
                btnCategory.IsEnabled = true;
            }
        }

        private void btnCategory_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new Views.CategoryListView();
        }

    }
}
