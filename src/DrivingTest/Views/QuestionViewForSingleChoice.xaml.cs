/*
 * A Xamarin.Forms page shows one single-choice question, its first multimedia item as an HTML
 * image in a web view, and an optional ad banner. The question loads lazily: ShowOnce builds the
 * Question from QuestionID and binds a new view model, but only if no binding context exists yet.
 * Both OnAppearing and ShowOnce schedule the image to be set one second later. Tapping an option
 * cell submits it through the view model in Exam or Practice mode until the view model reports the
 * question answered.
 */
namespace DrivingTest.Views
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	using DrivingTest.Classes.EntityModels;
	using DrivingTest.ViewModels;
	using DrivingTest.Services;

	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class QuestionViewForSingleChoice : ContentPage, IBaseQuestionView, IControlAD
	{
		/// <summary>
		/// Yields null when the binding context is missing or of another type, as before ShowOnce
		/// assigns one.
		/// </summary>
		protected QuestionViewForSingleChoiceViewModel ViewModel { get { return this.BindingContext as QuestionViewForSingleChoiceViewModel; } }

		public int Index { get; set; }
		public int QuestionID { get; set; }
		public Question Question { get; set; }
		public QuestionStduyModel QuestionStduyModel { get; set; }

		bool isAppeared;

		public QuestionViewForSingleChoice()
		{
			InitializeComponent ();
		}

		void ShowMultimedia()
		{
			Device.StartTimer(TimeSpan.FromSeconds(1), () =>
				{
					// The callback returns false, so each call sets the source once after the
					// one-second delay.
					this.wvMultimedia.Source = this.GetMultimediaSource();

					return false;
				});
		}

		WebViewSource GetMultimediaSource()
		{
			if (this.Question == null)
				return null;

			var multimedias = this.Question.QuestionMultimedias;

			// Only the first multimedia entry is used; with none, null is returned and assigned as
			// the web view source.
			if (multimedias.Count > 0)
			{
				string url = multimedias[0].ID;

				// On Android an ID starting with a digit is prefixed, e.g. "12" becomes
				// "android_12".
				if ((Device.RuntimePlatform == Device.Android) && (char.IsDigit (url, 0)))
					url = "android_" + url;

				// With the Google Play publish flag set, the name is turned into an absolute
				// remote URL.
				if (App.PublishToAppStore.HasFlag (PublishToAppStore.Google_Android_GooglePlay))
					url = string.Format ("http://media.example/ADConfigEx/JK/{0}", url);

				var url_formatted = string.Format (
					  "<html>\r\n"
					+ "<head></head>\r\n"
					+ "<body style='margin:0px;paddng:0px;'>\r\n"
					+ "<img src='{0}' style='margin:0px;paddng:0px;' height='100%'/>\r\n"
					+ "</body>\r\n"
					+ "</html>",
					  url);

				var html_source = new HtmlWebViewSource ();
				html_source.Html = url_formatted;
				// The base URL from the platform service lets a relative image name resolve on
				// each platform.
				html_source.BaseUrl = DependencyService.Get<IWebViewBaseUrl> (DependencyFetchTarget.GlobalInstance).Get ();

				return html_source;
			}
			else
				return null;
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			this.ShowMultimedia ();
		}

		public int GetIndex ()
		{
			return this.Index;
		}
		public int GetQuestionID ()
		{
			return this.QuestionID;
		}

		public void ShowAD ()
		{
			if (App.IsShowAD)
			{
				if (this.adContainer.Children.Count > 0)
					this.adContainer.Children.Clear ();

				// Clearing first keeps the shared banner as the container's only child.
				this.adContainer.Children.Add (App.AdBanner);
			}
		}

		public void RemoveAD ()
		{
			if (App.IsShowAD)
			{
				if (this.adContainer.Children.Count > 0)
					this.adContainer.Children.Clear ();
			}
		}

		public void ShowOnce ()
		{
			// The flag is set only when the context is built here, so a page given a binding
			// context elsewhere is never rebuilt.
			if (this.isAppeared == false)
			{
				if (this.BindingContext == null)
				{
					this.isAppeared = true;

					GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.Question ti = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.Question(this.QuestionID);
					ti.Load();

					this.Question = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.TestQuestionItem.ConvertToQuestion(ti);

					this.BindingContext = new QuestionViewForSingleChoiceViewModel (this.QuestionStduyModel, this.Question);
					this.ShowMultimedia ();
				}
			}
		}

		void ViewCell_Tapped (object sender, EventArgs e)
		{
			// Clearing the selection leaves no row highlighted after a tap.
			this.lv.SelectedItem = null;

			var vc = sender as ViewCell;
			switch (this.ViewModel.QuestionStduyModel)
			{
				case QuestionStduyModel.UnDefine:
					break;
				case QuestionStduyModel.Exam:
				case QuestionStduyModel.Practice:
					// An answer is submitted at most once; View and ViewError modes ignore taps.
					if (this.ViewModel.IsAnswered == false)
					{
						var qo = vc.BindingContext as QuestionOption;
						this.ViewModel.SubmitAnswer (qo);
					}
					break;
				case QuestionStduyModel.View:
				case QuestionStduyModel.ViewError:
					break;
				default:
					break;
			}
		}
	}
}
