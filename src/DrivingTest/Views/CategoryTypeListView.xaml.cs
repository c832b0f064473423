/*
 * A page that lists the test categories for the current subject version, reading all of its
 * settings from the static App state. The constructor builds the XAML, then sets the title,
 * navigation bar, padding and button set. Appearing and disappearing attach and detach the shared
 * App.AdBanner. The click handlers pass subject IDs and exam settings to the view model read from
 * BindingContext, so that context must be a CategoryTypeListViewModel before any click.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DrivingTest.ViewModels;

namespace DrivingTest.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CategoryTypeListView : ContentPage
	{
		/// <summary>
		/// Null when BindingContext is not a CategoryTypeListViewModel, in which case every exam
		/// and practice click throws.
		/// </summary>
		protected CategoryTypeListViewModel ViewModel { get { return BindingContext as CategoryTypeListViewModel; } }

		public CategoryTypeListView()
		{
			InitializeComponent();

			// Must run after InitializeComponent, because SetUI writes to the named controls it
			// creates.
			SetUI();
		}

		void SetUI()
		{
			labAppName.Text = App.CurrentSubjectVersion.AppName;

			// All-in-one apps, and names containing this text, keep a titled bar (hidden on
			// all-in-one Android) with no padding; all others hide the bar and pad 20 at the top.
			if(App.IsAllInOne || App.CurrentSubjectVersion.AppName.Contains("从业资格"))
			{
				if(App.IsAllInOne && Device.RuntimePlatform == Device.Android)
					NavigationPage.SetHasNavigationBar(this,false);
				
				Title = App.CurrentSubjectVersion.AppName;
				Padding = new Thickness(0);
			}
			else
			{
				NavigationPage.SetHasNavigationBar(this,false);
				Padding = new Thickness(0,20,0,0);
			}
			
			// A KeMu04_ID of 0 means there is no second subject, so the KeMu01 buttons are
			// relabelled and the KeMu04 buttons hidden.
			if(App.CurrentSubjectVersion.KeMu04_ID == 0)
			{
				btnKeMu01_Exam.Text = "模拟考试";
				btnKeMu01_Practice.Text = "章节练习";
				btnKeMu04_Exam.IsVisible = false;
				btnKeMu04_Practice.IsVisible = false;
			}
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

		// show ad
		void ShowAD()
		{
			if(App.IsShowAD)
			{
				// Clearing first leaves the banner as the only child, even if OnAppearing runs
				// twice.
				if(adContainer.Children.Count > 0)
					adContainer.Children.Clear();
				
				adContainer.Children.Add(App.AdBanner);
			}
		}

		public void RemoveAD()
		{
			// Mirrors ShowAD and detaches the shared banner whenever the page leaves view.
			if(App.IsShowAD)
			{
				if(adContainer.Children.Count > 0)
					adContainer.Children.Clear();
			}
		}

		void btnKeMu01_Exam_Clicked (object sender, EventArgs e)
		{
			var info = new ExamInfoConfig()
			{
				 ScorePerCorrect = App.CurrentSubjectVersion.KeMu01_Exam_ScorePerCorrect,
				 DeductionPerError = App.CurrentSubjectVersion.KeMu01_Exam_DeductionPerError,
				 PassScore = App.CurrentSubjectVersion.KeMu01_Exam_PassScore,
				 QuestionNumber = App.CurrentSubjectVersion.KeMu01_Exam_QuestionNumber,
				 TimeLength = App.CurrentSubjectVersion.KeMu01_Exam_TimeLength,
			};

			// The KeMu04 handler repeats this with its own five settings and ID.
			ViewModel.GoToExam(App.CurrentSubjectVersion.KeMu01_ID, info);
		}

		void btnKeMu01_Practice_Clicked (object sender, EventArgs e)
		{
			ViewModel.GoToPractice(App.CurrentSubjectVersion.ID, App.CurrentSubjectVersion.KeMu01_ID);
		}

		void btnErrorStore_Clicked (object sender, EventArgs e)
		{
			// A new view model is built on each click from the current user and subject version.
			Navigation.PushAsync(new ErrorStoreGroupListView()
			{	
				BindingContext = new ErrorStoreGroupListViewModel(App.CurrentUser.ID, App.CurrentSubjectVersion.ID)
			});
		}

		void btnKeMu04_Exam_Clicked (object sender, EventArgs e)
		{
			var info = new ExamInfoConfig()
			{
				 ScorePerCorrect = App.CurrentSubjectVersion.KeMu04_Exam_ScorePerCorrect,
				 DeductionPerError = App.CurrentSubjectVersion.KeMu04_Exam_DeductionPerError,
				 PassScore = App.CurrentSubjectVersion.KeMu04_Exam_PassScore,
				 QuestionNumber = App.CurrentSubjectVersion.KeMu04_Exam_QuestionNumber,
				 TimeLength = App.CurrentSubjectVersion.KeMu04_Exam_TimeLength,
			};

			ViewModel.GoToExam(App.CurrentSubjectVersion.KeMu04_ID, info);
		}

		void btnKeMu04_Practice_Clicked (object sender, EventArgs e)
		{
			ViewModel.GoToPractice(App.CurrentSubjectVersion.ID, App.CurrentSubjectVersion.KeMu04_ID);
		}		
	}
}
