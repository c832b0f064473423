/*
 * A Xamarin.Forms page that shows one multiple-choice question, its first multimedia image in a
 * web view, an ad container and a tappable list of options. Loading is deferred: ShowOnce loads
 * the question by QuestionID and builds the view model, so Index, QuestionID and
 * QuestionStduyModel must be set before it is called. The image is set by a one-second one-shot
 * timer, started both on appearing and after ShowOnce. A tapped option goes to the view model's
 * SwitchAnswerItem only in Exam or Practice mode and only while the question is unanswered.
 */
using System;
using DrivingTest.Classes.EntityModels;
using DrivingTest.Services;
using DrivingTest.ViewModels;
using FormsToolkit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BusinessObject = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject;

namespace DrivingTest.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionViewForMultipleChoice : ContentPage, IBaseQuestionView, IControlAD
    {
        /// <summary>
        /// Guards ShowOnce so the question is loaded and the view model built at most once.
        /// </summary>
        private bool isAppeared = false;
        /// <summary>
        /// Counts taps on UWP so that every second tap is dropped, and the count goes back to zero
        /// after each dropped tap.
        /// </summary>
        private int viewCellTappedCount = 0;

        protected QuestionViewForMultipleChoiceViewModel ViewModel
        {
            get
            {
                return this.BindingContext as QuestionViewForMultipleChoiceViewModel;
            }
        }

        public int Index { get; set; }

        public int QuestionID { get; set; }

        public Question Question { get; set; }
        
        public QuestionStduyModel QuestionStduyModel { get; set; }

        public QuestionViewForMultipleChoice()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ShowMultimedia();
        }

        private void ShowMultimedia()
        {
            // Returning false makes the timer fire once, one second after the call; if Question is
            // still null at that point, the source is set to null.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                wvMultimedia.Source = GetMultimediaSource();

                return false;
            });
        }

        private WebViewSource GetMultimediaSource()
        {
            // Before ShowOnce has run, Question is null, so appearing early leaves the web view
            // empty until ShowOnce starts another timer.
            if (Question == null) return null;

            var questionMultimedias = Question.QuestionMultimedias;

            if (questionMultimedias.Count > 0)
            {
                // Only the first multimedia entry is shown; any further entries are ignored.
                string imageID = questionMultimedias[0].ID;

                // On Android, an ID that starts with a digit gets a prefix, so "123" becomes
                // "android_123".
                if (Device.RuntimePlatform == Device.Android && Char.IsDigit(imageID, 0))
                {
                    imageID = "android_" + imageID; 
                }
                // For the Google Play build, the ID, including any Android prefix, is turned into
                // an absolute address under a fixed remote path.
                if (App.PublishToAppStore.HasFlag(PublishToAppStore.Google_Android_GooglePlay))
                {
                    imageID = "http://images.example/ADConfigEx/JK/" + imageID;
                }

                var source = new HtmlWebViewSource();

                source.Html = string.Format(@"<html>
<head></head>
<body style='margin:0px;paddng:0px;'>
<img src='{0}' style='margin:0px;paddng:0px;' height='100%'/>
</body>
</html>", imageID);

                // A relative image ID resolves against the base URL that the platform's
                // IWebViewBaseUrl service returns.
                source.BaseUrl = DependencyService.Get<IWebViewBaseUrl>().Get();
                return source;
            }
            else
            {
                return null;
            }
        }

        #region implemente interface IControlAD

        public void ShowAD()
        {
            if (App.IsShowAD)
            {
                // Clearing first keeps repeated ShowAD calls from stacking more than one banner in
                // the container.
                if (adContainer.Children.Count > 0) adContainer.Children.Clear();

                // 添加ad

                adContainer.Children.Add(App.AdBanner);
            }
        }

        public void RemoveAD()
        {
            // When ads are off, nothing is cleared.
            if (App.IsShowAD)
            {
                if (adContainer.Children.Count > 0) adContainer.Children.Clear();

                // 清空ad
            }
        }

        #endregion

        #region implemente interface IBaseQuestionView

        public int GetIndex()
        {
            return this.Index;
        }

        public int GetQuestionID()
        {
            return this.QuestionID;
        }

        public void ShowOnce()
        {
            // This also skips loading when a binding context has already been set some other way.
            if (!isAppeared && this.BindingContext == null)
            {
                isAppeared = true;

                BusinessObject.Question q = new BusinessObject.Question(QuestionID);
                q.Load();

                this.Question = BusinessObject.TestQuestionItem.ConvertToQuestion(q);

                // The view model is built after Question is loaded, so it gets the question data.
                this.BindingContext = new QuestionViewForMultipleChoiceViewModel(this.QuestionStduyModel, this.Question);

                // A second timer is needed because OnAppearing may have run before Question
                // existed.
                ShowMultimedia();
            }
        }

        #endregion

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                viewCellTappedCount++;

                // fix uwp ViewCell Tapped more than once when user just tap once
                if (viewCellTappedCount == 2)
                {
                    viewCellTappedCount = 0;
                    return;
                }
            }

            // Clearing the selection removes the list highlight and lets the same option be tapped
            // again.
            lv.SelectedItem = null;

            var viewCell = sender as ViewCell;
            var viewModel = ViewModel;

            switch (viewModel.QuestionStduyModel)
            {
                case QuestionStduyModel.UnDefine:
                    break;
                case QuestionStduyModel.Exam:
                case QuestionStduyModel.Practice:
                    // Once the question is answered, taps are ignored; the View, ViewError and
                    // UnDefine modes never change the answer.
                    if (!viewModel.IsAnswered)
                    {
                        var questionOption = viewCell.BindingContext as QuestionOption;
                        
                        viewModel.SwitchAnswerItem(questionOption);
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
