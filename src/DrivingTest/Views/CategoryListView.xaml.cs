/*
 * Shows the chapter category list, with an ad banner while the page is visible, and opens practice
 * for a tapped category. OnAppearing puts App.AdBanner into adContainer when App.IsShowAD is set,
 * and OnDisappearing clears the container. A tap gets the category's question IDs and types
 * through QuestionMapping. It then builds a Practice-mode PracticeListView, binds its view model,
 * runs InitData and pushes the page.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using DrivingTest.ViewModels;
using Category = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.Category;
using QuestionMapping = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.QuestionMapping;

namespace DrivingTest.Views
{
    /// <summary>
    /// 章节分类
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CategoryListView : ContentPage
	{
        /// <summary>
        /// Returns null when BindingContext is not a CategoryListViewModel; the context is read
        /// again on each access.
        /// </summary>
        protected CategoryListViewModel ViewModel { get { return BindingContext as CategoryListViewModel; } }

        public CategoryListView()
		{
			InitializeComponent ();
            this.Title = "章节练习";
		}

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            RemoveAD();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShowAD();
        }

        private void ShowAD()
        {
            if (App.IsShowAD)
            {
                // Clearing first leaves the banner as the container's only child each time the
                // page reappears.
                if (adContainer.Children.Count > 0)
                    adContainer.Children.Clear();

                adContainer.Children.Add(App.AdBanner);
            }
        }
        public void RemoveAD()
        {
            // Takes App.AdBanner out of this page's container when the page leaves view.
            if(App.IsShowAD && adContainer.Children.Count>0)
                adContainer.Children.Clear();
        }

        private void lbCategory_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Category category = e.Item as Category;
            QuestionMapping qMapping = new QuestionMapping();
            IList<FakeDataContainer> questionsID = qMapping.GetQuestionsIDAndTypeID(category.ID);

            PracticeListView practiceListView = new PracticeListView(QuestionStduyModel.Practice);
            // The view model gets the page itself, the same Practice mode and the ID list; its
            // last argument is null here.
            practiceListView.BindingContext=new PracticeViewListModel(practiceListView,QuestionStduyModel.Practice,questionsID,null);
            practiceListView.InitData();
            // PushAsync is not awaited, so the list selection below is cleared as soon as the push
            // starts.
            this.Navigation.PushAsync(practiceListView);

            //清除选中
            (sender as ListView).SelectedItem = null;
        }

	}
}
